/*
 * Holds a minimum dimension setting, zero by default, and writes it into a native parameter
 * struct.
 */
using Sobriety.Geometry;

namespace DigitalImageCorrelation
{
    public class DeformationComputationParams
    {
        public DeformationComputationParams() { MinDimension = 0.0; }

        public double MinDimension { get; set; }

        internal unsafe void ToNative(dic.DeformationComputationParams* native)
        {
            native->MinDimension = MinDimension;
        }

        /// <summary>
        /// Does the same write as ToNative but returns the target pointer, so the result can go
        /// straight into another call.
        /// </summary>
        internal unsafe dic.DeformationComputationParams* WriteNativeTo(dic.DeformationComputationParams* target)
        {
            target->MinDimension = MinDimension;
            return target;
        }
    }
}
