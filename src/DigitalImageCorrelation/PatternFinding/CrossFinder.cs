using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for crosses.
    /// </summary>
    public class CrossFinder : IPatternFinder
    {
    }
}
