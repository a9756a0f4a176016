/*
 * Wraps a fixed-length array of T that Allocate sizes once, after which the indexer reads and
 * writes it by position. Constructors either size it, fill it from two to six given values, or
 * copy from another vector, a dense1D or a matrix_fixed. initialize and CopyFrom(T) fill every
 * slot with one value through ArrayCopy.copy_n. CopyFrom(vector_fixed) copies as many elements as
 * this vector holds. matrix_fixed inherits this storage and adds column-major indexing on top of
 * it.
 */
using System;

namespace devDept.Meshing
{
    public partial class vector_fixed<T> where T : new()
    {
        private T[] data;
        public vector_fixed()
        {
        }

        public vector_fixed(T v0, T v1)
        {
            Allocate(2); data[0] = v0; data[1] = v1;
        }

        public vector_fixed(uint size)
        {
            Allocate(size);
        }

        public vector_fixed(T v0, T v1, T v2)
        {
            Allocate(3); data[0] = v0; data[1] = v1; data[2] = v2;
        }

        public vector_fixed(T v0, T v1, T v2, T v3)
        {
            Allocate(4); data[0] = v0; data[1] = v1; data[2] = v2; data[3] = v3;
        }

        public vector_fixed(T v0, T v1, T v2, T v3, T v4)
        {
            Allocate(5); data[0] = v0; data[1] = v1; data[2] = v2; data[3] = v3; data[4] = v4;
        }

        public vector_fixed(T v0, T v1, T v2, T v3, T v4, T v5)
        {
            Allocate(6); data[0] = v0; data[1] = v1; data[2] = v2; data[3] = v3; data[4] = v4; data[5] = v5;
        }

        public vector_fixed(uint index, ref vector_fixed<T> V)
        {
            // The array is sized to V's length, but only positions from index to the end are
            // copied; earlier positions keep whatever Allocate gave them.
            Allocate(V.size()); for (uint i = (index); i < data.Length; i++) { this.data[i] = V.data[i]; }
        }

        public vector_fixed(uint index, dense1D<T> V, uint size)
        {
            // The storage is sized to size first, and then index, V and size are passed on to
            // copy_n.
            Allocate(size); DynamicCallSiteCaches.copy_n(index, V, 0, this, size);
        }

        public vector_fixed(uint index, matrix_fixed<T> V, uint size)
        {
            Allocate(size); DynamicCallSiteCaches.copy_n(index, V, 0, this, size);
        }
        public vector_fixed(T p)
        {
        }
        public void initialize(T v)
        {
            ArrayCopy.copy_n(v, this, (uint)(data).Length);
        }
        /// <summary>
        /// Returns the length, which is one past the last valid index and so serves as a loop
        /// bound.
        /// </summary>
        public uint end() { return (uint)data.Length; }
        public T this[uint i] { get { return data[i]; } set { data[i] = value; } }
        public T front() { return data[0]; }
        public T back() { return data[data.Length - 1]; }
        public void CopyFrom(T v)
        {
            ArrayCopy.copy_n(v, this, (uint)(data).Length);
        }
        public vector_fixed<T> CopyFrom(vector_fixed<T> x)
        {
            // The count is this vector's own length, so x must hold at least that many elements.
            DynamicCallSiteCaches.copy_n(0, x, 0, this, (uint)data.Length);
            return this;
        }
        public uint entries() { return (uint)data.Length; }
        public uint size() { return (uint)data.Length; }
        public Boolean empty() { return data.Length == 0; }
    }
}
