// Plain stand-ins for the grid helpers of EdgeBuilder (001_Meshing/src/EdgeBuilder.cs and
// EdgeBuilder.QuadStencil.cs): the node counting, subdivision and placement steps of the edge mesher
// (GridAccess.krn/kro), the node numbering and placement of a structured quad grid
// (GridAccess.krp/krs) and its choice of cell diagonal (DiagonalSelector.khz). The callers do
// not show what they compute and no public call of the library reaches them. The edge-mesher
// steps count the edges at each node and add nothing (0, no error); the grid ones number and
// place the points as ApplyQuadStencil lays them out: the closed outline runs along step 0,
// segment segmentCount, step sideCount and segment 0, and inner points follow the pointCount
// given points row by row.
using System.Collections.Generic;

namespace devDept.Meshing
{
    internal static class GridAccess
    {
        public static void krn(dense2D<uint> edges, uint nodeCount, Dictionary<uint, uint> valence)
        {
            for (uint k = 0; k < edges.size(); k++)
            {
                uint n = edges.getAt(k), count;
                valence.TryGetValue(n, out count);
                valence[n] = count + 1;
            }
        }

        public static int krn(dense2D<uint> edges, Dictionary<uint, uint> valence, uint maxElements, int flags, dense2D<uint> types) { return 0; }

        public static int krn(Dictionary<uint, uint> valence, vector_fixed<double> param_out, uint maxElements, double a, double b, dense2D<double> pos) { return 0; }

        public static int kro(Dictionary<uint, uint> valence, vector_fixed<double> param_in, vector_fixed<double> param_out, uint maxElements, double a, double b, dense2D<double> pos) { return 0; }

        /// <summary>
        /// Node number of grid point (segment, step).
        /// </summary>
        public static uint krp<V>(uint segment, uint step, uint segmentCount, uint sideCount, uint pointCount, dense1D<V> boundary) where V : new()
        {
            uint b;
            if (step == 0) b = segment;
            else if (segment == segmentCount) b = segmentCount + step;
            else if (step == sideCount) b = 2 * segmentCount + sideCount - segment;
            else if (segment == 0) b = 2 * segmentCount + 2 * sideCount - step;
            else return pointCount + (segment - 1) * (sideCount - 1) + step - 1;
            return (uint)boundary.getAt(b);
        }

        /// <summary>
        /// Places inner grid point (segment, step) at the mean of its linear interpolations
        /// along its segment line and along its step line.
        /// </summary>
        public static void krs<T, V>(uint segment, uint step, uint segmentCount, uint sideCount, uint pointCount, dense1D<V> boundary, dense2D<T> points, uint dimension) where T : new() where V : new()
        {
            double u = (double)segment / segmentCount, v = (double)step / sideCount;
            uint p = krp(segment, step, segmentCount, sideCount, pointCount, boundary);
            uint s0 = krp(segment, 0, segmentCount, sideCount, pointCount, boundary), s1 = krp(segment, sideCount, segmentCount, sideCount, pointCount, boundary);
            uint t0 = krp(0, step, segmentCount, sideCount, pointCount, boundary), t1 = krp(segmentCount, step, segmentCount, sideCount, pointCount, boundary);
            for (uint i = 0; i < dimension; i++)
                points.insertAt(i, p, (T)(0.5 * ((1 - v) * (dynamic)points.functorMethod(i, s0) + v * (dynamic)points.functorMethod(i, s1)
                    + (1 - u) * (dynamic)points.functorMethod(i, t0) + u * (dynamic)points.functorMethod(i, t1))));
        }
    }

    internal static class DiagonalSelector
    {
        /// <summary>
        /// Alternates the diagonal from cell to cell.
        /// </summary>
        public static bool khz(uint n) { return n % 2 == 0; }
    }
}
