/*
 * Holds Gaussian smoothing settings whose defaults are sigma 0, minimum accumulated weight 1 and
 * extrapolation off; the flag marshals as a single byte.
 */
using System.Runtime.InteropServices;

namespace DigitalImageCorrelation
{
    public class GaussSmoothingFilterParameters
    {
        public GaussSmoothingFilterParameters()
        {
            Sigma = 0.0;
            MinAccumulatedWeight = 1.0;
            AllowExtrapolation = false;
        }

        public double Sigma { get; set; }

        public double MinAccumulatedWeight { get; set; }

        public bool AllowExtrapolation { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
