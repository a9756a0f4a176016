using System;
using System.IO;

namespace devDept.Meshing
{
    /// <summary>
    /// Counts of values per bin; bin k holds the values from bound k up to bound k + 1.
    /// </summary>
    public class histogram<T, V> where T : new() where V : new()
    {
        private dense1D<T> bounds = new dense1D<T>();
        private uint[] hits = new uint[0];

        public histogram()
        {
        }

        public histogram(dense1D<T> bounds)
        {
            this.bounds.copy(bounds);
            hits = new uint[Math.Max(1u, bounds.size()) - 1];
        }

        public void CopyFrom(histogram<T, V> h)
        {
            bounds.copy(h.bounds);
            hits = (uint[])h.hits.Clone();
        }

        public uint total_hits()
        {
            uint n = 0;
            foreach (uint k in hits) n += k;
            return n;
        }

        /// <summary>
        /// One line per bin: its two bounds and its count.
        /// </summary>
        public static void print(histogram<T, V> h, StreamWriter strm)
        {
            for (uint k = 0; k < h.hits.Length; k++)
                strm.WriteLine("{0,10} {1,10} {2,10}", h.bounds.getAt(k), h.bounds.getAt(k + 1), h.hits[k]);
        }
    }
}
