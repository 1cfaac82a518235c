/*
 * Tests of the spectrum analysis settings and analyzers cover defaults, change events, how
 * DataLength resets the start and window, clone equality and hashing, the argument checks of
 * AdvancedNdftAnalyzer and the frequency range SpectrumAnalyzer reports. Several tests call
 * Dispose twice, which must not throw.
 */
using System;
using System.Collections.Generic;
using SpectrumAnalysis;
using Xunit;

namespace DigitalImageCorrelation.Tests
{
    public class SpectrumAnalysisTests
    {
        [Fact]
        public void SignalAnalyzerSettingsStoreEverySettingAndRaiseTheirEvents()
        {
            var settings = new SignalAnalyzerSettings();
            // Boxing into object arrays compares values of mixed types in one assertion: defaults
            // are TimeStep 1.0, WindowSize 0, DataStep 1 and DataStart 0.
            Assert.Equal(new object[] { 1.0, 0, 1, 0 }, new object[] { settings.TimeStep, settings.WindowSize, settings.DataStep, settings.DataStart });
            var raised = new List<object>();
            // Each handler records the previous value it receives; no handler is attached for
            // DataStep, so setting it adds nothing.
            settings.TimeStepChanged += previousValue => raised.Add(previousValue);
            settings.WindowSizeChanged += previousValue => raised.Add(previousValue);
            settings.DataStartChanged += previousValue => raised.Add(previousValue);
            settings.TimeStep = 0.5;
            settings.WindowSize = 64;
            settings.DataStep = 2;
            settings.DataStart = 10;
            // Setting the same value again must raise no event: raised ends as 1.0, 0, 0, the old
            // TimeStep, WindowSize and DataStart, each once.
            settings.DataStart = 10;
            Assert.Equal(new object[] { 0.5, 64, 2, 10 }, new object[] { settings.TimeStep, settings.WindowSize, settings.DataStep, settings.DataStart });
            Assert.Equal(new object[] { 1.0, 0, 0 }, raised);
            settings.Dispose();
            settings.Dispose();
        }

        [Fact]
        public void DataLengthBelowTheWindowResetsStartAndSize()
        {
            var settings = new SignalAnalyzerSettings { WindowSize = 100, DataStart = 50 };
            // Start 50 plus window 100 reaches exactly 150, so the start is kept.
            settings.DataLength = 150;
            Assert.Equal(50, settings.DataStart);
            // At 121 the start 50 plus window 100 no longer fits, and the expected result is start
            // 0 with window 120.
            settings.DataLength = 121;
            Assert.Equal(0, settings.DataStart);
            Assert.Equal(120, settings.WindowSize);
            // Assert.Throws matches the exact type, so a subclass of Exception would fail this
            // check.
            Assert.Throws<Exception>(() => settings.DataLength = -1);
        }

        [Fact]
        public void SignalAnalyzerSettingsCloneIsEqualUntilChanged()
        {
            var settings = new SignalAnalyzerSettings { TimeStep = 0.25, WindowSize = 8, DataStep = 3, DataStart = 2 };
            settings.DataLength = 40;
            var clone = settings.Clone();
            Assert.Equal(settings, clone);
            Assert.Equal(settings.GetHashCode(), clone.GetHashCode());
            // Changing DataStep on the clone alone breaks equality, so the clone is independent
            // and DataStep takes part in Equals.
            clone.DataStep = 4;
            Assert.NotEqual(settings, clone);
        }

        [Fact]
        public void SpectrumAnalyzerSettingsCloneCarriesWindowTypeAndMethod()
        {
            var settings = new SpectrumAnalyzerSettings();
            Assert.Equal(WindowFunctionType.RectangularWindow, settings.WindowType);
            Assert.Equal(ComputationMethod.SingleSpectrum, settings.Method);
            settings.WindowType = WindowFunctionType.HannWindow;
            settings.Method = ComputationMethod.WelchsMethod;
            settings.WindowSize = 16;
            var clone = settings.Clone();
            Assert.Equal(WindowFunctionType.HannWindow, clone.WindowType);
            Assert.Equal(settings, clone);
            Assert.Equal(settings.GetHashCode(), clone.GetHashCode());
            // Method and then WindowType are each changed on their own to show both take part in
            // equality.
            clone.Method = ComputationMethod.SingleSpectrum;
            Assert.NotEqual(settings, clone);
            clone.Method = ComputationMethod.WelchsMethod;
            clone.WindowType = WindowFunctionType.FlatTopWindow;
            Assert.NotEqual(settings, clone);
            clone.Dispose();
            clone.Dispose();
        }

        [Fact]
        public void AdvancedNdftAnalyzerTakesAnEvenNumberOfAtLeastFourPhases()
        {
            // 5 is rejected as odd and 2 as below four; 4 is accepted.
            Assert.Throws<ArgumentException>(() => new AdvancedNdftAnalyzer(5));
            Assert.Throws<ArgumentException>(() => new AdvancedNdftAnalyzer(2));
            var analyzer = new AdvancedNdftAnalyzer(4);
            analyzer.Dispose();
            Assert.True(analyzer.IsDisposed);
            Assert.True(analyzer.IsFinilized);
        }

        [Fact]
        public void SpectrumAnalyzerReportsTheMeasuredFrequencies()
        {
            // The expected values match 1 / (2 × 0.001) = 500 for the top frequency and 1 / (1000
            // × 0.001) = 1 for the lowest frequency and the step, checked to nine decimal places.
            var analyzer = new SpectrumAnalyzer(new SpectrumAnalyzerSettings { TimeStep = 0.001, WindowSize = 1000 });
            Assert.Equal(500.0, analyzer.MaxMeasuredFrequency, 9);
            Assert.Equal(1.0, analyzer.MinMeasuredFrequency, 9);
            Assert.Equal(1.0, analyzer.MeasuredFrequenciesStep, 9);
            analyzer.Dispose();
            analyzer.Dispose();
        }
    }
}
