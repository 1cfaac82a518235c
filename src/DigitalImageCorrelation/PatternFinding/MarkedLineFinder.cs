using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for lines marked by 2 circle markers.
    /// </summary>
    public class MarkedLineFinder : IPatternFinder
    {
        /// <summary>
        /// Finds the ends of the marked line: the centres of its two circle markers,
        /// or none if the image does not hold exactly two circle markers.
        /// </summary>
        public Point2<float>[] Find(Matrix<byte> image)
        {
            var ends = Marks.Centres(Marks.Find(image), MarkShape.Ring);
            return ends.Length == 2 ? ends : new Point2<float>[0];
        }
    }
}
