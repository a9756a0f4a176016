/*
 * Turns a linear quad and triangle mesh into a higher-order one. It adds nodesPerEdge nodes on
 * each element side and optional interior nodes per quad or triangle, and grows the coordinate
 * array pos to hold them. The overload chain fills in an empty quad array, an empty edge-node
 * table and a buffer, then picks a 2D or 3D math context from the row count of pos.
 * BuildConnectivityCore validates the input, seeds a shared side-to-node dictionary from
 * edgeNodes, registers the sides of quads and then triangles, resizes the arrays and writes the
 * new nodes. ReverseOrientation flips each element by swapping its rows 0 and 2.
 */
using devDept.Meshing;
internal static partial class EdgeBuilder {
    /// <summary>
    /// Swaps the first and third entry of each column and advances position by ld() per column, so
    /// a triangle 0,1,2 becomes 2,1,0. With three rows and ld 3, the swaps touch offsets 0/2, 3/5
    /// and 6/8. An empty array returns 0; fewer than three rows returns -1, because row 2 would not
    /// exist.
    /// </summary>
    public static int ReverseOrientation<V>(devDept.Meshing.dense2D<V> connectivity) where V : new() {
        uint position, column;
        uint columnCount = connectivity.cols();
        uint rowCount = connectivity.rows();
        uint stride = connectivity.ld();
        position = connectivity.begin();
        if (columnCount == 0u) {
            return 0;
        }
        if (rowCount < 3u) {
            return -1;
        }
        column = 0u;
        while (column < columnCount) {
            // The cast lets Swap address entries by flat offset, so position and position + 2 are
            // rows 0 and 2 of the current column.
            EdgeSorter.Swap<V>(position, position + 2u, (devDept.Meshing.dense1D<V>)connectivity);
            column++;
            position += stride;
        }
        return 0;
    }

    /// <summary>
    /// Handles triangles only, with an empty edge-node table, so every side node is newly numbered.
    /// </summary>
    public static int BuildConnectivity<T, V>(devDept.Meshing.dense2D<T> pos, devDept.Meshing.dense2D<V> connectT3, uint nodesPerEdge, uint nodesPerTriangle) where T : new() where V : new() {
        devDept.Meshing.dense2D<V> edgeNodes = new devDept.Meshing.dense2D<V>();
        return BuildConnectivityInto<T, V>(pos, connectT3, nodesPerEdge, nodesPerTriangle, edgeNodes);
    }

    public static int BuildConnectivityInto<T, V>(devDept.Meshing.dense2D<T> pos, devDept.Meshing.dense2D<V> connectT3, uint nodesPerEdge, uint nodesPerTriangle, devDept.Meshing.dense2D<V> edgeNodes) where T : new() where V : new() {
        devDept.Meshing.dense2D<V> connectQ4 = new devDept.Meshing.dense2D<V>();
        // An empty quad array with nodesPerQuad 0 passes the quad checks and makes every quad loop
        // run zero times.
        return BuildConnectivityBuffered<T, V>(pos, connectQ4, connectT3, nodesPerEdge, 0u, nodesPerTriangle, edgeNodes);
    }

    public static int BuildConnectivityBuffered<T, V>(devDept.Meshing.dense2D<T> pos, devDept.Meshing.dense2D<V> connectQ4, devDept.Meshing.dense2D<V> connectT3, uint nodesPerEdge, uint nodesPerQuad, uint nodesPerTriangle, devDept.Meshing.dense2D<V> edgeNodes) where T : new() where V : new() {
        devDept.Meshing.dense1D<T> buffer = new devDept.Meshing.dense1D<T>();
        return BuildConnectivityByRows<T, V>(pos, connectQ4, connectT3, nodesPerEdge, nodesPerQuad, nodesPerTriangle, edgeNodes, buffer);
    }

