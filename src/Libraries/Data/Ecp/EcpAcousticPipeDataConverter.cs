/*
 * Converts between the parameters of an acoustic pipe and a one-block solid. CreateSolidData
 * extrudes the frame outline from GetOuterStrokeTable by PipeLength and adds a cylinder of
 * PipeRadius centred on the frame. It then combines the two and turns the result to the XZ view.
 * In the other direction, GetBoundingBoxes stores two boxes in _boundingBoxes and
 * GetComponentParameter reads frame and pipe sizes from them, so the boxes must be collected
 * first.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// 「EcpAcousticPipeParameter」を扱うコンバータです。
    /// </summary>
    public sealed class EcpAcousticPipeDataConverter : EcpDataConverter
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public EcpAcousticPipeDataConverter() : base(EcpComponentType.AcousticPipe) { }

        /// <summary>
        /// パラメータから輪郭データを取得します。
        /// </summary>
        /// <param name="parameter">パラメータ</param>
        /// <returns></returns>
        /// <remarks>板状要素以外では、nullを返す。</remarks>
        internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
        {
            EcpAcousticPipeParameter param = parameter as EcpAcousticPipeParameter;

            if (param == null)
                return null;

            StrokeDataCollection table = new StrokeDataCollection();

            // The three strokes run FrameWidth along +X, FrameDepth along +Y and FrameWidth back
            // along -X, with sequence numbers 0 to 2.
            table.AddRange(new StrokeData[] {
				new StrokeData(0, DirectionFlag.PlusX, param.FrameWidth),
				new StrokeData(1, DirectionFlag.PlusY, param.FrameDepth),
				new StrokeData(2, DirectionFlag.MinusX, param.FrameWidth),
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
                // Any empty bounding box in the parameter makes the conversion fail with null, and
                // this check comes before the type check.
                if (emptyCheck.IsEmpty)
                {
                    return null;
                }
            }

            EcpAcousticPipeParameter paramIndependent = parameter as EcpAcousticPipeParameter;
            if (paramIndependent == null)
                return null;

            double currentHeight = paramIndependent.PipeLength;
            StrokeDataCollection table;
            SslSolidData pipeFrame;
            SslSolidData pipe;
            SslSolidData result;

			// 管体
			table = this.GetOuterStrokeTable(parameter);
            int count = table.Count;
            pipeFrame = AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, currentHeight), currentHeight);

            currentHeight = paramIndependent.PipeLength;
            // The cylinder base sits at the frame centre on z = 0, so FrameWidth 2 and FrameDepth
            // 1 give (1, 0.5, 0). Its axis vector is PipeLength along Z, the same height as the
            // frame.
            pipe = SslSolidData.CreateCylinder(new Point3d(0.5 * paramIndependent.FrameWidth, 0.5 * paramIndependent.FrameDepth, 0.0), paramIndependent.PipeRadius, 32, new Vector3d(0, 0, currentHeight));

            if (pipeFrame == null || pipe == null)
            {
                return null;
            }

            // Frame and pipe are combined by IncludeSolid first, so the single XZ transform below
            // applies to both.
            result = SslSolidData.IncludeSolid(pipeFrame, pipe);

            result.TransformViewDirection(ViewDirection.XZ, false);

            return result;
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

            // Block 0 must yield exactly two boxes. The first is stored as the frame box and the
            // second as the pipe box, which is the order GetComponentParameter relies on.
            BoundingBox3dCollection boundingBoxes = solidData.GetBlockBounds(0, true);

            if (boundingBoxes.Count != 2)
            {
                return false;
            }

            this._boundingBoxes.Add(boundingBoxes[0]);
            this._boundingBoxes.Add(boundingBoxes[1]);
            return true;
        }

		/// <summary>
		/// 音響管構造のパラメータを算出する。
		/// </summary>
		/// <param name="sslSolidData"></param>
		/// <returns>成功したらパラメータインスタンス</returns>
		/// <remarks>引数エラーや、適用できない場合はnullを返す。</remarks>
        protected override EcpComponentParameter GetComponentParameter(SslSolidData sslSolidData)
        {
            EcpAcousticPipeParameter param = new EcpAcousticPipeParameter();

            try
            {
                param.BoundingBoxes.Add(this._boundingBoxes[0]);
                param.BoundingBoxes.Add(this._boundingBoxes[1]);
                // Frame sizes and pipe length come from box 0. The radius is half of box 1's
                // width, so a pipe box 0.4 wide gives PipeRadius 0.2.
                param.FrameWidth = this._boundingBoxes[0].Width;
                param.FrameDepth = this._boundingBoxes[0].Depth;
                param.PipeLength = this._boundingBoxes[0].Height;
                param.PipeRadius = 0.5 * this._boundingBoxes[1].Width;
            }
            catch (ArgumentOutOfRangeException)
            {
                // An index error, as when fewer than two boxes were collected, becomes a null
                // result instead of an exception.
                return null;
            }

            return param;
        }

        public override int[] ConvertibleNumberOfSslBlocks
        {
            get
            {
                // Declares one block as the only block count this converter handles.
                return new int[] { 1 };
            }
        }
    }
}
