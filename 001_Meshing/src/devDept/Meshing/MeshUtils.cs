using System;
using System.Collections.Generic;

namespace devDept.Meshing
{
    internal static class mesh_utils3d
    {
        /// <summary>
        /// Lists the faces of a tetrahedral mesh, one column each: its three nodes in increasing
        /// order, the element that has it, and the element on its other side, which is the same
        /// element again for a face on the boundary of the mesh. Face f of an element is the one
        /// opposite its node f. With boundary_only, inner faces are left out.
        /// </summary>
        public static void extract_EFELFEs<V>(dense2D<V> connectM, element_type type, bool boundary_only, dense2D<V> EFELFEs) where V : new()
        {
            var index = new Dictionary<Tuple<V, V, V>, int>();
            var faces = new List<V[]>();
            for (uint e = 0; e < connectM.cols(); e++)
                for (uint f = 0; f < 4; f++)
                {
                    V[] n = new V[3];
                    for (uint i = 0, k = 0; i < 4; i++) if (i != f) n[k++] = connectM.functorMethod(i, e);
                    Array.Sort(n);
                    var key = Tuple.Create(n[0], n[1], n[2]);
                    V element = (V)(dynamic)e;
                    int c;
                    if (index.TryGetValue(key, out c)) faces[c][4] = element;
                    else { index[key] = faces.Count; faces.Add(new V[] { n[0], n[1], n[2], element, element }); }
                }
            if (boundary_only) faces.RemoveAll(f => !EqualityComparer<V>.Default.Equals(f[3], f[4]));
            EFELFEs.resize(5, (uint)faces.Count);
            for (int j = 0; j < faces.Count; j++)
                for (uint i = 0; i < 5; i++) EFELFEs.insertAt(i, (uint)j, faces[j][i]);
        }
    }

    internal static class boundary_utils3d
    {
        /// <summary>
        /// The nodes of the boundary faces listed in EFELFEs, in increasing order.
        /// </summary>
        public static void init_border_nodes<V>(dense2D<V> EFELFEs, dense1D<V> border_nodes) where V : new()
        {
            var nodes = new SortedSet<V>();
            for (uint j = 0; j < EFELFEs.cols(); j++)
                if (EqualityComparer<V>.Default.Equals(EFELFEs.functorMethod(3, j), EFELFEs.functorMethod(4, j)))
                    for (uint i = 0; i < 3; i++) nodes.Add(EFELFEs.functorMethod(i, j));
            border_nodes.clear();
            foreach (V n in nodes) border_nodes.push_back(n);
        }

        /// <summary>
        /// For each triangle of connectB, in order, that is a boundary face of the mesh, appends
        /// the element having that face to KBs; nbr_elfe_boundaries counts these element faces.
        /// Triangles with a node off the border are passed over at once.
        /// </summary>
        public static void extract_boundaries3d<V>(dense2D<V> connectB, dense2D<V> connectM, dense2D<V> EFELFEs, dense1D<V> border_nodes, element_type type, dense1D<V> KBs, ref uint nbr_elfe_boundaries) where V : new()
        {
            var border = new HashSet<V>();
            for (uint k = 0; k < border_nodes.size(); k++) border.Add(border_nodes.getAt(k));
            var faces = new Dictionary<Tuple<V, V, V>, V>();
            for (uint j = 0; j < EFELFEs.cols(); j++)
                if (EqualityComparer<V>.Default.Equals(EFELFEs.functorMethod(3, j), EFELFEs.functorMethod(4, j)))
                    faces[Tuple.Create(EFELFEs.functorMethod(0, j), EFELFEs.functorMethod(1, j), EFELFEs.functorMethod(2, j))] = EFELFEs.functorMethod(3, j);
            KBs.clear();
            nbr_elfe_boundaries = 0;
            for (uint j = 0; j < connectB.cols(); j++)
            {
                V[] n = { connectB.functorMethod(0, j), connectB.functorMethod(1, j), connectB.functorMethod(2, j) };
                if (!border.Contains(n[0]) || !border.Contains(n[1]) || !border.Contains(n[2])) continue;
                Array.Sort(n);
                V element;
                if (!faces.TryGetValue(Tuple.Create(n[0], n[1], n[2]), out element)) continue;
                KBs.push_back(element);
                nbr_elfe_boundaries++;
            }
        }
    }

    internal static class color_utils
    {
        /// <summary>
        /// Groups the element IDs by color: color_order lists the IDs of color 0, then those of
        /// color 1 and so on, each group in increasing ID order, and the IDs of color c run from
        /// position xColor[c] to xColor[c + 1], excluded.
        /// </summary>
        public static void IDs_sorted_by_color<V>(dense1D<object> colors, dense1D<V> color_order, dense1D<V> xColor) where V : new()
        {
            uint n = colors.size(), nc = 0;
            for (uint i = 0; i < n; i++) nc = Math.Max(nc, Convert.ToUInt32(colors.getAt(i)) + 1);
            uint[] start = new uint[nc + 1];
            for (uint i = 0; i < n; i++) start[Convert.ToUInt32(colors.getAt(i)) + 1]++;
            for (uint c = 0; c < nc; c++) start[c + 1] += start[c];
            xColor.resize(nc + 1);
            for (uint c = 0; c <= nc; c++) xColor.setAt(c, (V)(dynamic)start[c]);
            color_order.resize(n);
            for (uint i = 0; i < n; i++) color_order.setAt(start[Convert.ToUInt32(colors.getAt(i))]++, (V)(dynamic)i);
        }
    }

    internal static class print_utils
    {
        /// <summary>
        /// Writes title and subtitle on one line, underlined over width characters.
        /// </summary>
        public static void heading(System.IO.StreamWriter strm, string title, string subtitle, int width)
        {
            strm.WriteLine(title + " " + subtitle);
            strm.WriteLine(new string('-', width));
        }
    }

    internal static class info_printer
    {
        public static readonly string banner = new string('=', 40);

        /// <summary>
        /// The banner, then the statistics block of info, as Save writes them.
        /// </summary>
        public static void print_info<T, V>(Tetramesh.data_type<T, V> info, System.IO.StreamWriter strm) where T : new() where V : new()
        {
            strm.WriteLine(banner);
            info.__print_info(info, strm);
        }
    }
}
