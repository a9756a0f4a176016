/*
 * Places the interior nodes of one subdivided triangle element. It reads the element's three
 * corner ids, builds two edge vectors from the first and second corners relative to the third, and
 * writes one or three new points as the third corner plus scaled multiples of those vectors. The
 * new ids go into the element's slots after its corners and edge nodes. Their coordinates go into
 * consecutive columns of coords, starting at column nextPoint.
 */
using devDept.Meshing;

internal static partial class EdgeBuilder {
    /// <summary>
    /// pos and nextPoint are passed by value, so the increments made here never reach the caller.
    /// The caller must advance its own counters by pointCount.
    /// </summary>
    public static void TransferSubdividedElement<T, V>(dense2D<T> coords, uint pos, dense2D<V> elements, uint edgeCount, uint pointCount, uint nextPoint, MeshContext<T> context)
    where T : new()
    where V : new() {
        var dimension = context.cjo; // dimension
        uint target;
        double weightA, weightB;
        CellWeight weightOpposite;
        vector_fixed<T> edgeA, edgeB;
        uint baseCol;
        CellWeight weightFirst, weightSecond;
        bool useWeights = false;

        var count = context.size();
        var step = coords.ld();
        // The corner ids sit in three consecutive slots starting at pos.
        uint first = elements.getAt(pos);
        uint second = elements.getAt(pos + 1u);
        uint third = elements.getAt(pos + 2u);
        var colFirst = coords.data_col(first);
        var colSecond = coords.data_col(second);
        baseCol = coords.data_col(third);
        target = coords.data_col(nextPoint);
        edgeA = new vector_fixed<T>(dimension);
        edgeB = new vector_fixed<T>(dimension);
        weightFirst = new CellWeight(0d);
        weightSecond = new CellWeight(0d);
        weightOpposite = new CellWeight(0d);
        // edgeA and edgeB are built from the first and second corner columns, each taken against
        // the third corner's column (baseCol). Every new point is expressed through these two
        // vectors.
        DynamicCallSiteCaches.copy_diff_n<T>(colFirst, coords, baseCol, coords, 0, edgeA, dimension);
        DynamicCallSiteCaches.copy_diff_n<T>(colSecond, coords, baseCol, coords, 0, edgeB, dimension);

        // get_val is called only when all three corner ids are below context.size(). If any id is
        // out of range, or any weight is invalid, the plain fractional coefficients are used
        // unchanged.
        if (count > first && count > second && count > third) {
            context.get_val(first, weightFirst);
            context.get_val(second, weightSecond);
            context.get_val(third, weightOpposite);
            useWeights = weightFirst.is_valid() && weightSecond.is_valid() && weightOpposite.is_valid();
        }

        // The index skips the 3 corner slots and then edgeCount nodes for each of the 3 edges. For
        // example, edgeCount 2 gives pos + 9.
        pos = pos + 3u + 3u * edgeCount;
        // Only pointCount 1 and 3 are handled. Any other count writes no ids and no coordinates.
        if (pointCount == 1u) {
            dynamic pointId = nextPoint;
            elements.setAt(pos, pointId);
            pos += 1u;
            nextPoint += 1u;
            weightA = weightB = 0.3333333333333333;
            if (useWeights) {
                // With weights present, each coefficient becomes whatever BilinearMath.jzm returns
                // for its edge, the default coefficient, the opposite corner's weight and that
                // edge's own corner weight.
                weightA = BilinearMath.jzm<T>(edgeA, weightA, weightOpposite, weightFirst);
                weightB = BilinearMath.jzm<T>(edgeB, weightB, weightOpposite, weightSecond);
            }
            dynamic factorA = weightA;
            dynamic factorB = weightB;
            // The target column is first overwritten with the third corner. The two scaled edge
            // vectors are then applied onto it.
            DynamicCallSiteCaches.copy_n(baseCol, coords, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorA, 0, edgeA, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorB, 0, edgeB, target, coords, dimension);
        }
        else if (pointCount == 3u) {
            dynamic pointId = nextPoint;
            elements.setAt(pos, pointId);
            pos += 1u;
            nextPoint += 1u;
            // The three nodes use (1/6,1/6), (2/3,1/6) and (1/6,2/3). These are the centroids of
            // the three small triangles that each touch one corner.
            weightA = 0.16666666666666666;
            weightB = 0.16666666666666666;
            if (useWeights) {
                weightA = BilinearMath.jzm<T>(edgeA, weightA, weightOpposite, weightFirst);
                weightB = BilinearMath.jzm<T>(edgeB, weightB, weightOpposite, weightSecond);
            }
            dynamic factorA = weightA;
            dynamic factorB = weightB;
            DynamicCallSiteCaches.copy_n(baseCol, coords, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorA, 0, edgeA, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorB, 0, edgeB, target, coords, dimension);
            pointId = nextPoint;
            elements.setAt(pos, pointId);
            pos += 1u;
            nextPoint += 1u;
            // Moving target by the leading dimension selects the next column. The three points
            // therefore land in columns nextPoint, nextPoint+1 and nextPoint+2, matching the ids
            // written to elements.
            target += step;
            weightA = 0.6666666666666666;
            weightB = 0.16666666666666666;
            if (useWeights) {
                weightA = BilinearMath.jzm<T>(edgeA, weightA, weightOpposite, weightFirst);
                weightB = BilinearMath.jzm<T>(edgeB, weightB, weightOpposite, weightSecond);
            }
            factorA = weightA;
            factorB = weightB;
            DynamicCallSiteCaches.copy_n(baseCol, coords, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorA, 0, edgeA, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorB, 0, edgeB, target, coords, dimension);
            pointId = nextPoint;
            elements.setAt(pos, pointId);
            pos += 1u;
            nextPoint += 1u;
            target += step;
            weightA = 0.16666666666666666;
            // This repeats the second node with the two coefficients swapped, so the last point
            // lies toward the second corner instead of the first.
            weightB = 0.6666666666666666;
            if (useWeights) {
                weightA = BilinearMath.jzm<T>(edgeA, weightA, weightOpposite, weightFirst);
                weightB = BilinearMath.jzm<T>(edgeB, weightB, weightOpposite, weightSecond);
            }
            factorA = weightA;
            factorB = weightB;
            DynamicCallSiteCaches.copy_n(baseCol, coords, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorA, 0, edgeA, target, coords, dimension);
            DynamicCallSiteCaches.oba(factorB, 0, edgeB, target, coords, dimension);
        }
    }
}
