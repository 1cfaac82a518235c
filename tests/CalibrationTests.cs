/*
 * Unit tests for calibration types check the assembly version, the text form of intrinsic values,
 * the null checks on the deviations pair, the disposal flags of a grid finder, empty target views,
 * point searcher construction and the range check on line detector centres. Each test builds its
 * own objects, so nothing is shared between them except the current culture that one test sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DigitalImageCorrelation;
using DigitalImageCorrelation.Calibrations;
using DigitalImageCorrelation.PatternFinding;
using Sobriety.Geometry;
using Xunit;

namespace DigitalImageCorrelation.Tests
{
    public class CalibrationTests
    {
        [Fact]
        public void GetVersionReturnsTheAssemblyVersion()
        {
            Assert.Equal(new Version(1, 0, 0, 0), DigitalImageCorrelation.GetVersion());
        }

        [Fact]
        public void CalibrationValuesFormatAsText()
        {
            // The invariant culture makes the decimal separator '.', so the expected strings below
            // don't depend on the machine's regional settings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The expected text rounds camera values to two places (1234.567 becomes 1234.57) and
            // radial coefficients to four (-0.123456 becomes -0.1235), separates values with "
            // \t", and starts each line with the given prefix; only the camera text ends in a
            // newline.
            Assert.Equal("  Focal length:    1234.57 \t1230.00\n  Principal point: 640.00 \t480.00\n",
                new CameraMatrix(1234.567, 1230, 640, 480).ToString("  "));
            Assert.Equal("> Radial distortions:   -0.1235 \t0.0500 \t0.0100",
                new RadialDistortionCoefficients(-0.123456, 0.05, 0.01).ToString("> "));
        }

        [Fact]
        public void IntrinsicsDeviationsRejectsANullPart()
        {
            var matrix = new CameraMatrixDeviations(1, 2, 3, 4);
            var radial = new RadialDistortionCoefficientDeviations(1, 2, 3);
            // Checking ParamName ties each rejection to the right constructor parameter, so
            // swapping the two null checks would fail here.
            Assert.Equal("cameraMatrixDeviations", Assert.Throws<ArgumentNullException>(() => new IntrinsicsDeviations(null, radial)).ParamName);
            Assert.Equal("radialDistortionCoefficientDeviations", Assert.Throws<ArgumentNullException>(() => new IntrinsicsDeviations(matrix, null)).ParamName);
            // Assert.Same requires that the radial part be kept by reference rather than copied.
            Assert.Same(radial, new IntrinsicsDeviations(matrix, radial).RadialDistortionCoefficientDeviations);
        }

        [Fact]
        public void GridFinderIsLiveUntilDisposedOnce()
        {
            var finder = GridFinder.Create(GridFinderType.Chessboard, GridFindingMethod.Accurate, 5f, new Size2<int>(9, 6), true);
            Assert.False(finder.IsDisposed);
            Assert.False(finder.IsFinilized);
            finder.Dispose();
            Assert.True(finder.IsDisposed);
            Assert.True(finder.IsFinilized);
            // With the flag reset by hand, the second Dispose must do nothing: IsDisposed stays
            // false, so the repeat is stopped by state the first call left set, not by IsDisposed
            // itself.
            finder.IsDisposed = false;
            finder.Dispose();
            Assert.False(finder.IsDisposed);
        }

        [Fact]
        public void NewTargetViewsHoldNoPoses()
        {
            var views = new Calibrations.Calibrations.TargetViews();
            // Both counts are unsigned, hence the 0u literals.
            Assert.Equal(0u, views.TargetPoses);
            Assert.Equal(0u, views.Cameras);
        }

        [Fact]
        public void PointSearcherBuildsFromPointsAndFromNone()
        {
            Assert.NotNull(new PointSearcher(new List<Point2<float>> { new Point2<float>(1, 2), new Point2<float>(3, 4) }));
            Assert.NotNull(new PointSearcher(new List<Point2<float>>()));
        }

        [Fact]
        public void LineDetectorCenterStaysWithinZeroToOne()
        {
            var options = new LineDetectorOptions();
            // (0, 1) sits on the edge of the range and is accepted, so both bounds are inclusive;
            // 1.1 in X and -0.1 in Y each fall outside and must throw.
            options.Center = new Point2<float>(0, 1);
            Assert.Equal(1f, options.Center.Y);
            Assert.Throws<ArgumentOutOfRangeException>(() => options.Center = new Point2<float>(1.1f, 0.5f));
            Assert.Throws<ArgumentOutOfRangeException>(() => options.Center = new Point2<float>(0.5f, -0.1f));
        }
    }
}
