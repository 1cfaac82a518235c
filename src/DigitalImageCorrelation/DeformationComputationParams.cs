using Sobriety.Geometry;

namespace DigitalImageCorrelation
{
    public class DeformationComputationParams
    {
        public DeformationComputationParams() { MinDimension = 0.0; }

        public double MinDimension { get; set; }

        internal unsafe void ToNative(dic.DeformationComputationParams* native)
        {
            *(double*)native = MinDimension;
        }

        internal unsafe dic.DeformationComputationParams* WriteNativeTo(dic.DeformationComputationParams* target)
        {
            *(double*)target = MinDimension;
            return target;
        }
    }
}