    public static int BuildConnectivityByRows<T, V>(devDept.Meshing.dense2D<T> pos, devDept.Meshing.dense2D<V> connectQ4, devDept.Meshing.dense2D<V> connectT3, uint nodesPerEdge, uint nodesPerQuad, uint nodesPerTriangle, devDept.Meshing.dense2D<V> edgeNodes, devDept.Meshing.dense1D<T> buffer) where T : new() where V : new() {
        // Only 2 or 3 rows select a context; any other count leaves result at -1, the same code
        // the core uses for a bad dimension.
        uint dimension = pos.rows();
        int result = -1;
        if (dimension == 2u) {
            MeshContext<T> context2D = new MeshContext<T>(new BilinearMath(2u));
            result = BuildConnectivityCore<T, V>(pos, connectQ4, connectT3, nodesPerEdge, nodesPerQuad, nodesPerTriangle, edgeNodes, context2D);
        } else if (dimension == 3u) {
            MeshContext<T> context3D = new MeshContext<T>(new BilinearMath(3u));
            result = BuildConnectivityCore<T, V>(pos, connectQ4, connectT3, nodesPerEdge, nodesPerQuad, nodesPerTriangle, edgeNodes, context3D);
        }
        return result;
    }

    /// <summary>
    /// Returns 0 on success or when there is nothing to add. Errors are -1 for the dimension, -2
    /// and -3 for invalid quad or triangle connectivity, -5 and -6 for bad interior counts, -7 for
    /// a bad edgeNodes table, and -199 when resizing fails.
    /// </summary>
    public static int BuildConnectivityCore<T, V>(devDept.Meshing.dense2D<T> pos, devDept.Meshing.dense2D<V> connectQ4, devDept.Meshing.dense2D<V> connectT3, uint nodesPerEdge, uint nodesPerQuad, uint nodesPerTriangle, devDept.Meshing.dense2D<V> edgeNodes, MeshContext<T> context) where T : new() where V : new() {
        uint nodeCount;
        System.Collections.Generic.Dictionary<Container<V>, uint> edgeIndex;
        uint quadCount, triangleCount, nextNode;
        bool resized;
        uint dimension;
        TriangleRecord<V> triangleRecord = new TriangleRecord<V>();
        quadCount = connectQ4.cols();
        triangleCount = connectT3.cols();
        dimension = pos.rows();
        nodeCount = pos.cols();
        // New nodes are numbered after the existing ones, starting at nodeCount.
        nextNode = nodeCount;
        edgeIndex = new System.Collections.Generic.Dictionary<Container<V>, uint>(new Container<V>.EdgeKeyComparer(8));
        // These early returns come before any validation, so an empty mesh or a request for zero
        // new nodes returns 0 even when pos is malformed.
        if (quadCount + triangleCount == 0u) {
            return 0;
        }
        if (nodesPerEdge == 0u && nodesPerQuad == 0u && nodesPerTriangle == 0u) {
            return 0;
        }
        if (pos.rows() != 2u && pos.rows() != 3u) {
            return -1;
        }
        if (!MeshValidator.IsValidConnectivity<V>(connectQ4, devDept.Meshing.element_type.CM2_FACEQ4, nodeCount)) {
            return -2;
        }
        if (!MeshValidator.IsValidConnectivity<V>(connectT3, devDept.Meshing.element_type.CM2_FACET3, nodeCount)) {
            return -3;
        }
        // nodesPerQuad must be a perfect square: 0, 1, 4 and 9 pass, while 3 fails since 1.732
        // squared is not 3.
        if (System.Math.Sqrt((double)nodesPerQuad) * System.Math.Sqrt((double)nodesPerQuad) != nodesPerQuad) {
            return -5;
        }
        if (nodesPerTriangle != 0u && nodesPerTriangle != 1u && nodesPerTriangle != 3u) {
            return -6;
        }
        if (!edgeNodes.empty()) {
            // Each column holds the two end nodes and then the side's nodes, so nodesPerEdge 1
            // needs 3 rows.
            if (edgeNodes.rows() != 2u + nodesPerEdge) {
                return -7;
            }
            if (!MeshValidator.HasValidNodeIndices<V>(edgeNodes, nodeCount)) {
                return -7;
            }
        }
        // The supplied sides are seeded first, so RegisterEdges keeps their given numbers instead
        // of allocating new ones.
        IndexFaceNodes<V>(edgeNodes, edgeIndex);
        if (nodesPerEdge > 0u) {
            // Quads go first, so a side shared with a triangle takes its number from the quad
            // pass.
            RegisterEdges<V>(connectQ4, nodesPerEdge, ref nextNode, edgeIndex);
            RegisterEdges<V>(connectT3, nodesPerEdge, ref nextNode, edgeIndex);
        }
        object fillValue = 0d;
        // New rows are the corners, then nodesPerEdge per side, then the interior nodes: a quad
        // with 1 and 1 gets 4 + 4 + 1 = 9 rows. Because of the &&, the triangle array is not
        // resized if the quad resize fails.
        resized = connectQ4.resize(4u + 4u * nodesPerEdge + nodesPerQuad, quadCount) && connectT3.resize(3u + 3u * nodesPerEdge + nodesPerTriangle, triangleCount);
        // Builds a runtime-bound call on pos, named by a resource string, that takes the
        // dimension, the new column count and a boxed zero fill value.
        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, devDept.Meshing.dense2D<T>, uint, uint, object, dynamic>> resizeNodes = CreateInvokeSite<System.Func<System.Runtime.CompilerServices.CallSite, devDept.Meshing.dense2D<T>, uint, uint, object, dynamic>>(ResourceStrings.GetString(1920779605), Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None);
        // New column count = nextNode + nodesPerQuad × quadCount + nodesPerTriangle ×
        // triangleCount. With 4 nodes, one quad with four new sides and 1 node per side and per
        // quad, nextNode is 8 and pos grows to 9 columns. Interior nodes therefore start at
        // nextNode, which is why it is passed to the interior passes below.
        bool ready = resized && resizeNodes.Target(resizeNodes, pos, dimension, nextNode + nodesPerQuad * quadCount + nodesPerTriangle * triangleCount, fillValue);
        if (ready) {
            if (nodesPerEdge > 0u) {
                BlendEdgeValues<T, V>(pos, nodesPerEdge, nodeCount, edgeIndex, context);
                // A quad's sides run 0-1, 1-2, 2-3 and 3-0, and their edge nodes follow its four
                // corners.
                for (uint quad = 0u; quad < quadCount; quad++) {
                    for (uint side = 0u; side < 4u; side++) {
                        Container<V> sideKey = new Container<V>();
                        sideKey.insert_node(0u, connectQ4.functorMethod(side, quad));
                        sideKey.insert_node(1u, connectQ4.functorMethod((side + 1u) % 4u, quad));
                        // Side nodes are written after the four corners: with nodesPerEdge 2, side
                        // 3 lands at offset 4 + 6 = 10 from the column start.
                        __process_edge<V>(sideKey, edgeIndex, nodesPerEdge, connectQ4.data_col(quad) + 4u + side * nodesPerEdge, connectQ4);
                    }
                }
                // Triangle sides are written by ProcessColumnEdges, which shares the dictionary
                // and uses triangleRecord.
                ProcessColumnEdges<V>(edgeIndex, nodesPerEdge, connectT3, triangleRecord);
            }
            if (nodesPerQuad > 0u) {
                ProcessAllColumns<T, V>(pos, connectQ4, nodesPerEdge, nodesPerQuad, nextNode, context);
            }
            if (nodesPerTriangle > 0u) {
                InterpolateColumns<T, V>(pos, connectT3, nodesPerEdge, nodesPerTriangle, nextNode, context);
            }
            return 0;
        }
        // On failure the element arrays are shrunk back to their corner rows and pos to its
        // original node count before -199 is returned.
        connectQ4.resize(4u, quadCount);
        connectT3.resize(3u, triangleCount);
        pos.resize(dimension, nodeCount);
        return -199;
    }

