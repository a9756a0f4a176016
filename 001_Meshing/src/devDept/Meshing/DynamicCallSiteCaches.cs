namespace devDept.Meshing
{
    /// <summary>
    /// Copy and blend loops over vectors and column-major storage. Entries are combined through
    /// dynamic, so the same loop serves every coordinate type T.
    /// </summary>
    internal static class DynamicCallSiteCaches
    {
        public static void copy<A, B>(vector_fixed<A> src, vector_fixed<B> dst) where A : new() where B : new()
        {
            for (uint i = 0; i < src.size(); i++) dst[i] = (B)(dynamic)src[i];
        }

        public static void copy_n<T>(uint from, double[] src, uint to, dense1D<T> dst, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) dst.setAt(to + k, (T)(dynamic)src[from + k]);
        }

        public static void copy_n<T>(uint from, dense1D<T> src, uint to, vector_fixed<T> dst, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) dst[to + k] = src.getAt(from + k);
        }

        public static void copy_n<T>(uint from, vector_fixed<T> src, uint to, vector_fixed<T> dst, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) dst[to + k] = src[from + k];
        }

        public static void copy_n<T>(uint from, dense1D<T> src, uint to, dense1D<T> dst, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) dst.setAt(to + k, src.getAt(from + k));
        }

        /// <summary>
        /// dst = s * src.
        /// </summary>
        public static void copy_scale(double s, matrix_fixed<double> src, matrix_fixed<double> dst)
        {
            for (uint k = 0; k < src.size(); k++) dst[k] = s * src[k];
        }

        /// <summary>
        /// y += a * x, from the given offsets to the end of x.
        /// </summary>
        public static void axpy(double a, uint xFrom, matrix_fixed<double> x, uint yFrom, matrix_fixed<double> y)
        {
            for (uint k = 0; xFrom + k < x.size(); k++) y[yFrom + k] += a * x[xFrom + k];
        }

        /// <summary>
        /// dst[to + k] = src1[from1 + k] - src2[from2 + k], the vector from the second point to the first.
        /// </summary>
        public static void copy_diff_n<T>(uint from1, dense1D<T> src1, uint from2, dense1D<T> src2, uint to, vector_fixed<T> dst, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) dst[to + k] = (T)(src1.getAt(from1 + k) - src2.getAt(from2 + k));
        }

        /// <summary>
        /// y[to + k] += factor * x[from + k]: moves a point along the vector x.
        /// </summary>
        public static void oba<T>(double factor, uint from, vector_fixed<T> x, uint to, dense1D<T> y, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) y.setAt(to + k, (T)(y.getAt(to + k) + factor * (dynamic)x[from + k]));
        }

        /// <summary>
        /// y[to + k] += factor * x[from + k], both in column-major storage.
        /// </summary>
        public static void copy_n_add_exists<T>(double factor, uint from, dense1D<T> x, uint to, dense1D<T> y, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) y.setAt(to + k, (T)(y.getAt(to + k) + factor * x.getAt(from + k)));
        }
    }

    /// <summary>
    /// Fill helpers and the squared norm.
    /// </summary>
    internal static class ArrayCopy
    {
        public static void copy<A, B>(A value, vector_fixed<B> dst) where B : new()
        {
            copy_n((B)(dynamic)value, dst, dst.size());
        }

        public static void copy_n<T>(T value, vector_fixed<T> dst, uint n) where T : new()
        {
            for (uint k = 0; k < n; k++) dst[k] = value;
        }

        public static void copy_n<A, B>(A value, uint to, dense1D<B> dst, uint n) where B : new()
        {
            for (uint k = 0; k < n; k++) dst.setAt(to + k, (B)(dynamic)value);
        }

        /// <summary>
        /// Sum of the squared entries.
        /// </summary>
        public static double neg<T>(vector_fixed<T> a) where T : new()
        {
            double s = 0.0;
            for (uint k = 0; k < a.size(); k++) s += (double)(dynamic)a[k] * (double)(dynamic)a[k];
            return s;
        }
    }
}
