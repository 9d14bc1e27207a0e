/*
 * Analyses a single-block solid as a double-folded spring. GetTopFaceIndex finds the face lying
 * flat at the bounding box's front Z. CreateDfStrokeTable walks that face's first loop from its
 * left-lower corner and records each edge's axis, length and where it touches the bounding box.
 * AnalyzeSslSolidData runs both steps and can dump the table. The resulting _strokeTable is shared
 * state that derived converters read and may recode when extracting parameters.
 */
using System; using System.Collections; using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;
namespace Obmenix.Mems.Libraries.Data.Ecp { internal struct
 EcpOffsetTableData { public string ComponentName; public int
 AlignmentNumber ; public Vector3d EdgeStartLocation; public Vector3d
 EdgeEndLocation ; public EcpOffsetTableData( string componentName , int
 alignmentNumber, Vector3d edgeStartLocation , Vector3d
 edgeEndLocation ) { ComponentName = componentName; AlignmentNumber =
 alignmentNumber ; EdgeStartLocation = edgeStartLocation ;
 // Pairs this component's edge with another's along one direction; overlap count and index both
 // start at 1 and the offset at zero, and only those three can change after construction.
 EdgeEndLocation = edgeEndLocation; } }internal sealed class
 EcpOffsetTableRow { private EcpOffsetTableData _selfData ; private
 EcpOffsetTableData _otherData ; private int _overlappedCount;
 private int _overlappedIndex ; private DirectionFlag _directionFlag ;
 private Vector3d _offset;
 public EcpOffsetTableRow( EcpOffsetTableData self , EcpOffsetTableData
 other, DirectionFlag dirFlag ) { _selfData = self; _otherData = other
 ; _directionFlag = dirFlag; _overlappedCount= 1; _overlappedIndex= 1;
 _offset = Vector3d.Zero;}
 public DirectionFlag EdgeDirection { get { return _directionFlag ; }}
 public string OtherComponentName { get { return _otherData.ComponentName
 ; }}public int OtherAlignmentNumber { get { return
 _otherData.AlignmentNumber ; }}public Vector3d OtherEdgeStartLocation
 { get { return _otherData.EdgeStartLocation; }}public Vector3d
 OtherEdgeEndLocation { get { return _otherData.EdgeEndLocation; }}
 public Vector3d Offset { get { return _offset; } set { _offset =
 value; }} public int OverlappedCount{ get { return _overlappedCount;
 } set { _overlappedCount = value; }} public int
 OverlappedIndex{ get { return _overlappedIndex; } set { _overlappedIndex
 = value; }}public string SelfComponentName { get { return
 _selfData.ComponentName ; }} public int SelfAlignmentNumber{ get {
 return _selfData.AlignmentNumber ; }}public Vector3d SelfEdgeStartLocation
 {get { return _selfData.EdgeStartLocation; }}public Vector3d
 SelfEdgeEndLocation{get { return _selfData.EdgeEndLocation; }}}
 /// <summary>
 /// Edge codes are signed: negative for bottom and left, positive for top and right. The Outer
 /// codes mark strokes lying along a bounding-box side, and the Neighbor codes mark strokes with at
 /// least one end on a side perpendicular to them.
 /// </summary>
 public abstract class EcpDoubleFoldedSpringDataConverter:
 EcpDataConverter{ internal
 DFStrokeTableRow[] _strokeTable; internal enum OuterEdgeCodeType :
 Int32{Unknown = 0,MostBottomOuter = -1,MostLeftOuter = -2, MostRightOuter
 = 2,MostTopOuter = 1, BottomOuterNeighbor = -10,TopOuterNeighbor =
 10 , LeftOuterNeighbor = -20,RightOuterNeighbor = 20}internal struct
 DFStrokeTableRow{ public StrokeData Stroke; public OuterEdgeCodeType OuterEdgeCode
 ; public int IndexOfVertex{ get { return Stroke.IndexOfVertex; }
 }public DirectionFlag DirFlag{get { return Stroke.Direction; }}public
 double Length{get { return Stroke.Length; }}public
 DFStrokeTableRow( int indexOfVertex, DirectionFlag direction, double length
 , OuterEdgeCodeType
 outerEdgeCode ){ Stroke = new StrokeData( indexOfVertex , direction,
 length ); OuterEdgeCode = outerEdgeCode; }} protected
 EcpDoubleFoldedSpringDataConverter( EcpComponentType type ) : base(type){}
 /// <summary>
 /// Needs exactly one top-face index and a non-empty first loop. The table gets a leading row for
 /// the start vertex with Unknown direction and zero length, then one row per edge, so n loop
 /// vertices give n+1 rows.
 /// </summary>
 private bool CreateDfStrokeTable( SslSolidData solidData , int[]
 topFaceIndices ){if( solidData == null ||
 topFaceIndices == null || topFaceIndices.Length != 1 )return false;
 SslFaceData topFaceData = solidData.Faces[topFaceIndices[0]] ;
 if(topFaceData.Loops.Count == 0|| topFaceData.Loops[0].VertexNumberSet.Count
 == 0 ) return false;
 NumberCollection vertexNumberSet =
 topFaceData.Loops[0].VertexNumberSet;int vertexNumber =
 vertexNumberSet.Count;Vector3dCollection vertices =
 solidData.Vertices;NumberCollection sortedIndices =
 SortIndices( vertexNumberSet, vertices, CornerAlignment.LeftLower
 );ArrayList tableRows = new ArrayList(vertexNumber + 2);int
 indexOfStartVertex = 0;int indexOfEndVertex = 0;Vector3d startPoint =
 Vector3d.Zero; Vector3d endPoint =
 Vector3d.Zero;double diffX = 0;double diffY = 0;double length = 0;
 DirectionFlag dirFlag = DirectionFlag.Unknown; OuterEdgeCodeType
 outerEdgeCode =
 OuterEdgeCodeType.Unknown;BoundingBox3d blockBoundingBox =
 _boundingBoxes[0] ; tableRows.Add( new
 DFStrokeTableRow(sortedIndices[0], DirectionFlag.Unknown, 0,OuterEdgeCodeType.Unknown));
 // Tests run in order: both ends on the parallel side give the Outer code; otherwise an end on a
 // perpendicular side gives the Neighbor code, left before right and top before bottom; an edge
 // meeting none stays Unknown.
 for( int i = 1; i <= vertexNumber; ++i ){outerEdgeCode
 = OuterEdgeCodeType.Unknown; indexOfStartVertex = sortedIndices[i-1];
 // At i == vertexNumber the end wraps to sortedIndices[0], so the last edge closes the loop.
 indexOfEndVertex = ( i < vertexNumber ) ? sortedIndices[i] :
 sortedIndices[0]; startPoint = vertices[indexOfStartVertex];
 // The larger axis difference decides direction and length, with ties counting as X: an edge from
 // (0,0) to (5,1) is ParallelX with length 5.
 endPoint = vertices[indexOfEndVertex]; diffX =
 Math.Abs(endPoint.X - startPoint.X); diffY = Math.Abs(endPoint.Y -
 startPoint.Y);if( diffX >= diffY ) { length = diffX; dirFlag
 = DirectionFlag.ParallelX;if(Math.Abs(startPoint.Y-blockBoundingBox.Bottom)
 <= DataStateManager.Tolerance &&Math.Abs(endPoint.Y
 -blockBoundingBox.Bottom) <= DataStateManager.Tolerance){ outerEdgeCode
 = OuterEdgeCodeType.MostBottomOuter ;}else
 if(Math.Abs(startPoint.Y-blockBoundingBox.Top) <=
 DataStateManager.Tolerance &&Math.Abs(endPoint.Y
 -blockBoundingBox.Top) <= DataStateManager.Tolerance){outerEdgeCode = OuterEdgeCodeType.MostTopOuter;
 }else
 if(Math.Abs(startPoint.X-blockBoundingBox.Left) <=
 DataStateManager.Tolerance ||Math.Abs(endPoint.X
 -blockBoundingBox.Left) <= DataStateManager.Tolerance ){ outerEdgeCode
 = OuterEdgeCodeType.LeftOuterNeighbor ;}else
 if(Math.Abs(startPoint.X-blockBoundingBox.Right) <=
 DataStateManager.Tolerance ||Math.Abs(endPoint.X
 -blockBoundingBox.Right) <= DataStateManager.Tolerance){ outerEdgeCode
 = OuterEdgeCodeType.RightOuterNeighbor ;}
 }else if( diffX < diffY ) { length = diffY; dirFlag = DirectionFlag.ParallelY;
 if(Math.Abs(startPoint.X-blockBoundingBox.Left) <=DataStateManager.Tolerance
&&Math.Abs(endPoint.X-blockBoundingBox.Left) <=DataStateManager.Tolerance){
outerEdgeCode = OuterEdgeCodeType.MostLeftOuter ;} else
 if(Math.Abs( startPoint.X-blockBoundingBox.Right) <=
 DataStateManager.Tolerance &&Math.Abs(endPoint.X
 -blockBoundingBox.Right) <= DataStateManager.Tolerance){outerEdgeCode = OuterEdgeCodeType.MostRightOuter;
 }else
 if(Math.Abs(startPoint.Y-blockBoundingBox.Top) <=DataStateManager.Tolerance
 ||Math.Abs(endPoint.Y-blockBoundingBox.Top) <=DataStateManager.Tolerance ){
outerEdgeCode = OuterEdgeCodeType.TopOuterNeighbor ;}else
 if(Math.Abs( startPoint.Y-blockBoundingBox.Bottom) <=DataStateManager.Tolerance
|| Math.Abs(endPoint.Y-blockBoundingBox.Bottom) <=DataStateManager.Tolerance){
outerEdgeCode = OuterEdgeCodeType.BottomOuterNeighbor ;} }tableRows.Add(
 new DFStrokeTableRow(indexOfEndVertex, dirFlag, length, outerEdgeCode) );}
 // Rows go into a new typed array, replacing any earlier table.
 _strokeTable = new DFStrokeTableRow[tableRows.Count];
 tableRows.CopyTo(_strokeTable);return true;}protected override bool
 AnalyzeSslSolidData( SslSolidData solidData ){if( solidData == null
 || solidData.NumberOfBlocks != 1 )return false;int[] topFaceIndex =
 GetTopFaceIndex( solidData ); if( topFaceIndex == null )return
 false;if( !CreateDfStrokeTable( solidData, topFaceIndex ) )return false;
// The dump runs only when a debugging helper is attached and the table exists. It prints the face
// and vertex numbers 1-based, directions as unsigned values and edge codes as integers.
if( _debuggingSupporter != null ){ _debuggingSupporter.DumpString("##### 立体形状の解析結果 #####\n");
string s = "立体形状の最上面番号 : \n"+"\t" + (topFaceIndex[0]+1).ToString( "d5");
_debuggingSupporter.DumpString(s);int nvertex = 0; int index = 0;
Vector3dCollection vertices = solidData.Vertices;
_debuggingSupporter.DumpString("平面テーブル :");
_debuggingSupporter.DumpString( "\t" + DebuggingSupporter.SecondParagraphString );
_debuggingSupporter.DumpString("\t頂点番号\t方向フラグ\t線分長\t歯コード");
_debuggingSupporter.DumpString( "\t" + DebuggingSupporter.SecondParagraphString );
nvertex = _strokeTable.Length;for( int i = 0; i < nvertex; ++i ){ index
 = _strokeTable[i].IndexOfVertex; _debuggingSupporter.DumpString(
"\tV[" + (index+1).ToString() + "] = \t"+vertices[index]+ "\t"
 +((uint)_strokeTable[i].DirFlag)+ "\t" + _strokeTable[i].Length.ToString("e")+"\t"
 + (int)_strokeTable[i].OuterEdgeCode); }_debuggingSupporter.DumpString("");
} return true; }protected override int[] GetTopFaceIndex(
 SslSolidData solidData ){if( solidData == null ||
 solidData.NumberOfBlocks != 1 )return null;bool hasNonFlatVertex =
 false;SslFaceData faceData = null;SslLoopDataCollection loops = null;
 NumberCollection faceNumbers = null;NumberCollection vertexNumbers = null;
// The top plane is taken as the bounding box's Front, compared against each vertex's Z.
SslBlockData blockData = solidData.Blocks[0];double upperPlaneCode =
 _boundingBoxes[0].Front;Vector3dCollection vertices =
 solidData.Vertices; Vector3d vertex = Vector3d.Zero; int[] topFaceIndices = new
 int[]{-1};faceNumbers = blockData.FaceNumber;foreach(
 int index in faceNumbers ){ faceData = solidData.Faces[index-1];
 // Faces without loops are skipped.
 loops = faceData.Loops;if(loops.Count > 0) { hasNonFlatVertex = false;
 vertexNumbers = loops[0].VertexNumberSet;foreach( int vertexIndex
 in vertexNumbers ){ vertex = vertices[vertexIndex-1]; if(
Math.Abs(vertex.Z -upperPlaneCode) > DataStateManager.Tolerance) { hasNonFlatVertex
= true; break; } }if( !hasNonFlatVertex ){ topFaceIndices[0] = index-1;
// Null when no face lies wholly on the plane.
break; } } }if( topFaceIndices[0] == -1 )return null;return topFaceIndices;
}}}
