/*
 * Fills a region bounded by a closed loop of point indices with a structured grid of triangles,
 * for 2D or 3D point columns. ApplyQuadStencil validates the loop and the counts, then grows the
 * point and triangle arrays in place. It fills each new point through GridAccess.krs, then takes
 * the four corners of each grid cell from GridAccess.krp and writes two triangles per cell. It
 * returns 0 on success or on trivial input, and a negative code for each kind of rejected input or
 * a failed resize.
 */
using devDept.Meshing;
internal static partial class EdgeBuilder
{
static public int ApplyQuadStencil <T,V>( devDept.Meshing.dense2D<T> points, devDept.Meshing.dense1D<V> boundary, uint sideCount, int splitMode , devDept.Meshing.dense2D<V> triangles )
            where T : new()
            where V : new()
{
  uint segment, step, baseRow, column, segmentCount;
  uint [] indices = new uint [ 4 ];
  dynamic vertexOut ;
  uint pointCount = (points).cols () ;
  uint dimension = (points).rows () , faceRows ;
  uint faceCount = (triangles).cols () ;
  uint boundaryCount = (boundary).size () ;
  // The loop, minus its repeated closing entry, must hold 2*(segmentCount+sideCount) indices. For
  // example, boundaryCount 11 with sideCount 2 gives (11-1-4)/2 = 3 segments. The value is
  // unsigned and is computed before the checks below, so it is only trusted after the checks at 28
  // and 30.
  segmentCount = ( boundaryCount - 1 - 2 * sideCount ) / 2 ;
  /* Return on weird input (trivial or impossible) */
  if ( boundaryCount * sideCount == 0 )
    return 0;
  if ( ( dimension != 2 ) && ( dimension != 3 ) )
    return -1;
  if ( boundaryCount < 5 )
    return -2;
  // The first and last entries must be equal, so the boundary is a closed loop.
  if ( (boundary.front ()) != (dynamic)(boundary.back ()) )
    return -2;
  if ( ! ( MeshValidator.gkc <V> ( (boundary), (pointCount)) ) )
    return -2;
  if ( 2 * sideCount > boundaryCount )
    return -3;
  // This rejects an odd perimeter, where the integer division above dropped a remainder. In the
  // 11/2/3 example, 2*(3+2) = 10 = 11-1, so the input passes.
  if ( 2 * ( segmentCount + sideCount ) != (boundaryCount - 1) )
    return -3;
  if ( splitMode < 0 || splitMode > 2 )
    return -4;
  // An empty triangle array is accepted; otherwise each triangle must occupy one column of three
  // rows.
  if ( !triangles.empty() && triangles.rows() != 3 )
    return -5;
  /* initialize */
  vertexOut = 0.0 ;
  // The value 999 also fills the newly added triangle slots through noIndex, until the loop below
  // overwrites them.
  indices [ 0 ] = indices [ 1 ] = indices [ 2 ] = indices [ 3 ] = 999;

  faceRows = 3 ;
  V noIndex = (V) System.Convert.ChangeType ( indices [ 0 ] , typeof(V)) ;
  // Adds one point per interior grid node and two triangles per cell. The 11/2/3 example adds
  // (3-1)*(2-1) = 2 points and 2*3*2 = 12 triangle columns. If either resize fails, both arrays
  // are shrunk back to their old sizes.
  if ( ! ((points)).resize ( dimension , pointCount + ( segmentCount - 1 ) * ( sideCount - 1 ) , vertexOut )
       || ! ((triangles)).resize ( faceRows , faceCount + 2 * segmentCount * sideCount , noIndex ) )
    {
      ((points)).resize ( dimension , pointCount ) ;
      ((triangles)).resize ( 3 , faceCount ) ;
      return -199 ;
    }
  // Only nodes with segment in 1..segmentCount-1 and step in 1..sideCount-1 are filled here, which
  // matches the number of points added above.
  for ( segment = 1 ; segment < segmentCount ; segment++ )
    for ( step = 1 ; step < sideCount ; step++ )
      GridAccess.krs<T,V> (  segment ,  step , segmentCount , sideCount , pointCount , ((boundary))  , ((points)) , ( dimension )  ) ;
  // New triangles are appended after the columns that existed on entry.
  column = faceCount ;
  for ( segment = 0 ; segment < segmentCount ; segment++ )
    {
    for ( step = 0 ; step < sideCount ; step++ )
      {
	indices [ 0 ] = GridAccess.krp<V> (  segment  ,  step  , segmentCount , sideCount , pointCount , (boundary)   ) ;
	indices [ 1 ] = GridAccess.krp<V> (  segment + 1  ,  step  , segmentCount , sideCount , pointCount , (boundary)  ) ;
	indices [ 2 ] = GridAccess.krp<V> (  segment + 1  ,  step + 1  , segmentCount , sideCount , pointCount , (boundary)  ) ;
	indices [ 3 ] = GridAccess.krp<V> (  segment  ,  step + 1  , segmentCount , sideCount , pointCount , (boundary)  ) ;
	// A splitMode of 0 always uses the 1–3 diagonal and a splitMode of 1 always uses the 0–2
	// diagonal. A splitMode of 2 decides per cell from DiagonalSelector.khz applied to
	// segment+step.
	if ( ( splitMode == 0 ) || ( ( splitMode == 2 ) && ( DiagonalSelector.khz ( ( segment + step )))) )
      	  {
	    /* Split the cell along the diagonal from corner 1 to corner 3 */
	    baseRow = 0 ;
	  (((triangles)))[((baseRow))][((column))] = ((V)((System.Convert.ChangeType((((indices[0]))), typeof(V)))));
	  (((triangles)))[((baseRow + 1))][((column))] = ((V)((System.Convert.ChangeType((((indices[1]))), typeof(V)))));
	  (((triangles)))[((baseRow + 2))][((column))] = ((V)((System.Convert.ChangeType((((indices[3]))), typeof(V)))));
	  (((triangles)))[((baseRow))][((column + 1))] = ((V)((System.Convert.ChangeType((((indices[1]))), typeof(V)))));
	  (((triangles)))[((baseRow + 1))][((column + 1))] = ((V)((System.Convert.ChangeType((((indices[2]))), typeof(V)))));
	  (((triangles)))[((baseRow + 2))][((column + 1))] = ((V)((System.Convert.ChangeType((((indices[3]))), typeof(V)))));

	  }
	else
	  {
	    /* Split the cell along the diagonal from corner 0 to corner 2 */
	    baseRow = 0 ;
	  (((triangles)))[((baseRow))][((column))] = ((V)((System.Convert.ChangeType((((indices[0]))), typeof(V)))));
	  (((triangles)))[((baseRow + 1))][((column))] = ((V)((System.Convert.ChangeType((((indices[1]))), typeof(V)))));
	  (((triangles)))[((baseRow + 2))][((column))] = ((V)((System.Convert.ChangeType((((indices[2]))), typeof(V)))));
	  (((triangles)))[((baseRow))][((column + 1))] = ((V)((System.Convert.ChangeType((((indices[0]))), typeof(V)))));
	  (((triangles)))[((baseRow + 1))][((column + 1))] = ((V)((System.Convert.ChangeType((((indices[2]))), typeof(V)))));
	  (((triangles)))[((baseRow + 2))][((column + 1))] = ((V)((System.Convert.ChangeType((((indices[3]))), typeof(V)))));

	  }
	// Each cell uses two consecutive columns.
	column += 2 ;
      }
}
  return 0 ;
}
 }
