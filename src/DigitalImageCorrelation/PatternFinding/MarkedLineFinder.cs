using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for lines marked by 2 circle markers.
    /// </summary>
    public class MarkedLineFinder : IPatternFinder
    {
    }
}
