/*
 * Trims each series of optional samples to its first stretch of sliding windows that hold enough
 * values, keeps only the series whose stretches roughly line up with the others, and pairs their
 * valid samples with the shared x values. DataUnifierOptions supplies the window length and the
 * required fraction of valid samples. Unify makes two passes: the first finds each series' start
 * and end, and the second compares them against the earliest start and the latest end.
 */
using System;
using System.Collections.Generic;

using Sobriety.Geometry;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents a options used in data unification.
    /// </summary>
    public class DataUnifierOptions
    {
        /// <summary>
        /// Fraction of a window that must hold values, in (0, 1].
        /// </summary>
        double m_required_points;
        int m_window_size;

        public DataUnifierOptions()
        {
            m_required_points = 0.8;
            // With the default fraction 0.8, a 10-sample window needs 8 valid samples.
            m_window_size = 10;
        }

        public double RequiredPoints
        {
            get { return m_required_points; }
            set
            {
                if (value <= 0 || value > 1)
                    throw new ArgumentException("Value must be between 0 (exclusive) and 1.");

                m_required_points = value;
            }
        }

        public int WindowSize
        {
            get { return m_window_size; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Value must be greater than 0.");

                m_window_size = value;
            }
        }

        /// <summary>
        /// Rounded up, so WindowSize 10 with RequiredPoints 0.75 gives ceil(7.5) = 8; both factors
        /// are positive, so the result is at least 1.
        /// </summary>
        public int RequiredPointsInWindow { get { return (int)Math.Ceiling(m_window_size * m_required_points); } }
    }

    /// <summary>
    /// Represents a data unifier.
    /// </summary>
    public static class DataUnifier
    {
        /// <summary>
        /// Returns an array parallel to data; an entry stays null when its series is null, never
        /// reaches a dense window, or fails the alignment test.
        /// </summary>
        public static Point2<double>[][] Unify(double[] valuesX, Nullable<double>[][] data, DataUnifierOptions options)
        {
            if (valuesX == null)
                throw new ArgumentNullException("valuesX");

            if (data == null)
                throw new ArgumentNullException("data");

            if (options == null)
                throw new ArgumentNullException("options");

            int dataLength = valuesX.Length;

            // Requiring more samples than WindowSize guarantees that the first window fits inside
            // the data.
            if (dataLength <= options.WindowSize)
                throw new ArgumentException("valuesX length can't be smaller than or equal to options.WindowSize.");

            if (dataLength < 2)
                throw new ArgumentException("valuesX length must be at least 2.");

            var tempData = new List<Point2<double>>();
            var result = new Point2<double>[data.Length][];

            var validStarts = new int[data.Length];
            var validEnds = new int[data.Length];

            // max collects the latest end and min the earliest start over the non-null series; min
            // stays dataLength if no series has a dense window.
            int max = -1, min = dataLength;
            for (int i = 0; i < data.Length; ++i)
            {
                var samples = data[i];
                if (samples == null)
                    continue;

                if (samples.Length != valuesX.Length)
                    throw new ArgumentException("Each data must have same length as valuesX.");

                int headIdx = 0;
                int tailIdx = 0;

                // A validStarts value of dataLength means no dense window has been found yet, and
                // validEnds tracks the last valid index seen so far.
                validStarts[i] = dataLength;
                validEnds[i] = -1;

                int validCount = 0;

                // Fills the first window, samples 0 to WindowSize - 1.
                for (; tailIdx < options.WindowSize; ++tailIdx)
                {
                    if (data[i][tailIdx].HasValue)
                    {
                        ++validCount;
                        validEnds[i] = tailIdx;
                    }
                }

                // A dense first window starts the segment at its first valid sample.
                if (validCount >= options.RequiredPointsInWindow)
                    validStarts[i] = FindFirstValid(data[i], 0);

                // Slides the window by one sample per step, dropping data[headIdx] and adding
                // data[tailIdx].
                for (; tailIdx < dataLength; ++tailIdx)
                {
                    if (data[i][headIdx].HasValue)
                        --validCount;

                    if (data[i][tailIdx].HasValue)
                    {
                        ++validCount;
                        validEnds[i] = tailIdx;
                    }

                    // The start is set only once, at the first valid sample at or after headIdx.
                    // Once a start exists, the first window that falls below the required count
                    // ends the scan, so only the first dense stretch is kept.
                    if (validCount >= options.RequiredPointsInWindow)
                    {
                        if (validStarts[i] == dataLength)
                            validStarts[i] = FindFirstValid(data[i], headIdx);
                    }
                    else if (validStarts[i] < dataLength)
                        break;

                    ++headIdx;
                }

                max = Math.Max(max, validEnds[i]);
                min = Math.Min(min, validStarts[i]);
            }

            for (int i = 0; i < data.Length; ++i)
            {
                if (validStarts[i] == dataLength)
                    continue;

                // Keeps a series only if it starts within WindowSize of the earliest start, ends
                // within WindowSize of the latest end, and spans at least WindowSize samples. With
                // WindowSize 10 and starts 0, 4 and 15, min is 0, so the series starting at 15
                // fails the test 15 < 10.
                if (validStarts[i] < options.WindowSize + min &&
                    validEnds[i] >= 0 &&
                    validEnds[i] > max - options.WindowSize &&
                    validEnds[i] >= options.WindowSize + min &&
                    validEnds[i] - validStarts[i] >= options.WindowSize)
                {
                    // tempData is reused for each kept series; ToArray copies it, so clearing it
                    // leaves earlier results intact.
                    tempData.Clear();
                    for (int j = validStarts[i]; j <= validEnds[i]; ++j)
                    {
                        if (data[i][j].HasValue)
                            tempData.Add(new Point2<double>(valuesX[j], data[i][j].Value));
                    }

                    result[i] = tempData.ToArray();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns startAt when that sample has a value, otherwise the next index that has one. The
        /// scan relies on such an index existing, which a window holding at least one value
        /// ensures.
        /// </summary>
        static int FindFirstValid(Nullable<double>[] data, int startAt)
        {
            int result = startAt;
            if (!data[startAt].HasValue)
                for (; ; ++result)
                    if (data[result].HasValue)
                        break;

            return result;
        }
    }
}
