using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for dots.
    /// </summary>
    public class DotsFinder : IPatternFinder
    {
    }
}
