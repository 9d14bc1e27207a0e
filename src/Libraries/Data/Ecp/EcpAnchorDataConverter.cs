/*
 * Converts between anchor parameters and a one-block solid. CreateSolidData extrudes the rectangle
 * outline from GetOuterStrokeTable by Thickness along Z. GetComponentParameter reads Length, Width
 * and Thickness back from the first box in _boundingBoxes.
 */
using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// 錨構造に対するデータ変換を扱うコンバータです。
	/// </summary>
	public sealed class EcpAnchorDataConverter : EcpDataConverter
	{
		public EcpAnchorDataConverter() : base(EcpComponentType.Anchor) { }

		/// <summary>
		/// パラメータから輪郭データを取得します。
		/// </summary>
		/// <param name="parameter">パラメータ</param>
		/// <returns></returns>
		/// <remarks>板状要素以外では、nullを返す。</remarks>
		internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
		{
			EcpAnchorParameter param = parameter as EcpAnchorParameter;

			if (param == null)
				return null;

			StrokeDataCollection table = new StrokeDataCollection();

			// Strokes run Length along +X, Width along +Y and Length back along -X.
			table.AddRange(new StrokeData[] {
				new StrokeData(0, DirectionFlag.PlusX, param.Length),
				new StrokeData(1, DirectionFlag.PlusY, param.Width),
				new StrokeData(2, DirectionFlag.MinusX, param.Length),
			});

			return table;
		}

		/// <summary>
		/// パラメータからSslSolidDataを生成します。
		/// </summary>
		/// <returns>生成に失敗した場合、nullを返します。</returns>
		internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
		{
			if (parameter == null)
				return null;

			// 引数エラー
			foreach (BoundingBox3d emptyCheck in parameter.BoundingBoxes)
			{
				if (emptyCheck.IsEmpty)
				{
					return null;
				}
			}

			EcpAnchorParameter paramIndependent = parameter as EcpAnchorParameter;
			if (paramIndependent == null)
				return null;

			double currentHeight = paramIndependent.Thickness;
			StrokeDataCollection table;

			// Unlike the pipe and plate converters, the solid comes straight from
			// AnalyzeStrokeData with no view transform, and a null from it is passed through.
			table = this.GetOuterStrokeTable(parameter);
			return AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, currentHeight), currentHeight);
		}

		/// <summary>
		/// 錨構造のパラメータを算出する。
		/// </summary>
		/// <param name="solidData"></param>
		/// <returns>成功したらパラメータインスタンス</returns>
		/// <remarks>引数エラーや、適用できない場合はnullを返す。</remarks>
		protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
		{
			EcpAnchorParameter param = new EcpAnchorParameter();

			try
			{
				param.BoundingBoxes.Add(this._boundingBoxes[0]);
				// Box axes map Width to Length, Height to Width and Depth to Thickness. A box 10
				// wide, 2 high and 0.5 deep gives Length 10, Width 2 and Thickness 0.5.
				param.Length = this._boundingBoxes[0].Width;
				param.Width = this._boundingBoxes[0].Height;
				param.Thickness = this._boundingBoxes[0].Depth;
			}
			catch (ArgumentOutOfRangeException)
			{
				// A missing first box shows up as ArgumentOutOfRangeException and yields null.
				return null;
			}

			return param;
		}

		public override int[] ConvertibleNumberOfSslBlocks
		{
			get
			{
				return new int[] { 1 };
			}
		}
	}
}
