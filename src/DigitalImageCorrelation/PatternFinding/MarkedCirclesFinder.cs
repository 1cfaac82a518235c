using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder fro circles marked by 4 line markers.
    /// </summary>
    public class MarkedCirclesFinder : IPatternFinder
    {
    }
}
