/*
 * Derives the double-folded-spring-2 parameters from the stroke table and bounding box that an
 * earlier analysis left on the converter, and returns null when the table is absent or its edge
 * codes don't fit the shape. A first pass counts right-edge strokes. If only one is found, it
 * promotes a top-neighbour stroke so that two exist. A second pass picks tab, width and length
 * values by edge code, and the results fill a new parameter object.
 */
using System; using System.Collections; using Obmenix.Mems.Libraries.Geometry.Geometry3D;
 using Obmenix.Mems.Libraries.Data.Ssl;using
 Obmenix.Mems.Libraries.Geometry;namespace Obmenix.Mems.Libraries.Data.Ecp {
 public sealed partial class EcpDoubleFoldedSpring2DataConverter :
 EcpDoubleFoldedSpringDataConverter { protected override
 EcpComponentParameter GetComponentParameter( SslSolidData solidData )
 {if(_strokeTable == null) return null;BoundingBox3d
 boundingBox = _boundingBoxes[0]; double
 firstLength = boundingBox.Width; double secondLength=0; double
 firstWidth = 0; double upperTabLength = 0; double lowerTabLength = 0;
 // Exactly two MostRightOuter rows are expected; with one, the top-neighbour stroke whose vertex
 // has the largest X is recoded, and with none or three or more the method gives up.
 int vertexNumber = _strokeTable.Length; int countMostRightOuter = 0;
 DFStrokeTableRow tableRow; for( int i = 0; i < vertexNumber; ++i ) {
 tableRow = _strokeTable[i]; if( tableRow.OuterEdgeCode ==
 OuterEdgeCodeType.MostRightOuter )
 countMostRightOuter++;}Vector3dCollection vertices =
 solidData.Vertices; if( countMostRightOuter != 2 ) { if(
 countMostRightOuter == 1 ) { double maxLength = double.MinValue; int
 indexOfMostRight = -1; for( int i = 0; i < vertexNumber; ++i ) {
 tableRow = _strokeTable[i]; if(tableRow.OuterEdgeCode ==
 OuterEdgeCodeType.TopOuterNeighbor&&maxLength <
 vertices[tableRow.Stroke.IndexOfVertex].X) { maxLength =
 vertices[tableRow.Stroke.IndexOfVertex].X ; indexOfMostRight = i; }}
 if( indexOfMostRight == -1 ) return null; tableRow =
 _strokeTable[indexOfMostRight];
 // DFStrokeTableRow is a struct, so the changed copy must be written back into _strokeTable, or
 // the new code would not be seen in the second pass; the row before it is recoded the same way
 // only if it is still Unknown.
 tableRow.OuterEdgeCode=OuterEdgeCodeType.MostRightOuter;
 _strokeTable[indexOfMostRight] =
 tableRow;firstLength=vertices[tableRow.IndexOfVertex].X -
 _boundingBoxes[0].X;if( indexOfMostRight > 0 ) { tableRow =
 _strokeTable[indexOfMostRight-1];if(tableRow.OuterEdgeCode ==
 OuterEdgeCodeType.Unknown) {tableRow.OuterEdgeCode =
 OuterEdgeCodeType.RightOuterNeighbor;_strokeTable[indexOfMostRight - 1]
 = tableRow; }} }else{return null;}} double minLengthXOfBottom = double.MaxValue;
 double maxLengthXOfTop = double.MinValue; double maxLengthXOfBottom
 = double.MinValue; double minLengthXOfTop = double.MaxValue; double
 maxLength1 =0; double maxLength2 = 0; int numOfMostRight = 0;
 double lengthOfVertex = 0;
 // For each edge code the row whose vertex lies farthest right wins, the farthest left for
 // MostLeftOuter, while RightOuterNeighbor keeps its longest stroke.
 for( int i = 0; i < vertexNumber; ++i ) { tableRow = _strokeTable[i];
 OuterEdgeCodeType edgeCode = tableRow.OuterEdgeCode; switch( edgeCode
 ) {case OuterEdgeCodeType.MostLeftOuter: if( minLengthXOfBottom >
 vertices[tableRow.IndexOfVertex].X ) { minLengthXOfBottom =
 vertices[tableRow.IndexOfVertex].X; secondLength = tableRow.Length ;}
 // The first MostRightOuter row sets the reference Y. A later row with higher Y becomes
 // maxLength1; otherwise the earlier length shifts to maxLength1. Either way, maxLength1 ends as
 // the upper stroke and maxLength2 as the lower.
 break; case OuterEdgeCodeType.MostRightOuter: if( numOfMostRight == 0 ) {
 minLengthXOfTop = vertices[tableRow.IndexOfVertex].Y; maxLength2 =
 tableRow.Length; }else if( minLengthXOfTop < vertices[tableRow.IndexOfVertex].Y ) {
 maxLength1 = tableRow.Length;}else{maxLength1 = maxLength2;
 maxLength2=tableRow.Length ;} numOfMostRight++; break; case
 OuterEdgeCodeType.RightOuterNeighbor: if( lengthOfVertex <
 tableRow.Length ) { lengthOfVertex = tableRow.Length ;} break; case
 OuterEdgeCodeType.TopOuterNeighbor: if( maxLengthXOfTop <
 vertices[tableRow.IndexOfVertex].X ) { maxLengthXOfTop =
 vertices[tableRow.IndexOfVertex].X; upperTabLength = tableRow.Length ;}
 break; case OuterEdgeCodeType.BottomOuterNeighbor: if(
 maxLengthXOfBottom<vertices[tableRow.IndexOfVertex].X ) {
 maxLengthXOfBottom =vertices[tableRow.IndexOfVertex].X ; lowerTabLength =
 tableRow.Length ;} break; default: break; } }
 EcpDoubleFoldedSpring2Parameter localParameter = new EcpDoubleFoldedSpring2Parameter();
 // An ArgumentOutOfRangeException raised while filling the parameter yields null instead of
 // propagating.
 try{ localParameter.BoundingBoxes.Add(_boundingBoxes[0]);
 // FirstWidth averages the two right strokes less their tabs: maxLength1 30, upperTab 10,
 // maxLength2 28, lowerTab 8 give 0.5*(20+20) = 20.
 localParameter.FirstLength = firstLength;localParameter.FirstWidth =
0.5*(maxLength1-upperTabLength+(maxLength2-lowerTabLength));
 localParameter.LowerTabLength = lowerTabLength;localParameter.SecondLength
 = secondLength; localParameter.SecondWidth = boundingBox.Width -
 lengthOfVertex; localParameter.Thickness = _boundingBoxes[0].Depth;
 localParameter.ThirdLength = boundingBox.Width;
 localParameter.UpperTabLength =
 upperTabLength; SslBlockData blockData=solidData.Blocks[0] ;
 // Material values are copied only when nonzero, so a zero block value leaves the parameter's own
 // value in place.
 if(blockData.Density != 0)localParameter.Density=blockData.Density;
 if(blockData.YoungsModulus != 0)localParameter.YoungsModulus=blockData.YoungsModulus;
 }catch( ArgumentOutOfRangeException ) { return null; } return
 localParameter; }}}
