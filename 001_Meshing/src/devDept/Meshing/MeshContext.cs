using System;

namespace devDept.Meshing
{
    /// <summary>
    /// Geometry settings of a meshing step: the space dimension.
    /// </summary>
    public class BilinearMath
    {
        public uint dim;

        public BilinearMath(uint dim)
        {
            this.dim = dim;
        }

        public static double jzm<T>(vector_fixed<T> edge, double t, CellWeight from, CellWeight to) where T : new()
        {
            return AdjustParameter(edge, t, from, to);
        }

        /// <summary>
        /// Moves the even parameter t of a node on an edge so that the spacing grows steadily from
        /// the size wanted at the start to the size wanted at the end: with the size changing
        /// linearly along the edge, nodes even in the measure ds / size sit at
        /// (r^t - 1) / (r - 1), r being the ratio of the two sizes.
        /// </summary>
        public static double AdjustParameter<T>(vector_fixed<T> edge, double t, CellWeight from, CellWeight to) where T : new()
        {
            double r = to.value / from.value;
            return Math.Abs(r - 1.0) < 1e-12 ? t : (Math.Pow(r, t) - 1.0) / (r - 1.0);
        }
    }

    /// <summary>
    /// The mesh size wanted at one node; zero or less means none was given.
    /// </summary>
    public class CellWeight
    {
        public double value;

        public CellWeight()
        {
        }

        public CellWeight(double value)
        {
            this.value = value;
        }

        public bool is_valid() { return value > 0.0; }
    }

    /// <summary>
    /// The per-node mesh sizes (metrics) that place new nodes, and the dimension of the space.
    /// </summary>
    public class MeshContext<T> where T : new()
    {
        public uint cjo;
        public dense1D<T> metrics = new dense1D<T>();

        public MeshContext(BilinearMath math)
        {
            cjo = math.dim;
        }

        public uint Dimension { get { return cjo; } }
        public uint size() { return metrics.size(); }
        public void get_val(uint i, CellWeight w) { w.value = (double)metrics.getAt(i); }
    }
}
