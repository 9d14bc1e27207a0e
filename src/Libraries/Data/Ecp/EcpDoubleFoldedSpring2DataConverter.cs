/*
 * Turns double-folded-spring-2 parameters into solid data. GetOuterStrokeTable lays out the top
 * outline as eleven axis-aligned strokes built from the lengths, widths and tabs. CreateSolidData
 * hands that table to AnalyzeStrokeData at a fixed start point, then copies density and Young's
 * modulus onto the first block.
 */
using System; using System.Collections; using Obmenix.Mems.Libraries.Geometry.Geometry3D;
 using Obmenix.Mems.Libraries.Data.Ssl;using
 Obmenix.Mems.Libraries.Geometry;namespace Obmenix.Mems.Libraries.Data.Ecp {
 public sealed partial class EcpDoubleFoldedSpring2DataConverter :
 EcpDoubleFoldedSpringDataConverter {
 public EcpDoubleFoldedSpring2DataConverter() : base( EcpComponentType.DoubleFoldedSpring2 ) { }
 internal override StrokeDataCollection GetOuterStrokeTable
 (EcpComponentParameter parameter) {EcpDoubleFoldedSpring2Parameter localParameter = parameter as EcpDoubleFoldedSpring2Parameter ;
 // Example: ThirdLength 100, FirstLength 60 and SecondWidth 20 give secondUpperRight 80 and
 // firstUpperRight 40; the X moves cancel, so stroke 10 ends at the starting X, SecondLength above
 // the start.
 if( localParameter == null ) return null;StrokeDataCollection strokeTable = new
 StrokeDataCollection();double secondUpperRight =
 localParameter.ThirdLength - localParameter.SecondWidth;double
 firstUpperRight = localParameter.FirstLength -
 localParameter.SecondWidth; strokeTable.AddRange( new StrokeData[]{ new
 StrokeData( 0, DirectionFlag.PlusX, secondUpperRight),new StrokeData( 1,
 DirectionFlag.MinusY, localParameter.LowerTabLength),new StrokeData( 2,
 DirectionFlag.PlusX, localParameter.SecondWidth),new StrokeData( 3,
 DirectionFlag.PlusY, localParameter.LowerTabLength +
 localParameter.FirstWidth),new StrokeData( 4, DirectionFlag.MinusX,
 secondUpperRight ),new StrokeData( 5, DirectionFlag.PlusY,
 localParameter.SecondLength-2 * localParameter.FirstWidth),
 new StrokeData( 6, DirectionFlag.PlusX, firstUpperRight ),
 new StrokeData( 7, DirectionFlag.PlusY, localParameter.UpperTabLength +
 localParameter.FirstWidth ),new StrokeData( 8, DirectionFlag.MinusX,
 localParameter.SecondWidth),new StrokeData( 9, DirectionFlag.MinusY,
 localParameter.UpperTabLength ),new
 StrokeData( 10, DirectionFlag.MinusX, firstUpperRight ) });
 return strokeTable;}internal override SslSolidData CreateSolidData(
 EcpComponentParameter parameter) {if( parameter == null ) return null;
 // A single empty bounding box rejects the whole parameter.
 foreach( BoundingBox3d boundingBox in parameter.BoundingBoxes) { if(
 boundingBox.IsEmpty ) { return null; } }EcpDoubleFoldedSpring2Parameter
 localParameter = parameter as EcpDoubleFoldedSpring2Parameter ;if(
localParameter == null ) return null;double thickness=localParameter.Thickness;
StrokeDataCollection strokeTable = GetOuterStrokeTable( parameter);
// Starting at Y = LowerTabLength lets stroke 1, which runs down by LowerTabLength, reach Y = 0; Z
// starts at the thickness.
double lowerTabLength = localParameter.LowerTabLength;SslSolidData
 solidData = AnalyzeStrokeData( strokeTable, new
 Vector3d(0,lowerTabLength, thickness),thickness); if( solidData !=
 null ) { solidData.Blocks[0].Density = localParameter.Density;
 solidData.Blocks[0].YoungsModulus = localParameter.YoungsModulus; }
 return solidData; } }}
