/*
 * Converts in both directions between an acoustic-channel component parameter and an SSL solid.
 * Going to SSL, CreateSolidData takes a frame outline from GetOuterStrokeTable and a
 * channel-region outline from GetInnerStrokeTable, runs each through AnalyzeStrokeData, combines
 * them with SslSolidData.IncludeSolid and turns the result to the XZ view. Going back,
 * GetBoundingBoxes appends the whole block's box and then a derived inner box to _boundingBoxes.
 * GetComponentParameter reads those two entries by position, so it depends on GetBoundingBoxes
 * having filled them first.
 */
using System;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using BoundingBox3d = Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// 音響流路を表すECPデータと音響流路を表すSSLデータを相互変換するクラスです。
	/// </summary>
	public sealed class EcpAcousticChannelDataConverter : EcpDataConverter
	{
		#region EcpAcousticChannelDataConverterクラスの初期化
		/// <summary>
		/// <see cref="EcpAcousticChannelDataConverter"/>クラスの新しいインスタンスを初期化します。
		/// </summary>
		public EcpAcousticChannelDataConverter()
			: base(EcpComponentType.AcousticChannel)
		{
		}
		#endregion

		#region 表プロパティ
		/// <summary>
		/// 音響流路の内側SSLをストローク表で表現した場合の外枠を解析して
		/// 外枠とは異なる包絡線のストローク表を返します。
		/// (音響流路固有の処理)
		/// </summary>
		/// <param name="parameter">ECPパラメータ</param>
		/// <returns>外枠と異なる幅と深さのストローク表</returns>
		internal override StrokeDataCollection GetInnerStrokeTable(EcpComponentParameter parameter)
		{
			// Any parameter that is not an EcpAcousticChannelParameter, including null, gives null
			// rather than an exception.
			EcpAcousticChannelParameter ecpParameter = parameter as EcpAcousticChannelParameter;
			if (ecpParameter == null)
			{
				return null;
			}
			StrokeDataCollection strokes = new StrokeDataCollection();
			// The three strokes go +X by the region width, +Y by the region depth and back −X, so
			// the outline is open on one side; a width of 4 and a depth of 2 run 4 right, 2 up and
			// 4 left.
			strokes.AddRange(new StrokeData[]
			{
				new StrokeData(0, DirectionFlag.PlusX, ecpParameter.ChannelRegionWidth),
				new StrokeData(1, DirectionFlag.PlusY, ecpParameter.ChannelRegionDepth),
				new StrokeData(2, DirectionFlag.MinusX, ecpParameter.ChannelRegionWidth),
			});
			return strokes;
		}

		/// <summary>
		/// 音響流路をストローク表で表現するデータを生成して返します。
		/// </summary>
		/// <param name="parameter">ECPパラメータ</param>
		/// <returns>ストローク表</returns>
		internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
		{
			EcpAcousticChannelParameter ecpParameter = parameter as EcpAcousticChannelParameter;
			if (ecpParameter == null)
			{
				return null;
			}
			StrokeDataCollection strokes = new StrokeDataCollection();
			// The path matches the inner table's three strokes but uses the frame width and depth.
			strokes.AddRange(new StrokeData[]
			{
				new StrokeData(0, DirectionFlag.PlusX, ecpParameter.FrameWidth),
				new StrokeData(1, DirectionFlag.PlusY, ecpParameter.FrameDepth),
				new StrokeData(2, DirectionFlag.MinusX, ecpParameter.FrameWidth),
			});
			return strokes;
		}

		/// <summary>
		/// 音響流路エレメントに対する<see cref="SslSolidData"/>を返します。
		/// </summary>
		/// <param name="parameter">ECPパラメータ</param>
		/// <returns>音響流路エレメントのSSL</returns>
		internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
		{
			if (parameter == null)
			{
				return null;
			}
			// One empty bounding box in the parameter stops the build with null, and this check
			// runs before the type check.
			foreach (BoundingBox3d boundingBox in parameter.BoundingBoxes)
			{
				if (boundingBox.IsEmpty)
				{
					return null;
				}
			}
			EcpAcousticChannelParameter ecpParameter = parameter as EcpAcousticChannelParameter;
			if (ecpParameter == null)
			{
				return null;
			}
			double length = ecpParameter.ChannelLength;
			// 外枠
			StrokeDataCollection outerStrokes = GetOuterStrokeTable(parameter);
			int outerNumberOfEdges = outerStrokes.Count;
			// The outer shape starts at the origin, so the vector has no X or Y offset and carries
			// the channel length in Z.
			SslSolidData outerShape = AnalyzeStrokeData(outerStrokes, new Vector3d(0.0, 0.0, length), length);
			// 流路内側フレーム
			StrokeDataCollection innerStrokes = GetInnerStrokeTable(parameter);
			int innerNumberOfEdges = innerStrokes.Count;
			// This offset centres the region inside the frame: a frame width of 10 and a region
			// width of 4 give innerX = 0.5 × 6 = 3, leaving 3 on each side; innerY works the same
			// way for depth.
			double innerX = 0.5 * (ecpParameter.FrameWidth - ecpParameter.ChannelRegionWidth);
			double innerY = 0.5 * (ecpParameter.FrameDepth - ecpParameter.ChannelRegionDepth);
			length = ecpParameter.ChannelLength;
			SslSolidData innerShape = AnalyzeStrokeData(innerStrokes, new Vector3d(innerX, innerY, length), length);
			// Both analyses run before this check, so a failure in either one returns null and
			// nothing is combined.
			if ((outerShape == null) || (innerShape == null))
			{
				return null;
			}
			// 合体
			SslSolidData solidData = SslSolidData.IncludeSolid(outerShape, innerShape);
			solidData.TransformViewDirection(ViewDirection.XZ, false);
			return solidData;
		}
		#endregion

		#region その他のメソッド
		/// <summary>
		/// 現状の<see cref="SslSolidData"/>の情報からBoundingBoxesプロパティを更新します。
		/// </summary>
		/// <param name="solidData">SSL</param>
		/// <returns>成功した場合はtrue、失敗した場合はfalse</returns>
		protected override bool GetBoundingBoxes(SslSolidData solidData)
		{
			// 合体済みSSLか?
			if (!this.MatchNumberOfBlocks(solidData))
			{
				return false;
			}

			// 全体的なSSLのBounding Box
			BoundingBox3dCollection blockBounds = (BoundingBox3dCollection)solidData.GetBlockBounds(0, false);
			// Exactly one block box is required; zero or several make the conversion fail.
			if (blockBounds.Count != 1)
			{
				return false;
			}
			// The whole block goes in first because GetComponentParameter reads it as entry 0.
			_boundingBoxes.Add(blockBounds[0]);
			// 内側開口部のBounding Box
			BoundingBox3d bounds = (BoundingBox3d)blockBounds[0];
			// The opening is the middle half of the block in X and Z at full height: a block at X
			// 0 with width 8 gives an opening at X 2 with width 4.
			BoundingBox3d boundingBox = new BoundingBox3d(
				bounds.X + blockBounds[0].Width / 4.0,
				blockBounds[0].Y,
				blockBounds[0].Z + blockBounds[0].Depth / 4.0,
				blockBounds[0].Width / 2.0,
				blockBounds[0].Height,
				blockBounds[0].Depth / 2.0);
			_boundingBoxes.Add(boundingBox);
			return true;
		}

		/// <summary>
		/// 現状の<see cref="SslSolidData"/>の解析情報からECPパラメータを生成して返します。
		/// </summary>
		/// <param name="solidData">SSL</param>
		/// <returns>成功した場合はECPパラメータ、失敗した場合はnull</returns>
		protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
		{
			EcpAcousticChannelParameter ecpParameter = new EcpAcousticChannelParameter();
			try
			{
				// Entry 0 supplies the length from its height and the frame size, and entry 1
				// supplies the region size; only entry 0 is copied into the new parameter's
				// BoundingBoxes.
				ecpParameter.BoundingBoxes.Add(this._boundingBoxes[0]);          // 全体
				ecpParameter.ChannelLength = this._boundingBoxes[0].Height;
				ecpParameter.ChannelRadius = 5.0;
				ecpParameter.ChannelRegionWidth = this._boundingBoxes[1].Width;
				ecpParameter.ChannelRegionDepth = this._boundingBoxes[1].Depth;
				ecpParameter.FrameWidth = this._boundingBoxes[0].Width;
				ecpParameter.FrameDepth = this._boundingBoxes[0].Depth;
			}
			catch (ArgumentOutOfRangeException)
			{
				// An ArgumentOutOfRangeException, whether from a missing entry or a rejected
				// value, becomes a null result.
				return null;
			}
			return ecpParameter;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 変換可能なブロック数を取得します。
		/// </summary>
		public override int[] ConvertibleNumberOfSslBlocks
		{
			get { return null; }
		}
		#endregion
	}
}
