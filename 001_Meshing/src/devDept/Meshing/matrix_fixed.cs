/*
 * Stores a rows-by-columns grid in the flat storage inherited from vector_fixed, in column-major
 * order, so element (i, j) sits at index i + j * rowCount. Only the sized constructors set the row
 * and column counts. segment_type is a read-only view of one column that reads the same storage
 * from that column's start offset, so it reflects later writes to the matrix.
 */
using System;

namespace devDept.Meshing
{
    public class matrix_fixed<T> : vector_fixed<T> where T : new()
    {
        private uint rowCount;
        private uint columnCount;
        public matrix_fixed()
        {
        }
        /// <summary>
        /// The base constructor allocates rows * cols elements before the counts are stored.
        /// </summary>
        public matrix_fixed(uint rows, uint cols) : base(rows * cols)
        {
            rowCount = rows; columnCount = cols;
        }
        public matrix_fixed(T val, uint rows, uint cols) : base(rows * cols)
        {
            // initialize fills by the storage length, so running it before the counts are set is
            // fine.
            initialize(val); rowCount = rows; columnCount = cols;
        }
        public matrix_fixed<T> CopyFrom(matrix_fixed<T> x)
        {
            // The element count comes from this matrix, so x must hold at least rowCount *
            // columnCount elements.
            DynamicCallSiteCaches.copy_n(0, x, 0, this, rowCount * columnCount);
            return this;
        }
        public uint Rows() { return rowCount; }
        public uint Columns() { return columnCount; }
        public segment_type GetSegment(uint j) { return new segment_type(this, j); }
        public uint data_col(uint j) { return j * rowCount; }
        /// <summary>
        /// With 3 rows, element (1, 2) maps to 1 + 2 * 3 = 7.
        /// </summary>
        public T functorMethod(uint i, uint j) { return (this)[(i + j * rowCount)]; }
        public void insertAt(uint i, uint j, T val) { (this)[(i + j * rowCount)] = val; }

        public class segment_type
        {
            private matrix_fixed<T> matrix;
            private uint start;
            private uint column;
            public segment_type(matrix_fixed<T> A, uint j) { matrix = A; start = j * A.rowCount; column = j; }
            public uint size() { return matrix.rowCount; }
            /// <summary>
            /// This checks whether the whole matrix has zero cells, not just this column.
            /// </summary>
            public Boolean empty() { return matrix.rowCount * matrix.columnCount == 0; }
            public T front() { return matrix[start]; }
            public T back() { return matrix[start + matrix.rowCount - 1]; }
            public T this[uint i] { get { return matrix[start + i]; } }
        }
    }
}
