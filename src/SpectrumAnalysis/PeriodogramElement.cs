namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents an element of a periodogram.
    /// </summary>
    public struct PeriodogramElement
    {
        public double Frequency { get; set; }

        public double Power { get; set; }

        public double Energy { get; set; }

        public double Amplitude { get; set; }

        public double Phase { get; set; }
    }
}
