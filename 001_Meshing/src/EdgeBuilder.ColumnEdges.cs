/*
 * Walks every column of a dense2D element table and registers each column's edges, then separately
 * interpolates blocks column by column. ProcessColumnEdges reuses one Container as scratch, copies
 * each edge's nodes into it and hands it to __process_edge with a computed data offset.
 * __process_edge looks the edge up in the map and runs EdgeSorter.kdl over a range of that length.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using devDept.Meshing;

static partial class EdgeBuilder
{
    static public void ProcessColumnEdges<V>(Dictionary<Container<V>, UInt32> edgeMap, UInt32 stride, dense2D<V> elements, dynamic element) where V : new()
    {
        UInt32 edgeIndex;
        UInt32 column;
        Container<V> edge;
        UInt32 edgeCount;
        UInt32 firstOffset;
        UInt32 col;
        UInt32 colCount = elements.cols();
        edge = new Container<V>();
        column = 0;
        edgeCount = 0;
        firstOffset = 0;
        // Edge count and first offset come from the runtime type of element; if it matches none of
        // the three record types, both stay 0 and the inner loop never runs.
        if (element is EdgeRecord<V>)
        {
            edgeCount = (UInt32)EdgeRecord<V>.Layout.INT_CENTERS; firstOffset = (UInt32)EdgeRecord<V>.Layout.FIRST_CELL;
        }
        else
        {
            if (element is Container<V>)
            {
                edgeCount = (UInt32)Container<V>.Layout.literalElements; firstOffset = (UInt32)Container<V>.Layout.COUNTER;
            }
            else
            {
                if (element is TriangleRecord<V>)
                {
                    // For triangle records the same Layout.tet value serves as both the edge count
                    // and the first offset.
                    edgeCount = (UInt32)TriangleRecord<V>.Layout.tet; firstOffset = (UInt32)TriangleRecord<V>.Layout.tet;
                }
            }
        }
        for (col = 0; col < colCount; col++)
        {
            column = elements.data_col(col);
            for (edgeIndex = 0; edgeIndex < edgeCount; edgeIndex++)
            {
                if (element is EdgeRecord<V>)
                {
                    EdgeRecord<V>.copy_edge_nodes(edgeIndex, column, elements, (UInt32)0, edge.nodes());
                }
                else
                {
                    if (element is Container<V>)
                    {
                        Container<V>.copy_edge_nodes(edgeIndex, column, elements, (UInt32)0, edge.nodes());
                    }
                    else
                    {
                        if (element is TriangleRecord<V>)
                        {
                            TriangleRecord<V>.copy_edge_nodes(edgeIndex, column, elements, (UInt32)0, edge.nodes());
                        }
                    }
                }
                // The offset is column + firstOffset + edgeIndex * stride, for example column 10,
                // firstOffset 2, stride 3, edgeIndex 1 gives 15.
                __process_edge(edge, edgeMap, stride, column + firstOffset + (edgeIndex * stride), elements);
            }
        }
    }

    static public void __process_edge<V>(Container<V> edge, Dictionary<Container<V>, UInt32> edgeMap, UInt32 count, UInt32 start, dense2D<V> data) where V : new()
    {
        UInt32 found = 0;
        // An edge not yet in the map leaves found at 0, and that 0 is passed on to kdl.
        edgeMap.TryGetValue(edge, out found);
        new Container<V>.NodePredicate();
        Boolean sortRange = true;
        if (Container<V>.NodePredicate.functorMethod(edge, edge)) sortRange = false;
        dynamic foundValue = found;
        EdgeSorter.kdl(start, start + count, data, foundValue);
        // The second kdl call, from data.begin(), runs only when count exceeds 1 and the
        // self-comparison above returned false.
        if (count > 1 & sortRange)
        {
            EdgeSorter.kdl(data.begin(), data.begin() + count, data);
        }
    }

    static public void ProcessAllColumns<T, V>(dense2D<T> target, dense2D<V> source, uint order, uint pointCount, uint level, MeshContext<T> context) where T : new() where V : new()
    {
        uint colCount = source.cols();
        // The cast truncates the square root, so 16 points give side 4 and 10 points give side 3.
        uint side = (uint)Math.Sqrt(pointCount);
        uint column = 0;
        for (uint col = 0; col < colCount; col++)
        {
            column = source.data_col(col);
            InterpolateBlock(target, column, source, order, side, level, context);
        }
    }
}
