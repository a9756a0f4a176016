namespace devDept.Meshing
{
    public partial class Tetramesh
    {
        public partial class data_type<T, V>
        {
            /// <summary>
            /// The data error code when an input array has not the shape the mesher reads (3
            /// coordinate rows, at least 3 nodes per boundary triangle and 4 per tetrahedron),
            /// else 0.
            /// </summary>
            int ck_err()
            {
                if ((!pos.empty() && pos.rows() != 3) || (!connectB.empty() && connectB.rows() < 3) || (!connectM.empty() && connectM.rows() < 4))
                    return (int)error_type.CM2_DATA_ERROR;
                return 0;
            }
        }
    }
}
