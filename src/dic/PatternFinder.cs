using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Sobriety.Geometry;

namespace dic
{
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct PatternFinder
    {
        long storage;
    }

    internal enum MarkShape
    {
        Other,
        Dot,
        Cross,
        Ring,
        Line,
    }

    /// <summary>
    /// An 8-connected region of dark pixels.
    /// </summary>
    internal class Mark
    {
        public MarkShape Shape;

        /// <summary>
        /// The centre (mean of the pixels): X the column, Y the row.
        /// </summary>
        public float X, Y;

        public int Count;

        /// <summary>
        /// Half the length along the long axis, as for a bar (sqrt(3) standard deviations).
        /// </summary>
        public float HalfLength;

        /// <summary>
        /// Unit direction of the long axis.
        /// </summary>
        public float AxisX, AxisY;

        public Point2<float> Centre { get { return new Point2<float>(X, Y); } }
    }

    /// <summary>
    /// Finds the dark marks of a grayscale image and classifies their shapes.
    /// </summary>
    internal static class Marks
    {
        /// <summary>
        /// Marks in raster order (by their first pixel met scanning rows from the top).
        /// </summary>
        public static List<Mark> Find(Matrix<byte> image)
        {
            int rows = image.Rows, columns = image.Columns;
            int min = 255, max = 0;
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                {
                    min = Math.Min(min, image[r, c]);
                    max = Math.Max(max, image[r, c]);
                }

            var labels = new int[rows, columns];
            var marks = new List<Mark>();
            var stack = new Stack<int>();
            for (int r0 = 0; r0 < rows; r0++)
                for (int c0 = 0; c0 < columns; c0++)
                {
                    if (labels[r0, c0] != 0 || 2 * image[r0, c0] >= min + max)
                        continue;

                    int label = marks.Count + 1;
                    int n = 0, bottom = r0, left = c0, right = c0;
                    double sx = 0, sy = 0, sxx = 0, syy = 0, sxy = 0;
                    labels[r0, c0] = label;
                    stack.Push(r0 * columns + c0);
                    while (stack.Count > 0)
                    {
                        int p = stack.Pop(), r = p / columns, c = p % columns;
                        n++;
                        sx += c; sy += r; sxx += c * c; syy += r * r; sxy += c * r;
                        bottom = Math.Max(bottom, r);
                        left = Math.Min(left, c);
                        right = Math.Max(right, c);
                        for (int nr = Math.Max(r - 1, 0); nr <= Math.Min(r + 1, rows - 1); nr++)
                            for (int nc = Math.Max(c - 1, 0); nc <= Math.Min(c + 1, columns - 1); nc++)
                                if (labels[nr, nc] == 0 && 2 * image[nr, nc] < min + max)
                                {
                                    labels[nr, nc] = label;
                                    stack.Push(nr * columns + nc);
                                }
                    }

                    // Second moments, a pixel counted as a unit square (hence the 1/12).
                    double x = sx / n, y = sy / n;
                    double cxx = sxx / n - x * x + 1.0 / 12, cyy = syy / n - y * y + 1.0 / 12, cxy = sxy / n - x * y;
                    double mean = (cxx + cyy) / 2, d = Math.Sqrt((cxx - cyy) * (cxx - cyy) / 4 + cxy * cxy);
                    double elongation = Math.Sqrt((mean + d) / (mean - d));
                    double fill = (double)n / ((right - left + 1) * (bottom - r0 + 1));
                    double angle = Math.Atan2(2 * cxy, cxx - cyy) / 2;
                    bool hollow = labels[(int)Math.Round(y), (int)Math.Round(x)] != label;

                    var shape = MarkShape.Other;
                    if (elongation >= 3)
                        shape = MarkShape.Line;
                    else if (elongation < 1.3)
                    {
                        if (hollow)
                            shape = MarkShape.Ring;
                        else if (Math.Abs(fill - Math.PI / 4) < 0.2)
                            shape = MarkShape.Dot;
                        else if (fill < 0.45)
                            shape = MarkShape.Cross;
                    }

                    marks.Add(new Mark
                    {
                        Shape = shape,
                        X = (float)x,
                        Y = (float)y,
                        Count = n,
                        HalfLength = (float)Math.Sqrt(3 * (mean + d)),
                        AxisX = (float)Math.Cos(angle),
                        AxisY = (float)Math.Sin(angle),
                    });
                }
            return marks;
        }

        /// <summary>
        /// Centres of the marks of the given shape, in order.
        /// </summary>
        public static Point2<float>[] Centres(List<Mark> marks, MarkShape shape)
        {
            return marks.FindAll(m => m.Shape == shape).ConvertAll(m => m.Centre).ToArray();
        }
    }
}
