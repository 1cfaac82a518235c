/*
 * Adds neighbour-count limits, a neighbourhood radius and a flag allowing uncomputed positions to
 * the base deformation parameters; the flag marshals as a single byte.
 */
using Sobriety.Geometry;
using System;
using System.Runtime.InteropServices;

namespace DigitalImageCorrelation
{
    public class FullfieldDeformationComputationParams : DeformationComputationParams
    {
        public UInt32 MinUsedNeighbors { get; set; }

        public UInt32 MinValidNeighbors { get; set; }

        public double UsedNeighborhoodRadius { get; set; }

        public bool AllowUncomputedPositions { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
