namespace devDept.Meshing
{
    internal static class zz
    {
        /// <summary>
        /// Writes the cross-product matrix of v into K, so that K x = v × x. Only the six
        /// off-diagonal entries are written.
        /// </summary>
        public static void hts(vector_fixed<double> v, matrix_fixed<double> K)
        {
            K.insertAt(0, 1, -v[2]); K.insertAt(0, 2, v[1]);
            K.insertAt(1, 0, v[2]); K.insertAt(1, 2, -v[0]);
            K.insertAt(2, 0, -v[1]); K.insertAt(2, 1, v[0]);
        }
    }

    internal static class up
    {
        /// <summary>
        /// Adds scale * A B to C, whose entries start at offset in its storage.
        /// </summary>
        public static void mult(matrix_fixed<double> A, matrix_fixed<double> B, matrix_fixed<double> C, uint offset, int scale)
        {
            for (uint j = 0; j < B.Columns(); j++)
                for (uint i = 0; i < A.Rows(); i++)
                {
                    double s = 0.0;
                    for (uint k = 0; k < A.Columns(); k++) s += A.functorMethod(i, k) * B.functorMethod(k, j);
                    C[offset + i + j * C.Rows()] += scale * s;
                }
        }
    }
}
