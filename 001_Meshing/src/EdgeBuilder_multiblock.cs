/*
 * Fills the inside of quadrilateral mesh blocks with a regular grid of new nodes. InterpolateBlock
 * reads a block's four corner node numbers from the element array. It numbers divisions×divisions
 * new nodes consecutively from firstNode and writes those numbers into the element array after the
 * block's corner and side entries. It places each node by bilinear blending of the corner
 * coordinates, first remapping the grid parameters along each edge when the context holds valid
 * weights for all four corners. InterpolateColumns walks the element array column by column and
 * passes each column's offset to TransferSubdividedElement with the same settings.
 */
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using devDept.Meshing;

internal static partial class EdgeBuilder
{
    /// <summary>
    /// The corners at index..index+3 are taken in the order 0,1,2,3 around the quad. Bottom runs
    /// 0→1, right 1→2, top 3→2 and left 0→3, so opposite edges point the same way. Node coordinates
    /// are written in place into coords, starting at firstNode's column.
    /// </summary>
    public static void InterpolateBlock<T, V>(dense2D<T> coords,
                                              uint index,
                                              dense2D<V> elements,
                                              uint sideCount,
                                              uint divisions,
                                              uint firstNode,
                                              MeshContext<T> context) where T : new() where V : new()
    {
        // Number of coordinate components per node; every edge vector and coordinate copy spans
        // this many values.
        var dimension = context.cjo;
        uint target;
        double u, w;

        CellWeight weight0, weight1, weight2, weight3;
        double bottomParam, leftParam;
        uint row, column;
        var weightCount = context.size();
        uint corner0, corner1, corner2, corner3, column0, column1, column2, column3;
        vector_fixed<T> bottomEdge, rightEdge, topEdge, leftEdge;
        double topParam, rightParam, denominator;
        bool useWeights;

        // Column stride of coords, used to step target from one new node's column to the next.
        var leadingDimension = coords.ld();
        var raw0 = (uint)elements.getAt(index);
        var raw1 = (uint)elements.getAt(index + 1U);

        var raw2 = (uint)elements.getAt(index + 2U);
        var raw3 = (uint)elements.getAt(index + 3U);


        corner0 = (uint)raw0;
        corner1 = (uint)raw1;

        corner2 = (uint)raw2;
        corner3 = (uint)raw3;


        // Coordinates are addressed by column offset, so each corner node number is turned into
        // the offset of its column.
        column0 = coords.data_col(corner0);
        column1 = coords.data_col(corner1);

        column2 = coords.data_col(corner2);
        column3 = coords.data_col(corner3);
        // New nodes must occupy consecutive columns from firstNode, because target only ever
        // advances by one stride per node.
        target = coords.data_col(firstNode);


        // One edge vector per side, each sized to the coordinate dimension, filled from corner
        // columns below and read only by jzm.
        bottomEdge = new vector_fixed<T>(dimension);
        rightEdge = new vector_fixed<T>(dimension);

        topEdge = new vector_fixed<T>(dimension);
        leftEdge = new vector_fixed<T>(dimension);


        weight0 = new CellWeight(0d);
        weight1 = new CellWeight(0d);

        weight2 = new CellWeight(0d);
        weight3 = new CellWeight(0d);

        useWeights = false;

        // Edge vectors are built once per block from the corner pairs 0–1 and 1–2; the node loop
        // never changes them.
        DynamicCallSiteCaches.copy_diff_n<T>(column1,
                                             coords,
                                             column0,
                                             coords,
                                             0U,
                                             bottomEdge,
                                             dimension);
        DynamicCallSiteCaches.copy_diff_n<T>(column2,
                                             coords,
                                             column1,
                                             coords,
                                             0U,
                                             rightEdge,
                                             dimension);

        // Top and left use corners 3–2 and 0–3, matching the bottom and right directions, so one
        // parameter value means the same end on both opposite edges.
        DynamicCallSiteCaches.copy_diff_n<T>(column2,
                                             coords,
                                             column3,
                                             coords,
                                             0U,
                                             topEdge,
                                             dimension);
        DynamicCallSiteCaches.copy_diff_n<T>(column3,
                                             coords,
                                             column0,
                                             coords,
                                             0U,
                                             leftEdge,
                                             dimension);


        // Weights are read only if every corner number is below the context size, i.e. a valid
        // entry. Otherwise useWeights stays false and the uniform grid is used.
        if (weightCount > corner0 && weightCount > corner1 && weightCount > corner2 && weightCount > corner3)
        {
            context.get_val(corner0,
                            weight0);
            context.get_val(corner1,
                            weight1);

            context.get_val(corner2,
                            weight2);
            context.get_val(corner3,
                            weight3);


            // A single invalid corner weight turns remapping off for the whole block.
            useWeights = (weight0.is_valid() && (weight1.is_valid() && (weight2.is_valid() && weight3.is_valid())));
        }

        // Skips the four corner entries and sideCount entries for each of the four sides; interior
        // node numbers go right after them.
        index += 4U + 4U * sideCount;

        // Row-major order: row picks w, column picks u, and node numbers rise along each row.
        for (row = 0U; row < divisions; row++)
        {
            column = 0U;

            while (column < divisions)
            {
                // dynamic lets the uint node number bind at runtime to setAt for the element type
                // V.
                dynamic nodeValue = firstNode;

                elements.setAt(index,
                               nodeValue);
                index++;

                firstNode++;


                // Parameters exclude the boundary. For divisions = 3, u and w take 0.25, 0.5 and
                // 0.75.
                u = (column + 1d) / (divisions + 1d);
                w = (row + 1d) / (divisions + 1d);

                if (useWeights)
                {
                    // jzm maps each uniform parameter along each edge, using the weights at that
                    // edge's two ends.
                    bottomParam = BilinearMath.jzm<T>(bottomEdge,
                                                      u,
                                                      weight0,
                                                      weight1);
                    topParam = BilinearMath.jzm<T>(topEdge,
                                                   u,
                                                   weight3,
                                                   weight2);

                    leftParam = BilinearMath.jzm<T>(leftEdge,
                                                    w,
                                                    weight0,
                                                    weight3);
                    rightParam = BilinearMath.jzm<T>(rightEdge,
                                                     w,
                                                     weight1,
                                                     weight2);


                    // The new u and w are where the line from bottom parameter b to top parameter
                    // t crosses the line from left l to right r. Solving u = b + (t−b)w with w = l
                    // + (r−l)u gives this shared denominator. If b = t and l = r, the denominator
                    // is 1, so u = b and w = l.
                    denominator = 1d - ((bottomParam - topParam) * (leftParam - rightParam));


                    u = (bottomParam - (leftParam * (bottomParam - topParam))) / denominator;
                    w = (leftParam - (bottomParam * (leftParam - rightParam))) / denominator;
                }

                // Clears the target column, because the four corner terms below are added into it,
                // not assigned.
                ArrayCopy.copy_n<double,
                                 T>(0d,
                                    target,
                                    coords,
                                    dimension);

                // The bilinear factors sum to 1. At u = w = 0.5 each is 0.25, which places the
                // node at the mean of the corners.
                dynamic factor0 = (1d - u) * (1d - w);
                dynamic factor1 = u * (1d - w);
                dynamic factor2 = u * w;
                dynamic factor3 = (1d - u) * w;

                DynamicCallSiteCaches.copy_n_add_exists(factor0,
                                                        column0,
                                                        coords,
                                                        target,
                                                        coords,
                                                        dimension);
                DynamicCallSiteCaches.copy_n_add_exists(factor1,
                                                        column1,
                                                        coords,
                                                        target,
                                                        coords,
                                                        dimension);

                DynamicCallSiteCaches.copy_n_add_exists(factor2,
                                                        column2,
                                                        coords,
                                                        target,
                                                        coords,
                                                        dimension);
                DynamicCallSiteCaches.copy_n_add_exists(factor3,
                                                        column3,
                                                        coords,
                                                        target,
                                                        coords,
                                                        dimension);


                column++;
                // The column counter is reset for each row, but target and firstNode are not, so
                // all rows continue one run of consecutive columns.
                target += leadingDimension;
            }
        }
    }


    /// <summary>
    /// The same firstNode, divisions and context are passed for every column of elements.
    /// </summary>
    public static void InterpolateColumns<T, V>(dense2D<T> coords,
                                                dense2D<V> elements,
                                                uint sideCount,
                                                uint divisions,
                                                uint firstNode,
                                                MeshContext<T> context) where T : new() where V : new()
    {
        var columnCount = elements.cols();

        uint elementIndex = 0U;

        for (uint c = 0U; c < columnCount; c++)
        {
            // Each column's starting offset in the element array becomes the index handed on for
            // that element.
            elementIndex = elements.data_col(c);

            TransferSubdividedElement(coords,
                                      elementIndex,
                                      elements,
                                      sideCount,
                                      divisions,
                                      firstNode,
                                      context);
        }
    }
}