    /// <summary>
    /// Walks the cyclic sides of each column, row r to row (r + 1) mod rows. Each key not yet in
    /// the dictionary gets nodesPerEdge consecutive numbers; with nextNode 4 and nodesPerEdge 2,
    /// the first new side gets 4 and the next gets 6. The core calls it before resizing, so rows
    /// are still only the corners.
    /// </summary>
    public static void RegisterEdges<V>(devDept.Meshing.dense2D<V> connectivity, uint nodesPerEdge, ref uint nextNode, System.Collections.Generic.Dictionary<Container<V>, uint> edgeIndex) where V : new() {
        Container<V> edgeKey;
        uint column, row, rowCount;
        uint columnCount = connectivity.cols();
        rowCount = connectivity.rows();
        edgeKey = new Container<V>();
        for (column = 0u; column < columnCount; column++) {
            for (row = 0u; row < rowCount; row++) {
                edgeKey = new Container<V>();
                edgeKey.insert_node(0u, connectivity.functorMethod(row, column));
                edgeKey.insert_node(1u, connectivity.functorMethod((row + 1u) % rowCount, column));
                if (!edgeIndex.ContainsKey(edgeKey)) {
                    edgeIndex[edgeKey] = nextNode;
                    nextNode = nextNode + nodesPerEdge;
                }
            }
        }
    }

