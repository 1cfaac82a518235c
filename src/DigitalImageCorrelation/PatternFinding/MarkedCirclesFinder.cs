using System;
using System.Collections.Generic;

using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder fro circles marked by 4 line markers.
    /// </summary>
    public class MarkedCirclesFinder : IPatternFinder
    {
        /// <summary>
        /// Finds the centres of the circles marked by at least four line markers around them,
        /// each one's long axis passing through the circle.
        /// </summary>
        public Point2<float>[] Find(Matrix<byte> image)
        {
            var marks = Marks.Find(image);
            var lines = marks.FindAll(m => m.Shape == MarkShape.Line);
            var centres = new List<Point2<float>>();
            foreach (var circle in marks)
            {
                if (circle.Shape != MarkShape.Dot)
                    continue;

                double radius = Math.Sqrt(circle.Count / Math.PI);
                int markers = 0;
                foreach (var line in lines)
                {
                    double dx = circle.X - line.X, dy = circle.Y - line.Y;
                    bool near = Math.Sqrt(dx * dx + dy * dy) - line.HalfLength <= 3 * radius;
                    bool through = Math.Abs(dx * line.AxisY - dy * line.AxisX) <= radius;
                    if (near && through)
                        markers++;
                }
                if (markers >= 4)
                    centres.Add(circle.Centre);
            }
            return centres.ToArray();
        }
    }
}
