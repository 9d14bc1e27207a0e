/*
 * Converts between the parameters of a pair of parallel plates and a two-block solid.
 * CreateSolidData asks GetOuterStrokeTable for each block's outline separately and places the
 * upper plate above the lower one with GapWidth between them. It appends the lower solid to the
 * upper, sets every block's density and turns the result to the XZ view. In reverse,
 * GetBoundingBoxes stores the outer boxes upper first. GetComponentParameter then derives
 * thicknesses, mean footprint, gap and density from those boxes and the solid's blocks.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// 「EcpElectrostaticParallelMonotonyDataConverter」は、「静電並行型単純」構造を扱うコンバータ。
	/// 構造形態は平行する電極板対を指している。上部と下部の2つのブロックからなり、
	/// 電極板の間に隙間を有する。
	/// </summary>
	public sealed class EcpElectrostaticParallelMonotonyDataConverter : EcpDataConverter
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public EcpElectrostaticParallelMonotonyDataConverter() : base(EcpComponentType.ElectrostaticParallelMonotony) { }

		/// <summary>
		/// パラメータから輪郭データを取得します。
		/// </summary>
		/// <param name="parameter">パラメータ</param>
		/// <returns></returns>
		/// <remarks>板状要素以外では、nullを返す。</remarks>
		internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
		{
			return GetOuterStrokeTable(parameter, 0u);
		}

		/// <summary>
		/// パラメータから輪郭データを取得します。
		/// </summary>
		/// <param name="parameter">パラメータ</param>
		/// <param name="blockNumber">ブロック番号。0のとき全ブロック分、1のとき上部ブロック、2のとき下部ブロック</param>
		/// <returns></returns>
		/// <remarks>板状要素以外では、nullを返す。</remarks>
		internal StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter, uint blockNumber)
		{
			EcpElectrostaticParallelMonotonyParameter param = parameter as EcpElectrostaticParallelMonotonyParameter;

			if (param == null)
				return null;

			StrokeDataCollection table = new StrokeDataCollection();
			// The sequence keeps counting across blocks, so block number 0 gives strokes 0 to 5
			// and blocks 1 or 2 each give 0 to 2. Any other number gives an empty table.
			int sequence = 0;

			if (blockNumber == 0 || blockNumber == 1)
			{
				table.Add(new StrokeData(sequence++, DirectionFlag.PlusX, param.Width));
				table.Add(new StrokeData(sequence++, DirectionFlag.PlusY, param.Length));
				table.Add(new StrokeData(sequence++, DirectionFlag.MinusX, param.Width));
			}

			if (blockNumber == 0 || blockNumber == 2)
			{
				table.Add(new StrokeData(sequence++, DirectionFlag.PlusX, param.Width));
				table.Add(new StrokeData(sequence++, DirectionFlag.PlusY, param.Length));
				table.Add(new StrokeData(sequence++, DirectionFlag.MinusX, param.Width));
			}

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

			EcpElectrostaticParallelMonotonyParameter paramIndependent = parameter as EcpElectrostaticParallelMonotonyParameter;
			if (paramIndependent == null)
				return null;

			// 上部ブロック
			double currentHeight = paramIndependent.LowerThickness + paramIndependent.GapWidth;
			double blockHeight;
			double sideHeight;
			StrokeDataCollection table;
			SslSolidData upperData;
			SslSolidData lowerData;
			SslSolidData combineData;
			sideHeight = paramIndependent.UpperThickness;
			// The upper block's top is LowerThickness + GapWidth + UpperThickness, e.g. 2 + 1 + 3
			// = 6, passed with side height 3. The lower block below gets top 2 and side height 2.
			blockHeight = currentHeight + sideHeight;

			table = this.GetOuterStrokeTable(parameter, 1u);
			upperData = AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, blockHeight), sideHeight);
			if (upperData == null)
			{
				return null;
			}

			// 下部ブロック
			currentHeight = 0.0;
			sideHeight = paramIndependent.LowerThickness;
			blockHeight = currentHeight + sideHeight;

			table = this.GetOuterStrokeTable(parameter, 2u);
			lowerData = AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, blockHeight), sideHeight);

			if (lowerData == null)
			{
				return null;
			}

			// combineData is the same object as upperData, so Append adds the lower solid into the
			// upper one, not into a separate result.
			combineData = upperData;
			combineData.Append(lowerData);

			// 密度の設定
			foreach (SslBlockData blockData in combineData.Blocks)
			{
				blockData.Density = paramIndependent.Density;
			}

			combineData.TransformViewDirection(ViewDirection.XZ, false);

			return combineData;
		}

		/// <summary>
		/// SslSolidData中に含まれる直方体のリストを作成します。
		/// </summary>
		/// <param name="solidData">対象となるSolid Shapeデータ</param>
		/// <returns>直方体のリストの作成に成功した場合はtrue、失敗した場合はfalseを返します。</returns>
		protected override bool GetBoundingBoxes(SslSolidData solidData)
		{
			if (!MatchNumberOfBlocks(solidData))
			{
				return false;
			}

			BoundingBox3d[] tmpBoxes = new BoundingBox3d[]
			{
				solidData.GetBlockOuterBounds(0),
				solidData.GetBlockOuterBounds(1)
			};

			// The block with the higher top goes first as the upper plate. Equal tops cannot be
			// told apart, so the solid is rejected.
			if (tmpBoxes[0].Top > tmpBoxes[1].Top)
			{
				this._boundingBoxes.Add(tmpBoxes[0]);
				this._boundingBoxes.Add(tmpBoxes[1]);
			}
			else if (tmpBoxes[0].Top < tmpBoxes[1].Top)
			{
				this._boundingBoxes.Add(tmpBoxes[1]);
				this._boundingBoxes.Add(tmpBoxes[0]);
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 静電並行型単純構造のパラメータを算出する。
		/// </summary>
		/// <param name="solidData"></param>
		/// <returns>成功したらパラメータインスタンス</returns>
		/// <remarks>引数エラーや、適用できない場合はnullを返す。</remarks>
		protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
		{
			EcpElectrostaticParallelMonotonyParameter param = new EcpElectrostaticParallelMonotonyParameter();
			SslBlockData tmpBlockData;

			try
			{
				param.BoundingBoxes.Add(this._boundingBoxes[0]);
				param.BoundingBoxes.Add(this._boundingBoxes[1]);
				// Box 0 is the upper block and box 1 the lower block.
				param.UpperThickness = this._boundingBoxes[0].Height;
				param.LowerThickness = this._boundingBoxes[1].Height;
				param.Length = (this._boundingBoxes[0].Depth + this._boundingBoxes[1].Depth) * 0.5;
				param.Width = (this._boundingBoxes[0].Width + this._boundingBoxes[1].Width) * 0.5;
				// The gap is the upper box's bottom minus the lower box's top, e.g. 3 - 2 = 1.
				// Length and Width are the means of the two boxes' depth and width.
				param.GapWidth = this._boundingBoxes[0].Bottom - this._boundingBoxes[1].Top;

				// その他
				tmpBlockData = solidData.Blocks[0];
				// Density is taken from block 0 of the solid, or from block 1 if block 0's is
				// zero. If both are zero, Density keeps its default. This block order is the
				// solid's own, not the upper-first order of the boxes.
				if (tmpBlockData.Density != 0.0)
				{
					param.Density = tmpBlockData.Density;
				}
				else
				{
					tmpBlockData = solidData.Blocks[1];
					if (tmpBlockData.Density != 0.0)
					{
						param.Density = tmpBlockData.Density;
					}
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				return null;
			}

			return param;
		}

		public override int[] ConvertibleNumberOfSslBlocks
		{
			get
			{
				// Two blocks is the only count declared convertible.
				return new int[] { 2 };
			}
		}
	}
}
