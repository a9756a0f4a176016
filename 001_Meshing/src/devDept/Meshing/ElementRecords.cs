using System.Collections.Generic;

namespace devDept.Meshing
{
    public enum element_type
    {
        CM2_EDGE2,
        CM2_FACET3,
        CM2_FACEQ4,
        CM2_TETRA4
    }

    /// <summary>
    /// An edge given by its two node numbers. It is the key of the edge maps, and it also stands
    /// for the two-node edge element (one edge, two vertices).
    /// </summary>
    public class Container<V> where V : new()
    {
        public enum Layout { literalElements = 1, COUNTER = 2 }
        public enum NodeCounts { Edges = 1, Vertices = 2 }

        private V[] ends = new V[2];

        public void insert_node(uint i, V node) { ends[i] = node; }
        public V node(uint i) { return ends[i]; }
        public V[] nodes() { return ends; }

        public static void copy_edge_nodes(uint edge, uint column, dense2D<V> elements, uint to, V[] nodes)
        {
            copy_local_edge(new uint[] { 0, 1 }, edge, column, elements, to, nodes);
        }

        /// <summary>
        /// Copies the two nodes of local edge number edge of the element stored from column on;
        /// table lists the local node pairs of the element's edges.
        /// </summary>
        internal static void copy_local_edge(uint[] table, uint edge, uint column, dense2D<V> elements, uint to, V[] nodes)
        {
            nodes[to] = elements.getAt(column + table[2 * edge]);
            nodes[to + 1] = elements.getAt(column + table[2 * edge + 1]);
        }

        /// <summary>
        /// Equal edges have the same two nodes in either order; shift spreads the larger node's
        /// hash in the combined hash.
        /// </summary>
        public class EdgeKeyComparer : IEqualityComparer<Container<V>>
        {
            private int shift;
            public EdgeKeyComparer(int shift) { this.shift = shift; }

            public bool Equals(Container<V> a, Container<V> b)
            {
                var eq = EqualityComparer<V>.Default;
                return (eq.Equals(a.ends[0], b.ends[0]) && eq.Equals(a.ends[1], b.ends[1]))
                    || (eq.Equals(a.ends[0], b.ends[1]) && eq.Equals(a.ends[1], b.ends[0]));
            }

            public int GetHashCode(Container<V> a)
            {
                int h0 = EqualityComparer<V>.Default.GetHashCode(a.ends[0]), h1 = EqualityComparer<V>.Default.GetHashCode(a.ends[1]);
                return h0 < h1 ? h0 ^ (h1 << shift) : h1 ^ (h0 << shift);
            }
        }

        /// <summary>
        /// Strict order on edges: first nodes, then second nodes.
        /// </summary>
        public class NodePredicate
        {
            public static bool functorMethod(Container<V> a, Container<V> b)
            {
                int c = Comparer<V>.Default.Compare(a.ends[0], b.ends[0]);
                return c < 0 || (c == 0 && Comparer<V>.Default.Compare(a.ends[1], b.ends[1]) < 0);
            }
        }
    }

    /// <summary>
    /// The four-node tetrahedron: six edges, whose nodes follow the four corners in a column.
    /// </summary>
    public class EdgeRecord<V> where V : new()
    {
        public enum EdgeCount { Tetrahedron = 6 }
        public enum Layout { INT_CENTERS = 6, FIRST_CELL = 4 }

        private static readonly uint[] edges = { 0, 1, 1, 2, 2, 0, 0, 3, 1, 3, 2, 3 };

        public static void copy_edge_nodes<U>(uint edge, uint column, dense2D<U> elements, uint to, U[] nodes) where U : new()
        {
            Container<U>.copy_local_edge(edges, edge, column, elements, to, nodes);
        }

        public double geometric_quality<T>(dense2D<T> P) where T : new()
        {
            return quality((i, j) => (double)(dynamic)P.functorMethod(i, j));
        }

        public double geometric_quality<T>(matrix_fixed<T> P) where T : new()
        {
            return quality((i, j) => (double)(dynamic)P.functorMethod(i, j));
        }

        /// <summary>
        /// Shape quality of the tetrahedron whose corners are the 4 columns of a 3 by 4 matrix:
        /// 12 (3 |volume|)^(2/3) over the sum of the squared edge lengths, 1 for the regular
        /// tetrahedron and 0 for a flat one.
        /// </summary>
        private static double quality(System.Func<uint, uint, double> p)
        {
            double[,] e = new double[3, 3];
            for (uint k = 0; k < 3; k++)
                for (uint i = 0; i < 3; i++) e[k, i] = p(i, k + 1) - p(i, 0);
            double det = e[0, 0] * (e[1, 1] * e[2, 2] - e[1, 2] * e[2, 1]) - e[0, 1] * (e[1, 0] * e[2, 2] - e[1, 2] * e[2, 0]) + e[0, 2] * (e[1, 0] * e[2, 1] - e[1, 1] * e[2, 0]);
            double sum = 0.0;
            for (uint k = 0; k < 6; k++)
                for (uint i = 0; i < 3; i++)
                {
                    double d = p(i, edges[2 * k + 1]) - p(i, edges[2 * k]);
                    sum += d * d;
                }
            return sum > 0.0 ? 12.0 * System.Math.Pow(System.Math.Abs(det) / 2.0, 2.0 / 3.0) / sum : 0.0;
        }
    }

    /// <summary>
    /// The three-node triangle: three edges and three vertices.
    /// </summary>
    public class TriangleRecord<V> where V : new()
    {
        public enum Layout { tet = 3 }
        public enum NodeCounts { Edges = 3, Vertices = 3 }

        public static void copy_edge_nodes(uint edge, uint column, dense2D<V> elements, uint to, V[] nodes)
        {
            Container<V>.copy_local_edge(new uint[] { 0, 1, 1, 2, 2, 0 }, edge, column, elements, to, nodes);
        }
    }
}
