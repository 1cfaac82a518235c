/*
 * Tests of DataUnifier.Unify run on twenty X values, 0 to 19, and on series whose gaps are nulls;
 * they check which series survive and how far, the argument checks, and the range checks of
 * DataUnifierOptions.
 */
using System;
using System.Linq;
using SpectrumAnalysis;
using Xunit;

namespace DigitalImageCorrelation.Tests
{
    public class DataUnifierTests
    {
        /// <summary>
        /// Index i holds i * 10 when from &lt;= i &lt;= to and null otherwise; Series(2, 17) has 16
        /// values, 20 through 170.
        /// </summary>
        static double?[] Series(int from, int to)
        {
            return Enumerable.Range(0, 20).Select(i => i >= from && i <= to ? (double?)(i * 10) : null).ToArray();
        }

        static readonly double[] ValuesX = Enumerable.Range(0, 20).Select(i => (double)i).ToArray();

        static DataUnifierOptions Options()
        {
            return new DataUnifierOptions { WindowSize = 4, RequiredPoints = 0.5 };
        }

        [Fact]
        public void UnifyKeepsTheWellCoveredSpansOfSeriesCoveringTheCommonSpan()
        {
            // The full series comes back whole (20 points) and Series(2, 17) as X 2 through 17
            // ending at Y 170, while the half-covered Series(0, 9) and the null entry come back
            // null.
            var result = DataUnifier.Unify(ValuesX, new[] { Series(0, 19), Series(2, 17), Series(0, 9), null }, Options());
            Assert.Equal(20, result[0].Length);
            Assert.Equal(Enumerable.Range(2, 16).Select(i => (double)i), result[1].Select(p => p.X));
            Assert.Equal(170.0, result[1].Last().Y);
            Assert.Null(result[2]);
            Assert.Null(result[3]);
        }

        [Fact]
        public void UnifyRejectsBadArguments()
        {
            var data = new[] { Series(0, 19) };
            Assert.Throws<ArgumentNullException>(() => DataUnifier.Unify(null, data, Options()));
            Assert.Throws<ArgumentNullException>(() => DataUnifier.Unify(ValuesX, null, Options()));
            Assert.Throws<ArgumentNullException>(() => DataUnifier.Unify(ValuesX, data, null));
            // Four points against a window of four must be rejected, as must a series of 19 values
            // against 20 X values.
            Assert.Throws<ArgumentException>(() => DataUnifier.Unify(ValuesX.Take(4).ToArray(), new[] { Series(0, 19).Take(4).ToArray() }, Options()));
            Assert.Throws<ArgumentException>(() => DataUnifier.Unify(ValuesX, new[] { Series(0, 19), new double?[19] }, Options()));
        }

        [Fact]
        public void OptionsCheckTheirRanges()
        {
            var options = new DataUnifierOptions();
            Assert.Equal(8, options.RequiredPointsInWindow);
            options.RequiredPoints = 1;
            Assert.Throws<ArgumentException>(() => options.RequiredPoints = 0);
            Assert.Throws<ArgumentException>(() => options.RequiredPoints = 1.01);
            Assert.Throws<ArgumentException>(() => options.WindowSize = 0);
            // Still 10 after three failed setters, so a rejected value leaves the options
            // unchanged.
            Assert.Equal(10, options.RequiredPointsInWindow);
        }
    }
}
