/*
 * Plain data holders for tensor values. TensorXY holds 2D components, TensorSurface holds only
 * principal values, and TensorXYZ holds full 3D components. Each carries principal values E1 and
 * E2, plus E3 in 3D, with matching direction vectors. All fields are public and the empty
 * constructors leave them at their defaults.
 */
using Sobriety.Geometry;

namespace DigitalImageCorrelation
{
    public class TensorXY
    {
        public double Exx;
        public double Exy;
        public double Eyy;
        public double E1;
        public double E2;
        public Vector2<double> DirectionE1;
        public Vector2<double> DirectionE2;

        public TensorXY()
        {
        }
    }

    public class TensorSurface
    {
        public double E1;
        public double E2;
        public Vector3<double> DirectionE1;
        public Vector3<double> DirectionE2;

        public TensorSurface()
        {
        }
    }

    public class TensorXYZ
    {
        public double Exx;
        public double Exy;
        public double Exz;
        public double Eyy;
        public double Eyz;
        public double Ezz;
        public double E1;
        public double E2;
        public double E3;
        public Vector3<double> DirectionE1;
        public Vector3<double> DirectionE2;
        public Vector3<double> DirectionE3;

        public TensorXYZ()
        {
        }
    }
}
