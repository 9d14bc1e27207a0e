/*
 * Converts the parameters of one double folded spring shape into solid data and back again.
 * GetOuterStrokeTable turns the parameter lengths and widths into a 19-stroke, axis-aligned
 * outline. CreateSolidData passes that outline and the thickness to the inherited
 * AnalyzeStrokeData, then sets density and Young's modulus on the first block.
 * GetComponentParameter works the other way. It reads the inherited _strokeTable and
 * _boundingBoxes, averages stroke lengths and vertex X positions by edge class, and solves those
 * averages back into parameter values. ConvertibleNumberOfSslBlocks declares single-block solids
 * only.
 */
using System;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;

using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp {
	///
	///	<summary>
	///	<c>DoubleFoldedSpring1</c> を <c>Ecp</c> および <c>Ssl</c> 形式のデータに変換する方法を提供します。
	///	</summary>
	///
	public sealed class EcpDoubleFoldedSpring1DataConverter : EcpDoubleFoldedSpringDataConverter {
		///
		///	<summary> 既定の値によって、<c>EcpDoubleFoldedSpring1DataConverter</c> クラスの新しいインスタンスを初期化します。 </summary>
		///
		public EcpDoubleFoldedSpring1DataConverter() : base( EcpComponentType.DoubleFoldedSpring1 ) {
		}

		///
		///	<summary>
		///	<c>DoubleFoldedSpring1</c> の幾何形状を求めるためにトレースする外周線の配置テーブルを取得します。
		///	</summary>
		///
		///	<param name="parameter">	外側の配置テーブルを求めるために使用する構成部品パラメータ	</param>
		///	<returns> パラメータに対応する外周線の配置テーブル				</returns>
		///
		///	<remarks>
		///	パラメータに<c>DoubleFoldedSpring1</c> ではない種類のパラメータを渡すと、
		///	<c>null</c> を返却します。
		///	</remarks>
		///
		internal override StrokeDataCollection GetOuterStrokeTable( EcpComponentParameter parameter ) {
			// Any other parameter type yields null, so callers must check the result;
			// CreateSolidData calls this only after making the same type check itself.
			EcpDoubleFoldedSpring1Parameter param	=	parameter as EcpDoubleFoldedSpring1Parameter;
			if( param == null )
				return null;

			// Each StrokeData holds an index, a direction and a length, and the indexes run from 0
			// to 18 in the order the outline is walked.
			StrokeDataCollection	list	=	new StrokeDataCollection();
			// Outline of the spring traced as 19 axis-aligned strokes, counterclockwise from the
			// origin. The X strokes cancel (len1 - len3 + Fifth - Fifth + len3 - len1 + First -
			// len3 + len3 - First = 0).
			double		len1	=	param.FirstLength + param.SecondWidth;
			// len2 adds one FirstWidth on each side of SecondLength: SecondLength 10 and
			// FirstWidth 2 give 14, and GetComponentParameter undoes this with length1 - 2 *
			// width1.
			double		len2	=	param.SecondLength + 2 * param.FirstWidth;
			// For example, ThirdLength 8 and SecondWidth 3 give 11, the length of each of the four
			// len3 strokes.
			double		len3	=	param.ThirdLength + param.SecondWidth;
			// Upward: 2*len2 + 2*Forth + FirstWidth. Downward: FirstWidth + 2*Second + len4, which
			// is 2*Second + 2*Forth + 4*FirstWidth. The walk so ends one FirstWidth above the
			// origin, and AnalyzeStrokeData closes it with that last side, as in the other outlines.
			double		len4	=	2 * param.ForthLength  +  3 * param.FirstWidth;

			list.AddRange(
				new StrokeData[ ]{
					new StrokeData ( 0, DirectionFlag.PlusX,	len1 ),
					new StrokeData ( 1, DirectionFlag.PlusY,	len2 ),
					new StrokeData ( 2, DirectionFlag.MinusX,	len3 ),
					new StrokeData ( 3, DirectionFlag.PlusY,	param.ForthLength ),
					new StrokeData ( 4, DirectionFlag.PlusX,	param.FifthLength ),
					new StrokeData ( 5, DirectionFlag.PlusY,	param.FirstWidth ),
					new StrokeData ( 6, DirectionFlag.MinusX,	param.FifthLength ),
					new StrokeData ( 7, DirectionFlag.PlusY,	param.ForthLength ),
					new StrokeData ( 8, DirectionFlag.PlusX,	len3 ),
					new StrokeData ( 9, DirectionFlag.PlusY,	len2 ),
					new StrokeData ( 10, DirectionFlag.MinusX,	len1 ),
					new StrokeData ( 11, DirectionFlag.MinusY,	param.FirstWidth ),
					new StrokeData ( 12, DirectionFlag.PlusX,	param.FirstLength ),
					new StrokeData ( 13, DirectionFlag.MinusY,	param.SecondLength ),
					new StrokeData ( 14, DirectionFlag.MinusX,	len3 ),
					new StrokeData ( 15, DirectionFlag.MinusY,	len4 ),
					new StrokeData ( 16, DirectionFlag.PlusX,	len3 ),
					new StrokeData ( 17, DirectionFlag.MinusY,	param.SecondLength ),
					new StrokeData ( 18, DirectionFlag.MinusX,	param.FirstLength )
				}
			);

			return list;
		}

		///
		///	<summary> 指定した構成部品パラメータに基づき、<c>SslSolidData</c> を生成して返却します。 </summary>
		///
		///	<param name="parameter"> <c>SslSolidData</c> オブジェクトを生成するパラメータ </param>
		///
		///	<returns>
		///	生成された <c>SslSolidData</c> オブジェクトへのクリッピングされた参照。
		///	必要な <c>EcpComponentParameter</c> のメンバーに異常がある場合は、<c>null</c> を返却します。
		///	</returns>
		///
		internal override SslSolidData CreateSolidData( EcpComponentParameter parameter ) {
			// Null parameters and parameters with an empty bounding box are rejected before the
			// type check, so a correctly typed parameter with an empty box still returns null.
			if( parameter == null )
				return null;

			foreach( BoundingBox3d bbox in parameter.BoundingBoxes ) {
				if ( bbox.IsEmpty ) {
					return null;
				}
			}

			EcpDoubleFoldedSpring1Parameter param	=	parameter as EcpDoubleFoldedSpring1Parameter;
			if( param == null )
				return null;

			double						thickness	=	param.Thickness;
			// The outline cannot be null here, because param has already passed the same type
			// check that GetOuterStrokeTable makes.
			StrokeDataCollection	strokeList	=	GetOuterStrokeTable( parameter );
			// Both the vector (0, 0, thickness) and the thickness argument come from
			// param.Thickness; a null result from AnalyzeStrokeData is passed through unchanged.
			SslSolidData				solidData	=	
				AnalyzeStrokeData( strokeList, new Vector3d( 0, 0, thickness ), thickness );
			if( solidData != null ) {
				// Only Blocks[0] receives the material values, which matches the single block
				// declared by ConvertibleNumberOfSslBlocks.
				solidData.Blocks[ 0 ].Density				=	param.Density;
				solidData.Blocks[ 0 ].YoungsModulus			=	param.YoungsModulus;
			}
			return solidData;
		}

		///
		///	<summary> 立体形状での外周線の配置テーブルから構成部品パラメータを取得し返却します。 </summary>
		///
		///	<param name="solidData">
		///	<c>EcpComponentParameter</c> オブジェクトを生成するための立体形状データ。
		///	</param>
		///
		///	<returns>
		///	生成された <c>EcpComponentParameter</c> オブジェクトへのクリッピングされた参照。
		///	</returns>
		///
		protected override EcpComponentParameter GetComponentParameter( SslSolidData solidData ) {
			// _strokeTable is inherited state; without it there are no strokes to measure, so null
			// is returned.
			if( _strokeTable == null )
				return null;

			double						width1			=	0;
			double						width2			=	0;
			double						width3			=	0;
			double						length2			=	0;
			double						length3			=	0;
			double						length1			=	0;
			double						length4			=	0;
			double						length5			=	0;
			int							lenCount1		=	0;
			int							lenCount2		=	0;
			int							lenCount3		=	0;
			int							lenCount4		=	0;
			int							width1Count		=	0;
			int							width2Count		=	0;
			int							width3Count		=	0;
			Vector3dCollection	vertices		=	solidData.Vertices;
			int							numTableComponent	=	_strokeTable.Length;
			DFStrokeTableRow			data;
			// Each row's OuterEdgeCode decides which running sum its stroke length or vertex X
			// feeds; Unknown and unlisted codes add nothing.
			for( int tableIndex = 0; tableIndex < numTableComponent; tableIndex++ ) {
				data	=	_strokeTable[ tableIndex ];
				switch( data.OuterEdgeCode ) {
				case OuterEdgeCodeType.Unknown:
					break;
				case OuterEdgeCodeType.MostLeftOuter:
				case OuterEdgeCodeType.MostRightOuter:
					width1					=	width1 + data.Length;
					width1Count++;
					break;
				case OuterEdgeCodeType.MostTopOuter:
				case OuterEdgeCodeType.MostBottomOuter:
					length4					=	length4 + data.Length;
					lenCount4++;
					break;
				case OuterEdgeCodeType.RightOuterNeighbor: {
					DFStrokeTableRow	data2;
					// The row before index 0 is taken to be the last row, so the table is walked
					// as a closed loop.
					if( tableIndex != 0 )
						data2	=	_strokeTable[ tableIndex - 1 ];
					else
						data2	=	_strokeTable[ numTableComponent - 1 ];

					width3					=	width3 + data.Length;
					width3Count++;

					// The smaller X of this row's vertex and the previous row's vertex is added,
					// whichever of the two comes first along the walk.
					if( vertices[ data.IndexOfVertex ].X > vertices[ data2.IndexOfVertex ].X)
						length2				=	length2 + vertices[ data2.IndexOfVertex ].X;
					else 
						length2				=	length2 + vertices[ data.IndexOfVertex ].X;

					lenCount3++;
					break;
									   }
				case OuterEdgeCodeType.TopOuterNeighbor:
				case OuterEdgeCodeType.BottomOuterNeighbor:
					length1					=	length1 + data.Length;
					lenCount1++;
					// length3 sums the vertex X of every top or bottom neighbour row, and
					// lenCount2 later averages it.
					length3					=	length3 + vertices[ data.IndexOfVertex ].X;
					lenCount2++;
					break;
				case OuterEdgeCodeType.LeftOuterNeighbor:
					width2					=	width2 + data.Length;
					width2Count++;
					break;
				default:
					break;
				}
			}

			// Each sum becomes an average over its rows; if a class has no rows, double division
			// by an int zero gives NaN or infinity rather than an exception.
			width2					=	width2 / width2Count;
			width3					=	width3 / width3Count;
			width1					=	width1 / width1Count;

			length1					=	length1 / lenCount1;
			length4					=	length4 / lenCount4;
			length3					=	length3 / lenCount2;
			length2					=	length2 / lenCount3;

			// If the top and bottom outer strokes measure len1 as built in GetOuterStrokeTable,
			// for example 20 + 3 = 23, then subtracting FirstLength (width2 = 20) gives
			// SecondWidth 3.
			length5					=	length4 - width2;
			double					secondLength	=	length1 - 2 * width1;
			// This mirrors len3 = ThirdLength + SecondWidth: SecondWidth is removed from the X gap
			// between the averaged neighbour vertices and the right-neighbour edges.
			double					thirdLength		=	length3 - length2 - length5;

			BoundingBox3d				bbox			=	_boundingBoxes[ 0 ];
			// The outline's total height is 2 * len2 + 2 * ForthLength + FirstWidth, so with
			// height 40, len2 14 and FirstWidth 2, ForthLength = (40 - 28 - 2) / 2 = 5.
			double					forthLength		=	( bbox.Height - 2 * length1 - width1 ) / 2;
			EcpComponentParameter	parameter	=	null;
			// An ArgumentOutOfRangeException raised while building or filling the parameter makes
			// the whole result null, so no partly filled parameter is returned.
			try {
				EcpDoubleFoldedSpring1Parameter param	=	new EcpDoubleFoldedSpring1Parameter();
				param.BoundingBoxes.Add( _boundingBoxes[ 0 ] );
				// The averages map across names (width2 to FirstLength, width3 to FifthLength,
				// length5 to SecondWidth), so this mapping must change together with the averaging
				// above.
				param.FirstLength					=	width2;
				param.SecondLength					=	secondLength;
				param.ThirdLength					=	thirdLength;
				param.ForthLength					=	forthLength;
				param.FifthLength					=	width3;
				param.FirstWidth					=	width1;
				param.SecondWidth					=	length5;
				// Thickness is taken from the depth of the first bounding box, not from the
				// solid's vertices.
				param.Thickness						=	_boundingBoxes[ 0 ].Depth;

				SslBlockData	blockData			=	solidData.Blocks[ 0 ];
				// A zero density or modulus in the block leaves the new parameter's own value in
				// place.
				if( blockData.Density != 0 )
					param.Density					=	blockData.Density;
				if( blockData.YoungsModulus != 0 )
					param.YoungsModulus				=	blockData.YoungsModulus;

				parameter							=	param;
			}
			catch( System.ArgumentOutOfRangeException ) {
				parameter							=	null;
			}

			return parameter;
		}

		///
		///	<summary>	コンバータが扱えるブロック数の配列を取得します。	</summary>
		///
		///	<value> コンバータに登録されているブロック数の配列。	</value>
		///
		public override int[ ] ConvertibleNumberOfSslBlocks {
			// Each call returns a new array, so changing the returned array does not affect later
			// calls; the only count listed is one block.
			get { return new int[] { 1 }; }
		}
	}
}
