/*
 * Both ComputeQuality overloads, one for dense2D and one for matrix_fixed, return
 * record.geometric_quality of the matrix and do not use the context argument.
 */
namespace devDept.Meshing
{
    internal sealed class QualityEvaluator<T0>
        where T0 : new()
    {
        private devDept.Meshing.EdgeRecord<T0> edgeRecord = new devDept.Meshing.EdgeRecord<T0>();

        public QualityEvaluator() : base()
        {
        }

        public double ComputeQuality<T>(devDept.Meshing.dense2D<T> matrix, devDept.Meshing.MeshContext<T> context, devDept.Meshing.EdgeRecord<T0> record)
            where T : new()
        {
            return record.geometric_quality<T>(matrix);
        }

        public double ComputeQuality<T>(devDept.Meshing.matrix_fixed<T> matrix, object context, devDept.Meshing.EdgeRecord<T0> record)
            where T : new()
        {
            return record.geometric_quality<T>(matrix);
        }
    }
}
