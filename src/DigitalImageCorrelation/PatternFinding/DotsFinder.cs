using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for dots.
    /// </summary>
    public class DotsFinder : IPatternFinder
    {
        /// <summary>
        /// Finds the centres of the dots (filled round dark marks) of a grayscale image.
        /// </summary>
        public Point2<float>[] Find(Matrix<byte> image)
        {
            return Marks.Centres(Marks.Find(image), MarkShape.Dot);
        }
    }
}
