/*
 * Converts an O-type spring between a one-block SSL solid and EcpOTypeSpringParameter values. The
 * shape is a rectangular body with a tab centred on its top and bottom edges and a rectangular
 * opening inside. For SSL input, the base ConvertFrom calls GetBoundingBoxes, which needs exactly
 * two boxes for the block. It then calls AnalyzeSslSolidData, which measures the top face and
 * stores the tab width and three vertical lengths in fields. Finally GetComponentParameter
 * combines those fields with widths taken from the boxes. CreateSolidData goes the other way: it
 * extrudes an outer and an inner stroke table and combines them with SslSolidData.IncludeSolid.
 */
using System;
using System.Diagnostics;

using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	///*************************************************************************************************
	/// <summary>
	///   ［Ｏ型ばね］変換過程を制御する
	/// </summary>
	///
	///
	/// <remarks>
	/// 《基本情報》
	/// ・ＥＣＰ部品のタイプ：ＯＴｙｐｅＳｐｒｉｎｇ
	/// ・ＳＳＬから生成可能な登録立体数群
	///		１
	///
	///
	/// 《備考》
	/// なし
	/// </remarks>
	///*************************************************************************************************
	public sealed class EcpOTypeSpringDataConverter : EcpDataConverter
	{

		//==============================================================================================
		// [インスタンス変数]
		//==============================================================================================
		private double		_tipWidth;
		/// <summary>
		/// These four fields are set only by a successful AnalyzeSslSolidData and read by
		/// GetComponentParameter and VerticalWidth, so those must run after it for the same solid.
		/// </summary>
		private double		_upperJointLength;
		private double		_length;
		private double		_lowerJointLength;

		//==============================================================================================
		// [コンストラクタ]
		//==============================================================================================
		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Constructor[@name="EcpOTypeSpringDataConverter"]/*'/>
		///*********************************************************************************************
		public EcpOTypeSpringDataConverter() : base(EcpComponentType.OTypeSpring)
		{
		}

		//==============================================================================================
		// [インスタンスメソッド]
		//==============================================================================================
		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="GetInnerStrokeTable"]/*'/>
		///*********************************************************************************************
		// 立体の解析に使用する立体を形成するようなストローク・テーブルを作成し，それを返します．
		internal override EcpDataConverter.StrokeDataCollection GetInnerStrokeTable(EcpComponentParameter parameter)
		{
			EcpOTypeSpringParameter	components	= parameter as EcpOTypeSpringParameter;
			if(components == null)
				return null;

			// The opening is the body shrunk by HorizontalWidth on each side and by VerticalWidth
			// at top and bottom: Width 10, HorizontalWidth 1, Length 5 and VerticalWidth 1 give an
			// 8 by 3 rectangle. Three strokes are enough because AnalyzeStrokeData closes the loop
			// back to the first vertex.
			double	w		= components.Width - (2 * components.HorizontalWidth);
			double	l		= components.Length - (2 * components.VerticalWidth);

			EcpDataConverter.StrokeDataCollection	strokeRows	= new EcpDataConverter.StrokeDataCollection();

			strokeRows.AddRange(new EcpDataConverter.StrokeData[]
			{
				new EcpDataConverter.StrokeData(0, DirectionFlag.PlusX,  w),
				new EcpDataConverter.StrokeData(1, DirectionFlag.PlusY,  l),
				new EcpDataConverter.StrokeData(2, DirectionFlag.MinusX, w)
			});

			return strokeRows;
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="GetOuterStrokeTable"]/*'/>
		///*********************************************************************************************
		// 立体の解析に使用する外形を形成するようなストローク・テーブルを作成し，それを返します．
		internal override EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
		{
			EcpOTypeSpringParameter	components	= parameter as EcpOTypeSpringParameter;
			if(components == null)
				return null;

			// hwidth is how far the body reaches beyond a tab on each side; with Width 10 and
			// TipWidth 2 it is 4.
			double	hwidth	= (components.Width - components.TipWidth) / 2;

			EcpDataConverter.StrokeDataCollection	strokeRows	= new EcpDataConverter.StrokeDataCollection();

			// The outline starts at the bottom tab's lower-left corner and runs +X along that tab,
			// up its right side, out to the right edge, up the body, back in, around the top tab,
			// down the left side and back in. The last stroke ends at the top of the bottom tab's
			// left side, and the edge down to the start is implied.
			strokeRows.AddRange(new EcpDataConverter.StrokeData[]
			{
				new EcpDataConverter.StrokeData(0,  DirectionFlag.PlusX,   components.TipWidth),
				new EcpDataConverter.StrokeData(1,  DirectionFlag.PlusY,   components.LowerJointLength),
				new EcpDataConverter.StrokeData(2,  DirectionFlag.PlusX,   hwidth),
				new EcpDataConverter.StrokeData(3,  DirectionFlag.PlusY,   components.Length),
				new EcpDataConverter.StrokeData(4,  DirectionFlag.MinusX,  hwidth),
				new EcpDataConverter.StrokeData(5,  DirectionFlag.PlusY,   components.UpperJointLength),
				new EcpDataConverter.StrokeData(6,  DirectionFlag.MinusX,  components.TipWidth),
				new EcpDataConverter.StrokeData(7,  DirectionFlag.MinusY,  components.UpperJointLength),
				new EcpDataConverter.StrokeData(8,  DirectionFlag.MinusX,  hwidth),
				new EcpDataConverter.StrokeData(9,  DirectionFlag.MinusY,  components.Length),
				new EcpDataConverter.StrokeData(10, DirectionFlag.PlusX,   hwidth)
			});

			return strokeRows;
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="AnalyzeSslSolidData"]/*'/>
		///*********************************************************************************************
		protected override bool AnalyzeSslSolidData(SslSolidData solidData)
		{
			//
			// 親クラスのメソッドを使用するチェック．
			//
			if(MatchNumberOfBlocks(solidData) == false)
				return false;

			// Only loop 0 of the face found here is measured below, as the outline.
			int[]	topFaceIndex	= GetTopFaceIndex(solidData);
			if(topFaceIndex == null)
				return false;

			if(_debuggingSupporter != null)
			{
				_debuggingSupporter.DumpString("##### 立体形状の解析結果 #####\n");
				string	res	= "立体形状の最上面番号 : \n";
				res			+= "\t" + (topFaceIndex[0] + 1).ToString("d5");
				_debuggingSupporter.DumpString(res);
			}

			SslFaceData		topFace		= solidData.Faces[topFaceIndex[0]];

			// The top face must consist of the outline plus exactly one opening, both non-empty.
			if(topFace.Loops.Count != 2
				|| topFace.Loops[0].VertexNumberSet.Count == 0
				|| topFace.Loops[1].VertexNumberSet.Count == 0)
			{
				return false;
			}

			double		d			= 0;
			Vector3d	v			= Vector3d.Zero;
			Vector3dCollection
						vertices	= solidData.Vertices;

			NumberCollection
						numbers		= topFace.Loops[0].VertexNumberSet;

			double		hMin		= double.MaxValue;
			double		hMax		= double.MinValue;
			double		hMinTop		= double.MaxValue;
			double		hMaxTop		= double.MinValue;
			double		lMin		= double.MaxValue;
			double		lMax		= double.MinValue;
			double		rMin		= double.MaxValue;
			double		rMax		= double.MinValue;

			// Each outline point goes into the first group it fits, checked in the order left,
			// right, bottom and top edge of box 0, so corners on the side edges never count toward
			// the tabs. Left and right points give the Y where the body's side edges start and
			// end; bottom and top points give each tab's X span.
			foreach(int number in numbers)
			{
				v	= vertices[number - 1];

				//
				// 左側に属する点を抽出．
				//
				d	= Math.Abs(v.X - _boundingBoxes[0].Left);
				if(d < DataStateManager.Tolerance)
				{
					// 左側下側に属する点を抽出．
					if(lMin > v.Y)
						lMin	= v.Y;

					// 左側上側に属する点を抽出．
					if(lMax < v.Y)
						lMax	= v.Y;

					continue;
				}

				//
				// 右側に属する点を抽出．
				//
				d	= Math.Abs(v.X - _boundingBoxes[0].Right);
				if(d < DataStateManager.Tolerance)
				{
					// 右側下側に属する点を抽出．
					if(rMin > v.Y)
						rMin	= v.Y;

					// 右側上側に属する点を抽出．
					if(rMax < v.Y)
						rMax	= v.Y;

					continue;
				}

				//
				// 下側に属する点を抽出．
				//
				d	= Math.Abs(v.Y - _boundingBoxes[0].Bottom);
				if(d < DataStateManager.Tolerance)
				{
					// 下側左側に属する点を抽出．
					if(hMin > v.X)
						hMin	= v.X;

					// 下側右側に属する点を抽出．
					if(hMax < v.X)
						hMax	= v.X;

					continue;
				}

				//
				// 上側に属する点を抽出．
				//
				d	= Math.Abs(v.Y - _boundingBoxes[0].Top);
				if(d < DataStateManager.Tolerance)
				{
					// 上側の左側を抽出．
					if(hMinTop > v.X)
						hMinTop		= v.X;

					// 上側の右側を抽出．
					if(hMaxTop < v.X)
						hMaxTop		= v.X;

					continue;
				}
			}

			// TipWidth is the mean of the bottom and top tab spans: spans of 2 and 2 give 2. A
			// missing tab leaves its minimum and maximum at their starting values, which makes the
			// span hugely negative, so the check below fails.
			double		mov	= 0;

			mov		 = hMax - hMin;
			mov		+= hMaxTop - hMinTop;
			mov		/= 2;

			if(mov < DataStateManager.Tolerance)
				return false;

			// vBottom and vTop average the left and right side-edge ends. Example: box 0 from Y 0
			// to 10 with side edges from 3 to 8 gives a lower joint of 3, a length of 5 and an
			// upper joint of 2.
			double		vBottom		= (lMin + rMin) / 2;
			double		vTop		= (lMax + rMax) / 2;

			double		tsMiddle	= _boundingBoxes[0].Top    - vTop;
			double		middleLoc	= vTop                     - vBottom;
			double		bmMiddle	= vBottom                  - _boundingBoxes[0].Bottom;

			// All three vertical parts must be longer than the tolerance, or the solid is not
			// taken as this shape.
			if(tsMiddle < DataStateManager.Tolerance || middleLoc < DataStateManager.Tolerance || bmMiddle < DataStateManager.Tolerance)
				return false;

			_tipWidth				= mov;
			_upperJointLength		= tsMiddle;
			_length					= middleLoc;
			_lowerJointLength		= bmMiddle;

			return true;
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="CreateSolidData"]/*'/>
		///*********************************************************************************************
		// 解析対象となるＳＳＬソリッド・データを作成し，それを返す．
		internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
		{
			if(parameter == null)
				return null;

			// Any empty box in the parameter stops creation.
			foreach(BoundingBox3d bbox in parameter.BoundingBoxes)
			{
				if(bbox.IsEmpty)
					return null;
			}

			EcpOTypeSpringParameter	components	= parameter as EcpOTypeSpringParameter;
			if(components == null)
				return null;

			EcpDataConverter.StrokeDataCollection strokeRows;

			// 厚み.
			double	thickness	= components.Thickness;

			// The outer start x of (Width - TipWidth) / 2 puts the bottom tab's left corner at the
			// start, which centres the tab; Width 10 and TipWidth 2 give 4. Both prisms start at Z
			// = thickness and are extruded by thickness, so they span Z 0 to thickness.
			strokeRows	= GetOuterStrokeTable(parameter);

			// オフセット.
			double	x		= (components.Width - components.TipWidth) * 0.5;
			// 開始位置.
			Vector3d	sl	= new Vector3d(x, 0, thickness);

			SslSolidData	retSslOSD	= AnalyzeStrokeData(strokeRows, sl, thickness);

			strokeRows	= GetInnerStrokeTable(parameter);

			// オフセット.
			x				= components.HorizontalWidth;
			// The opening starts above the bottom tab and the lower wall: LowerJointLength 3 and
			// VerticalWidth 1 give y = 4.
			double	y		= components.LowerJointLength + components.VerticalWidth;
			// 開始位置.
			sl				= new Vector3d(x, y, thickness);

			SslSolidData	retSslSSD	= AnalyzeStrokeData(strokeRows, sl, thickness);

			if(retSslOSD == null || retSslSSD == null)
				return null;

			SslSolidData	retSslCSSD	= SslSolidData.IncludeSolid(retSslOSD, retSslSSD);

			// パラメータから密度とヤング率をコピー.
			retSslCSSD.Blocks[0].Density		= components.Density;
			retSslCSSD.Blocks[0].YoungsModulus	= components.YoungsModulus;

			return retSslCSSD;
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="GetBoundingBoxes"]/*'/>
		///*********************************************************************************************
		protected override bool GetBoundingBoxes(SslSolidData solidData)
		{
			if(MatchNumberOfBlocks(solidData) == false)
				return false;

			// GetBlockBounds(0, true) must give exactly two boxes. Throughout this class, index 0
			// is used as the whole outline and index 1 as the opening.
			BoundingBox3dCollection	bboxTmp	= solidData.GetBlockBounds(0, true);

			if(bboxTmp.Count != 2)
				return false;

			_boundingBoxes.Add(bboxTmp[0]);
			_boundingBoxes.Add(bboxTmp[1]);

			return true;
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="GetComponentParameter"]/*'/>
		///*********************************************************************************************
		protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
		{
			EcpOTypeSpringParameter	parameter	= new EcpOTypeSpringParameter();

			try
			{
				// An ArgumentOutOfRangeException raised anywhere in this block makes the method
				// return null. Width and Thickness come from box 0's Width and Depth.
				parameter.BoundingBoxes.Add(_boundingBoxes[0]);
				parameter.BoundingBoxes.Add(_boundingBoxes[1]);
				parameter.TipWidth				= _tipWidth;
				parameter.HorizontalWidth		= HorizontalWidth;
				parameter.VerticalWidth			= VerticalWidth;
				parameter.Width					= _boundingBoxes[0].Width;
				parameter.UpperJointLength		= _upperJointLength;
				parameter.Length				= _length;
				parameter.LowerJointLength		= _lowerJointLength;
				parameter.Thickness				= _boundingBoxes[0].Depth;

				//立体のパラメータ(密度とヤング率をコピー).
				SslBlockData sslBlockData = solidData.Blocks[0];
				// Zero density or Young's modulus on the block counts as unset, and the parameter
				// keeps its own value.
				if( sslBlockData.Density != 0 )
				{
					parameter.Density = sslBlockData.Density;				
				}
				if(sslBlockData.YoungsModulus != 0 )
				{
					parameter.YoungsModulus = sslBlockData.YoungsModulus;
				}

			}
			catch(ArgumentOutOfRangeException)
			{
				return null;
			}

			return parameter;
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Method[@name="GetTopFaceIndex"]/*'/>
		///*********************************************************************************************
		// 立体形状を調べ，最上面のインデックスを返します．
		protected override int[] GetTopFaceIndex(SslSolidData solidData)
		{
			// Only single-block solids are searched. The block's faces are scanned in order, and
			// the first face with exactly two loops whose loop 0 points all lie within tolerance
			// of box 0's Front Z is returned as a one-element array holding its zero-based index;
			// null if none matches.
			if(solidData == null || solidData.NumberOfBlocks != 1)
				return null;

			bool			found		= false;
			SslFaceData			face		= null;
			SslLoopDataCollection		loops		= null;
			NumberCollection	numbers		= null;
			SslBlockData				block		= solidData.Blocks[0];
			double					front		= _boundingBoxes[0].Front;
			Vector3dCollection	vertices	= solidData.Vertices;
			Vector3d			v			= Vector3d.Zero;

			int[]		index	= { -1 };
			foreach(int i in block.FaceNumber)
			{
				face	= solidData.Faces[i - 1];
				loops	= face.Loops;

				if(loops.Count != 2)
					continue;

				found	= false;
				numbers	= loops[0].VertexNumberSet;

				foreach(int number in numbers)
				{
					v = vertices[number - 1];

					if(Math.Abs(v.Z - front) > DataStateManager.Tolerance)
					{
						found	= true;
						break;
					}
				}

				if(found == false)
				{
					index[0]	= i - 1;
					break;
				}
			}

			if(index[0] == -1)
				return null;

			return index;
		}

		//==============================================================================================
		// [インスタンスプロパティ]
		//==============================================================================================
		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Property[@name="HorizontalWidth"]/*'/>
		///*********************************************************************************************
		private double HorizontalWidth
		{
			get
			{
				double				width	= 0;
				// The side wall width is the mean of the left gap (box 1 Left minus box 0 Left)
				// and the right gap (box 0 Right minus box 1 Right): an outline from 0 to 10 with
				// an opening from 1 to 9 gives 1.
				BoundingBox3d		bbox 	= this._boundingBoxes[1];

				width  = bbox.Left - this._boundingBoxes[0].Left;
				width += this._boundingBoxes[0].Right - this._boundingBoxes[1].Right;
				width /= 2;

				return width;
			}
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Property[@name="VerticalWidth"]/*'/>
		///*********************************************************************************************
		private double VerticalWidth
		{
			get
			{
				double				width	= 0;
				// The wall width above and below the opening, after removing the tab lengths
				// measured by AnalyzeSslSolidData, so it is valid only after that call. For an
				// outline at Y 0 to 10, an opening at 4 to 7, an upper joint of 2 and a lower
				// joint of 3: (10 - 7 - 2 + 4 - 0 - 3) / 2 = 1.
				BoundingBox3d		bbox 	= this._boundingBoxes[0];

				width  = bbox.Top - this._boundingBoxes[1].Top - this._upperJointLength;
				width += this._boundingBoxes[1].Bottom - this._boundingBoxes[0].Bottom - this._lowerJointLength;
				width /= 2;

				return width;
			}
		}

		///*********************************************************************************************
		/// <include file='XmlDoc.xml' path='ContainerMembers/Property[@name="ConvertibleNumberOfSslBlocks"]/*'/>
		///*********************************************************************************************
		public override int[] ConvertibleNumberOfSslBlocks
		{
			[DebuggerStepThrough()]get
			{
				// Only one-block solids convert, and each read returns a new array.
				return new int[] { 1 };
			}
		}
	}
}
