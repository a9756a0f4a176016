namespace devDept.Meshing
{
    /// <summary>
    /// Column-major matrix: entry (i, j) is at i + j * rows(), so each column (a node or an
    /// element) is contiguous and data_col(j) is its offset.
    /// </summary>
    public class dense2D<T> : dense1D<T> where T : new()
    {
        public dense2D()
        {
            nrows = 0;
        }

        public uint rows() { return nrows; }
        public uint cols() { return ncols; }
        /// <summary>
        /// Leading dimension, the distance between two columns.
        /// </summary>
        public uint ld() { return nrows; }
        public uint data_col(uint j) { return j * nrows; }
        public T functorMethod(uint i, uint j) { return data[i + j * nrows]; }
        public void insertAt(uint i, uint j, T value) { data[i + j * nrows] = value; }
        public row_type this[uint i] { get { return new row_type(this, i); } }

        public bool resize(uint rows, uint cols) { return relayout(rows, cols, default(T)); }
        public bool resize(uint rows, uint cols, T fill) { return relayout(rows, cols, fill); }

        public class row_type
        {
            private dense2D<T> matrix;
            private uint row;
            public row_type(dense2D<T> A, uint i) { matrix = A; row = i; }
            public T this[uint j] { get { return matrix.functorMethod(row, j); } set { matrix.insertAt(row, j, value); } }
        }
    }
}
