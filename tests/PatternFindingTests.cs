/*
 * Draws black shapes on white images and checks that each pattern finder returns the centres of
 * just the wanted shapes, in the expected order, within half a pixel. A shape is a predicate on
 * pixel coordinates, and Draw paints a pixel black when any predicate holds.
 */
using System;
using System.Linq;
using DigitalImageCorrelation.PatternFinding;
using Sobriety.Geometry;
using Xunit;

namespace DigitalImageCorrelation.Tests
{
    public class PatternFindingTests
    {
        delegate bool Shape(double x, double y);

        static Shape Disc(double cx, double cy, double r) => (x, y) => Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy)) <= r;

        /// <summary>
        /// The inner disc of radius r - 2 is cut out, leaving a band about two pixels wide around a
        /// hollow centre.
        /// </summary>
        static Shape Ring(double cx, double cy, double r) => (x, y) => !Disc(cx, cy, r - 2)(x, y) && Disc(cx, cy, r)(x, y);

        /// <summary>
        /// Two bars three pixels wide (offset at most 1) and 2h + 1 long, one horizontal and one
        /// vertical, crossing at the centre.
        /// </summary>
        static Shape Cross(double cx, double cy, double h) =>
            (x, y) => Math.Abs(x - cx) <= h && Math.Abs(y - cy) <= 1 || Math.Abs(x - cx) <= 1 && Math.Abs(y - cy) <= h;

        // A line of width 3 from (x0, y0) to (x1, y1).
        static Shape Line(double x0, double y0, double x1, double y1) => (x, y) =>
        {
            double dx = x1 - x0, dy = y1 - y0;
            // Projecting the pixel onto the segment and clamping t to [0, 1] measures pixels
            // beyond either end from that end point, which rounds the line's ends.
            double t = Math.Clamp(((x - x0) * dx + (y - y0) * dy) / (dx * dx + dy * dy), 0, 1);
            return Disc(x0 + t * dx, y0 + t * dy, 1.2)(x, y);
        };

        static Matrix<byte> Draw(int rows, int columns, params Shape[] shapes)
        {
            var image = new Matrix<byte>(rows, columns);
            // y runs over rows and x over columns, matching the [row, column] indexer.
            for (int y = 0; y < rows; y++)
                for (int x = 0; x < columns; x++)
                    image[y, x] = shapes.Any(s => s(x, y)) ? (byte)0 : (byte)255;
            return image;
        }

        static void AssertCentres(Point2<float>[] found, params (double X, double Y)[] expected)
        {
            // Counts must match and centres compare index by index, so a finder returning the
            // right centres in another order fails.
            Assert.Equal(expected.Length, found.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].X, found[i].X, 0.5);
                Assert.Equal(expected[i].Y, found[i].Y, 0.5);
            }
        }

        [Fact]
        public void DotsFinderFindsDots()
        {
            // The cross between the two discs must be left out of the result.
            var image = Draw(60, 60, Disc(15, 12, 6), Cross(40, 15, 8), Disc(40, 42, 5));
            AssertCentres(new DotsFinder().Find(image), (15, 12), (40, 42));
        }

        [Fact]
        public void CrossFinderFindsCrosses()
        {
            var image = Draw(60, 60, Cross(15, 15, 9), Disc(45, 15, 6), Cross(30, 42, 8));
            AssertCentres(new CrossFinder().Find(image), (15, 15), (30, 42));
        }

        [Fact]
        public void MarkedCirclesFinderFindsCirclesMarkedByFourLines()
        {
            // The first disc has four axis-aligned lines around it and the second four diagonal
            // ones; the third disc, with no lines, must not be reported.
            var image = Draw(50, 100,
                Disc(20, 25, 5), Line(20, 5, 20, 13), Line(20, 37, 20, 45), Line(2, 25, 10, 25), Line(30, 25, 38, 25),
                Disc(60, 25, 5), Line(49, 14, 54, 19), Line(66, 31, 71, 36), Line(71, 14, 66, 19), Line(49, 36, 54, 31),
                Disc(92, 25, 5));
            AssertCentres(new MarkedCirclesFinder().Find(image), (20, 25), (60, 25));
        }

        [Fact]
        public void MarkedLineFinderFindsTheTwoCircleMarkers()
        {
            var image = Draw(40, 100, Ring(15, 20, 7), Line(26, 20, 64, 20), Ring(75, 20, 7), Disc(50, 33, 4));
            AssertCentres(new MarkedLineFinder().Find(image), (15, 20), (75, 20));
            // Three rings with no line between them must give an empty result, so rings alone
            // don't make the pattern.
            Assert.Empty(new MarkedLineFinder().Find(Draw(40, 100, Ring(15, 20, 7), Ring(45, 20, 7), Ring(75, 20, 7))));
        }

        [Fact]
        public void CircleMarkerFinderFindsRingsUntilDisposed()
        {
            var image = Draw(40, 80, Ring(15, 12, 7), Disc(40, 20, 5), Ring(62, 25, 8));
            var finder = new CircleMarkerFinder();
            AssertCentres(finder.Find(image), (15, 12), (62, 25));
            finder.Dispose();
            Assert.True(finder.IsDisposed);
            // Once disposed, the finder must refuse further work with ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => finder.Find(image));
        }

        [Fact]
        public void BlankImageHasNoPattern()
        {
            // An all-white image has no dark pixels, so no dots can be found.
            Assert.Empty(new DotsFinder().Find(Draw(20, 20)));
        }
    }
}
