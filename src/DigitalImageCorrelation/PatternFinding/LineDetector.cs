using Sobriety.Geometry;
using System;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents the line detector input for a finder.
    /// </summary>
    public class LineDetectorOptions
    {
        /// <summary>
        /// Center of the line detector. (from 0 to 1)
        /// </summary>
        Point2<float> _center = new Point2<float>(0.5f, 0.5f);

        /// <summary>
        /// Estimated orientation of the lines.
        /// </summary>
        public Orientation Orientation { get; set; }

        /// <summary>
        /// Representing estimated count of lines.
        /// </summary>
        public uint Count { get; set; }

        /// <summary>
        /// Representing minimaliuos value of the line length.
        /// </summary>
        public uint MinLineLength { get; set; }

        /// <summary>
        /// Representing maxmalius value of the onest line length.
        /// </summary>
        public uint MaxLineLength { get; set; }

        /// <summary>
        /// Center of the line detector. (from 0 to 1)
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public Point2<float> Center
        {
            get
            {
                return _center;
            }
            set
            {
                if ((value.X < 0 || value.X > 1) ||
                    (value.Y < 0 || value.Y > 1))
                    throw new ArgumentOutOfRangeException("value");

                _center = value;
            }
        }
    }


    public class LineDetector
    {
    }
}
