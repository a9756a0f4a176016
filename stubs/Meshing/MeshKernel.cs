// Plain stand-in for the 3D mesher kernel that Tetramesh.Run
// (001_Meshing/src/devDept/Meshing/Tetramesh.cs) drives: front generation, refinement, node
// insertion, optimization, geometric predicates, events and random numbers. It is a whole
// mesher that no served package offers in this form, and it is reached only past the licence
// check in Tetramesh's constructor. This stand-in meshes nothing: launch reports the data as it
// was given (node, boundary-face and element counts).
using System.Text;

namespace devDept.Meshing
{
    internal sealed class pred3d<V> where V : new() { }
    internal sealed class mesh_event<V> where V : new() { }
    internal sealed class refine3d<V> where V : new() { }
    internal sealed class optimize3d<V> where V : new() { }
    internal sealed class bend_insert<V> where V : new() { public bend_insert(BilinearMath math) { } }
    internal static class random_utils { internal sealed class random_generator { } }

    internal sealed class generate3d<T, V> where T : new() where V : new()
    {
        private Tetramesh.settings_type settings;
        private bool duplicates, duplicates_on_boundary;

        public generate3d(EdgeRecord<V> tetra, refine3d<V> refiner, bend_insert<V> inserter, BilinearMath math, mesh_event<V> events) { }

        public generate3d(Tetramesh.settings_type settings, EdgeRecord<V> tetra, refine3d<V> refiner, bend_insert<V> inserter, BilinearMath math, mesh_event<V> events)
        {
            this.settings = settings;
        }

        public void duplicate_points(bool duplicates, bool duplicates_on_boundary)
        {
            this.duplicates = duplicates;
            this.duplicates_on_boundary = duplicates_on_boundary;
        }
    }

    internal sealed class mesh_kernel3d<T, V> where T : new() where V : new()
    {
        public Tetramesh.settings_type settings;

        public mesh_kernel3d(BilinearMath math, pred3d<V> predicates, mesh_event<V> events, MeshContext<T> context, generate3d<T, V> generator, optimize3d<V> optimizer, random_utils.random_generator random) { }

        public void launch(Tetramesh.data_type<T, V> data, generate3d<T, V> generator, Tetramesh.UpdateProgressDelegate upd, string[] progressTexts, StringBuilder log)
        {
            data.nods = data.total_nods = data.pos.cols();
            data.hard_faces_in = data.connectB.cols();
            data.nefs = data.connectM.cols();
        }
    }
}
