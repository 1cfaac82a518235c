/*
 * Immutable pair of a time and a value, both set once by the constructor.
 */
namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents a value-time pair.
    /// </summary>
    public struct ValueTimePair
    {
        public readonly double Time;

        public readonly double Value;

        public ValueTimePair(double time, double value)
        {
            Time = time;
            Value = value;
        }
    }
}
