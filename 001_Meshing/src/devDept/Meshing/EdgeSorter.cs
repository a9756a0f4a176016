using System;
using System.Collections.Generic;

namespace devDept.Meshing
{
    /// <summary>
    /// Range copy, sort and swap over dense1D storage, ranges given as [first, last).
    /// </summary>
    internal static class EdgeSorter
    {
        /// <summary>
        /// Copies source[first, last) to dest from position to on, growing dest when needed.
        /// </summary>
        public static void copy<T0>(uint first, uint last, dense1D<T0> source, uint to, dense1D<T0> dest) where T0 : new()
        {
            if (to + last - first > dest.size()) dest.resize(to + last - first);
            for (uint k = first; k < last; k++) dest.setAt(to + k - first, source.getAt(k));
        }

        public static void copy<T0>(uint first, uint last, HashSet<uint> values, uint to, dense1D<T0> dest) where T0 : new()
        {
            var list = new List<uint>(values);
            if (to + last - first > dest.size()) dest.resize(to + last - first);
            for (uint k = first; k < last; k++) dest.setAt(to + k - first, (T0)(dynamic)list[(int)k]);
        }

        public static void sort<T0>(uint first, uint last, dense1D<T0> a) where T0 : new()
        {
            T0[] part = new T0[last - first];
            for (uint k = first; k < last; k++) part[k - first] = a.getAt(k);
            Array.Sort(part);
            for (uint k = first; k < last; k++) a.setAt(k, part[k - first]);
        }

        public static void Swap<V>(uint i, uint j, dense1D<V> a) where V : new()
        {
            V t = a.getAt(i);
            a.setAt(i, a.getAt(j));
            a.setAt(j, t);
        }

        /// <summary>
        /// Numbers the range: value, value + 1, ... from first to last.
        /// </summary>
        public static void kdl<V>(uint first, uint last, dense1D<V> a, uint value) where V : new()
        {
            for (uint k = first; k < last; k++) a.setAt(k, (V)(dynamic)(value + k - first));
        }

        public static void kdl<V>(uint first, uint last, dense1D<V> a) where V : new()
        {
            sort(first, last, a);
        }
    }

    /// <summary>
    /// Checks of connectivity tables against the node count.
    /// </summary>
    internal static class MeshValidator
    {
        public static bool gkk(dense2D<uint> connect, element_type type, uint nodeCount)
        {
            return IsValidConnectivity(connect, type, nodeCount);
        }

        /// <summary>
        /// True when every entry of a is a node number below nodeCount.
        /// </summary>
        public static bool gkc<V>(dense1D<V> a, uint nodeCount) where V : new()
        {
            for (uint k = 0; k < a.size(); k++)
                if (Convert.ToUInt64(a.getAt(k)) >= nodeCount) return false;
            return true;
        }

        public static bool HasValidNodeIndices<V>(dense2D<V> connect, uint nodeCount) where V : new()
        {
            return gkc(connect, nodeCount);
        }

        /// <summary>
        /// An empty table is valid; otherwise each column needs at least the nodes of the element
        /// type, and those must be below nodeCount.
        /// </summary>
        public static bool IsValidConnectivity<V>(dense2D<V> connect, element_type type, uint nodeCount) where V : new()
        {
            if (connect.empty()) return true;
            uint n = type == element_type.CM2_EDGE2 ? 2u : type == element_type.CM2_FACET3 ? 3u : 4u;
            if (connect.rows() < n) return false;
            for (uint j = 0; j < connect.cols(); j++)
                for (uint i = 0; i < n; i++)
                    if (Convert.ToUInt64(connect.functorMethod(i, j)) >= nodeCount) return false;
            return true;
        }
    }
}
