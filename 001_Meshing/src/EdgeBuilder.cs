/*
 * Two entry points check an edge mesh and then run the same GridAccess sequence, which differs
 * only in its last call. Each returns 0 early when f_out is empty or max_tri is zero, and a
 * negative code on bad input. When the sequence returns nonzero, each resizes v_out and ftype1
 * back to their sizes on entry.
 */
using System.Collections.Generic;
using devDept.Meshing;

static internal partial class EdgeBuilder
{
    public static readonly string SharedKey = ResourceStrings.GetString(1920773237);

    public static int SolveEdgeMeshByIndex(dense2D<double> v_out,
        dense2D<uint> f_out, vector_fixed<double> param_out, uint max_tri, int flags,
        dense2D<uint> ftype1)
    {
        int ret = 0;
        uint _ve;
        var v_count = new System.Collections.Generic.Dictionary<uint, uint>();
        _ve = ftype1.cols();
        var _vesz = v_out.rows();
        var _vec = v_out.cols();

        ret = 0;
        if (f_out.empty())
            return 0;

        if (max_tri == 0) return 0;

        // v_out must hold 2D or 3D points, one coordinate per row, so any other row count returns
        // -1.
        if (v_out.rows() != 2 && v_out.rows() != 3)
        {
            return -1;
        }

        // gkk checks f_out as CM2_EDGE2 elements against _vec, the column count of v_out.
        if (MeshValidator
            .gkk(f_out, element_type.CM2_EDGE2, _vec) == false)
        {
            return -2;
        }
        // Only flags 0, 1 and 2 pass this check.
        if ((flags < 0 || flags > 2))
        {
            return -5;
        }

        if (!ftype1.empty() && ftype1.rows() != 3)
        {
            return -6;
        }
        // Widens v_out to three rows, so a 2-row input gains a third row; a failed resize returns
        // -199.
        if (v_out.resize(3, _vec, 0) == false) return -199;
        // Fills v_count from f_out; the next two calls read it, so this must run first.
        GridAccess.krn(f_out, _vec, v_count);

        ret = GridAccess.krn(f_out, v_count, max_tri, flags, ftype1);
        if (ret == 0) ret = GridAccess.krn(v_count, param_out, max_tri, 0.0, 0.0, v_out);
        // The saved _vesz, _vec and _ve undo the resize above and any column change to ftype1.
        if (ret != 0)
        {
            ftype1.resize(ftype1.rows(), _ve);
            v_out.resize(_vesz, _vec);
        }

        return ret;
    }

    public static int SolveEdgeMeshByVector(dense2D<double> v_out, dense2D<uint> f_out,
        vector_fixed<double> v_params, vector_fixed<double> param_out,
        uint max_tri, int flags,
        dense2D<uint> ftype1
    )
    {
        int ret = 0;
        uint _vec;
        uint _vesz = ftype1.cols();
        _vec = v_out.cols();
        uint _vesz1 = v_out.rows();
        var v_count = new
            Dictionary<uint, uint>();

        // max_tri is checked before emptiness here, but both cases return 0.
        if (max_tri == 0) return 0;
        if (f_out.empty())
            return 0;
        if (v_out.rows() != 2 && v_out.rows() != 3)
        {
            return -1;
        }
        if (MeshValidator
            .gkk(f_out, element_type.CM2_EDGE2, _vec) == false)
        {
            return -2;
        }
        // Same check as in SolveEdgeMeshByIndex, but it returns -7, and this method has no flags
        // range check.
        if (!ftype1.empty() && ftype1.rows() != 3)
        {
            return -7;
        }
        if (v_out.resize(3, _vec, 0) != true) return -199;
        GridAccess.krn(f_out, _vec, v_count);

        ret = GridAccess.krn(f_out, v_count, max_tri, flags, ftype1);
        if (ret == 0)
            ret = GridAccess.kro(v_count, v_params, param_out, max_tri, 0.0, 0.0,
                v_out);
        if (ret != 0)
        {
            ftype1.resize(ftype1.rows(), _vesz);
            v_out.resize(_vesz1, _vec);
        }

        return ret;
    }
}
