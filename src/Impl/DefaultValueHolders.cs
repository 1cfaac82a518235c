/*
 * Static holders for default values: a null nullable 3D point, a zero integer vector and a null
 * nullable double.
 */
using Sobriety.Geometry;

namespace Impl
{
    internal struct NullablePoint3Holder
    {
        public static Point3<double>? DefaultValue = default(Point3<double>?);
    }
    internal struct Vector3IntHolder
    {
        public static Vector3<int> DefaultValue = default(Vector3<int>);
    }
    internal struct NullableDoubleHolder
    {
        public static double? DefaultValue = default(double?);
    }
}
