using System;

namespace devDept.Meshing
{
    /// <summary>
    /// Growable vector stored in a flat array. dense2D keeps its matrices in the same storage,
    /// column-major, which is why the row and column counts live here: a plain vector is 1 by n.
    /// </summary>
    public class dense1D<T> where T : new()
    {
        protected T[] data = new T[0];
        protected uint nrows = 1, ncols;

        public dense1D()
        {
        }

        public dense1D(uint size)
        {
            resize(size);
        }

        public uint size() { return nrows * ncols; }
        public bool empty() { return size() == 0; }
        public uint begin() { return 0; }
        public uint end() { return size(); }
        /// <summary>
        /// Returned as dynamic so callers can take the entry as whatever index type they need.
        /// </summary>
        public dynamic getAt(uint i) { return data[i]; }
        public void setAt(uint i, T value) { data[i] = value; }
        public T front() { return data[0]; }
        public T back() { return data[size() - 1]; }

        /// <summary>
        /// Deep copy of a's entries and shape. Returns false only if a is null.
        /// </summary>
        public bool copy(dense1D<T> a)
        {
            if (a == null) return false;
            data = (T[])a.data.Clone();
            nrows = a.nrows; ncols = a.ncols;
            return true;
        }

        public void CopyFrom(dense1D<T> a) { copy(a); }

        /// <summary>
        /// Empties the vector but keeps its storage for reuse.
        /// </summary>
        public void clear() { ncols = 0; }

        /// <summary>
        /// Empties the vector and releases its storage.
        /// </summary>
        public void clear_hard() { ncols = 0; data = new T[0]; }

        public bool reserve(uint capacity, uint chunk)
        {
            if (capacity > data.Length) Array.Resize(ref data, (int)capacity);
            return true;
        }

        public bool resize(uint size) { return relayout(1, size, default(T)); }

        public void push_back(T value) { insert(size(), value); }

        /// <summary>
        /// Inserts value before position i, so i == size() appends.
        /// </summary>
        public void insert(uint i, T value)
        {
            uint n = size();
            if (n + 1 > data.Length) Array.Resize(ref data, (int)Math.Max(4, 2 * n));
            Array.Copy(data, i, data, i + 1, n - i);
            data[i] = value;
            nrows = 1; ncols = n + 1;
        }

        /// <summary>
        /// Gives the storage rows by cols entries, keeping entry (i, j) where it still fits and
        /// setting the new ones to fill.
        /// </summary>
        protected bool relayout(uint rows, uint cols, T fill)
        {
            T[] fresh = new T[rows * cols];
            for (uint j = 0; j < cols; j++)
                for (uint i = 0; i < rows; i++)
                    fresh[i + j * rows] = i < nrows && j < ncols ? data[i + j * nrows] : fill;
            data = fresh;
            nrows = rows; ncols = cols;
            return true;
        }
    }
}