    /// <summary>
    /// Uses the tetrahedron edge count from EdgeRecord and copies each edge's nodes from the column
    /// into a fresh key. A key gets a number only when the first late-bound lookup on edgeMap fails
    /// for the key and the second fails for nextNode.
    /// </summary>
    public static void CollectNeighborEdges<V>(devDept.Meshing.dense2D<V> connectivity, uint nodesPerEdge, ref uint nextNode, dynamic edgeMap, object neighborMap) where V : new() {
        Container<V> edgeKey;
        uint column, edge, dataColumn, edgeCount;
        uint columnCount = connectivity.cols();
        dataColumn = 0u;
        edgeKey = new Container<V>();
        edgeCount = 0u;
        edgeCount = System.Convert.ToUInt32(EdgeRecord<V>.EdgeCount.Tetrahedron);
        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Container<V>, dynamic>> findEdge = CreateInvokeSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Container<V>, dynamic>>(ResourceStrings.GetString(1920779618), Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType);
        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, uint, dynamic>> findNode = CreateInvokeSite<System.Func<System.Runtime.CompilerServices.CallSite, object, uint, dynamic>>(ResourceStrings.GetString(1920779632), Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType);
        for (column = 0u; column < columnCount; column++) {
            dataColumn = connectivity.data_col(column);
            for (edge = 0u; edge < edgeCount; edge++) {
                edgeKey = new Container<V>();
                EdgeRecord<V>.copy_edge_nodes<V>(edge, dataColumn, connectivity, 0u, edgeKey.nodes());
                if (!findEdge.Target(findEdge, (object)edgeMap, edgeKey)) {
                    if (!findNode.Target(findNode, (object)edgeMap, nextNode)) {
                        edgeMap[edgeKey] = nextNode;
                        nextNode = nextNode + nodesPerEdge;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rows 0 and 1 of each column form the key and row 2 is its first node number; a repeated key
    /// is overwritten by the later column.
    /// </summary>
    public static void IndexFaceNodes<V>(devDept.Meshing.dense2D<V> edgeNodes, System.Collections.Generic.Dictionary<Container<V>, uint> edgeIndex) where V : new() {
        uint columnCount = edgeNodes.cols();
        Container<V> edgeKey;
        for (uint column = 0u; column < columnCount; column++) {
            edgeKey = new Container<V>();
            edgeKey.insert_node(0u, edgeNodes.functorMethod(0u, column));
            edgeKey.insert_node(1u, edgeNodes.functorMethod(1u, column));
            // The entry is read dynamically and converted implicitly to uint on the next line.
            dynamic firstNode = edgeNodes.functorMethod(2u, column);
            uint nodeIndex = firstNode;
            edgeIndex[edgeKey] = nodeIndex;
        }
    }

    /// <summary>
    /// Creates one argument info per flag, where the first flag describes the receiver, and binds
    /// the named member in the context of EdgeBuilder. Callers invoke Target with the site itself
    /// as the first argument.
    /// </summary>
    private static System.Runtime.CompilerServices.CallSite<TDelegate> CreateInvokeSite<TDelegate>(string memberName, params Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags[] argumentFlags) where TDelegate : class {
        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] argumentInfo = new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[argumentFlags.Length];
        for (int index = 0; index < argumentFlags.Length; index++) {
            argumentInfo[index] = Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(argumentFlags[index], null);
        }
        return System.Runtime.CompilerServices.CallSite<TDelegate>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, memberName, null, typeof(EdgeBuilder), argumentInfo));
    }
}
