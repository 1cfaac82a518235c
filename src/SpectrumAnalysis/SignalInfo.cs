/*
 * Carries summary statistics of a signal as plain properties laid out for a property grid. The six
 * statistics appear as read-only under General, and Time is hidden from browsing.
 */
using System.Runtime.ExceptionServices;
using System.ComponentModel;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents information about a signal.
    /// </summary>
    public class SignalInfo : System.ComponentModel.Component
    {
        /// <summary>
        /// ReadOnly affects only designers and property grids; the setters stay public, so code can
        /// still assign these values.
        /// </summary>
        [Category("General")]
        [ReadOnly(true)]
        [Description("Peak to peak value of signal.")]
        public double PeakToPeak { get; set; }

        [ReadOnly(true)]
        [Category("General")]
        [Description("Peak value of signal.")]
        public double Peak { get; set; }

        [ReadOnly(true)]
        [Category("General")]
        [Description("Root mean square (effective) value of signal.")]
        public double Rms { get; set; }

        [Category("General")]
        [ReadOnly(true)]
        [Description("Crest factor of signal.")]
        public double CrestFactor { get; set; }

        [Category("General")]
        [ReadOnly(true)]
        [Description("Min value of signal.")]
        public double Min { get; set; }

        [ReadOnly(true)]
        [Category("General")]
        [Description("Max value of signal.")]
        public double Max { get; set; }

        /// <summary>
        /// Browsable(false) hides Time from property grids, while code can still read and write it.
        /// </summary>
        [Browsable(false)]
        public double Time { get; set; }
    }
}
