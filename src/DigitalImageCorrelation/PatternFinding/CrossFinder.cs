using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for crosses.
    /// </summary>
    public class CrossFinder : IPatternFinder
    {
        /// <summary>
        /// Finds the centres of the crosses (two dark bars crossing at their middle) of a grayscale image.
        /// </summary>
        public Point2<float>[] Find(Matrix<byte> image)
        {
            return Marks.Centres(Marks.Find(image), MarkShape.Cross);
        }
    }
}
