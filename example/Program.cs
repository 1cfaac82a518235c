/*
 * Prints the library version, a sample camera matrix and distortion coefficients, and a spectrum
 * analyzer's frequency range. It then draws two dark dots into a light image and prints each dot
 * DotsFinder reports.
 */
using System;
using DigitalImageCorrelation.Calibrations;
using DigitalImageCorrelation.PatternFinding;
using Sobriety.Geometry;
using SpectrumAnalysis;

Console.WriteLine("Library version: " + DigitalImageCorrelation.DigitalImageCorrelation.GetVersion());
// The camera matrix string ends in a newline, so Write is used here. The distortion string has
// none and needs WriteLine.
Console.Write(new CameraMatrix(1234.567, 1230, 640, 480).ToString("  "));
Console.WriteLine(new RadialDistortionCoefficients(-0.12, 0.05, 0.01).ToString("  "));

using (var analyzer = new SpectrumAnalyzer(new SpectrumAnalyzerSettings { TimeStep = 0.001, WindowSize = 1000 }))
    Console.WriteLine("Measured frequencies: {0} to {1} Hz in steps of {2} Hz",
        analyzer.MinMeasuredFrequency, analyzer.MaxMeasuredFrequency, analyzer.MeasuredFrequenciesStep);

// A light 40x60 image with two dark dots, centred at (15, 20) and (45, 20).
var image = new Matrix<byte>(40, 60);
for (int row = 0; row < 40; row++)
    for (int column = 0; column < 60; column++)
    {
        // Each dot is a disc of radius 5. Pixel (20, 20) is 5 columns from the nearer centre, and
        // 25 <= 25, so it is dark.
        bool dot = Math.Pow(row - 20, 2) + Math.Min(Math.Pow(column - 15, 2), Math.Pow(column - 45, 2)) <= 25;
        image[row, column] = dot ? (byte)0 : (byte)255;
    }
foreach (var dot in new DotsFinder().Find(image))
    Console.WriteLine("Dot at ({0}, {1})", dot.X, dot.Y);
