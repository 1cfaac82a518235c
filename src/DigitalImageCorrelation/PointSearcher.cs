/*
 * Builds a native search handle from a list of 2D float points at construction and keeps it.
 */
using Sobriety.Geometry;
using System;
using System.Collections.Generic;

namespace DigitalImageCorrelation
{
    public class PointSearcher
    {
        private NativePointSearcherHandle m_wrapper;

        public PointSearcher(IList<Point2<float>> points)
        {
            m_wrapper = Module1.Wrap(points);
            GC.KeepAlive(this);
        }
    }
}
