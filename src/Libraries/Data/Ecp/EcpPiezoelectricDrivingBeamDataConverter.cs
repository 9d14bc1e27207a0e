/*
 * Converts between a two-layer piezoelectric driving beam parameter and two-block solid data.
 * CreateSolidData builds each layer from the same length-by-width outline and extrudes the two at
 * different heights with their own thicknesses. It then appends the second layer to the first,
 * assigns per-layer materials by block index and applies the XZ view transform. GetBoundingBoxes
 * stores the box with the greater Top first, and GetComponentParameter reads _boundingBoxes[0] as
 * the first layer and takes materials from the block with the greater Top, so both agree on which
 * layer is which.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp {
    public sealed class EcpPiezoelectricDrivingBeamDataConverter : EcpDataConverter {
        public EcpPiezoelectricDrivingBeamDataConverter() : base(EcpComponentType.PiezoelectricDrivingBeam) {}

        #region 外形線の変換に必要な情報を取り出すメソッド
        /// <summary>
        /// Block number 0 puts both outlines in one table.
        /// </summary>
        internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter) {
            return GetOuterStrokeTable(parameter, 0);
        }

        /// <summary>
        /// Block 0 returns both rectangles with stroke indices 0 to 5, block 1 only the first
        /// rectangle with indices 0 to 2, and block 2 only the second with indices 0 to 2. Any
        /// larger number gives an empty table. Both rectangles use the same Length and Width.
        /// </summary>
        internal StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter, uint blockNumber) {
            EcpPiezoelectricDrivingBeamParameter param = parameter as EcpPiezoelectricDrivingBeamParameter;
            if (param == null) {
                return null;
            }


            StrokeDataCollection table = new StrokeDataCollection();
            int counter = 0;
            if (blockNumber == 0 || blockNumber == 1) {
                table.Add(new StrokeData(counter++, DirectionFlag.PlusX, param.Length));
                table.Add(new StrokeData(counter++, DirectionFlag.PlusY, param.Width));
                table.Add(new StrokeData(counter, DirectionFlag.MinusX, param.Length));
            }
            // For block 0 the counter steps past index 2 so the second rectangle continues at 3;
            // otherwise it restarts at 0, so a single-layer table is numbered from 0.
            if (blockNumber == 0) {
                counter++;
            }
            else {
                counter = 0;
            }
            if (blockNumber == 0 || blockNumber == 2) {
                table.Add(new StrokeData(counter++, DirectionFlag.PlusX, param.Length));
                table.Add(new StrokeData(counter++, DirectionFlag.PlusY, param.Width));
                table.Add(new StrokeData(counter, DirectionFlag.MinusX, param.Length));
            }

            return table;
        }
        #endregion

        #region SolidDataから各パラメータを求めるためのメソッド
        internal override SslSolidData CreateSolidData(EcpComponentParameter parameter) {
            if (parameter == null) {
                return null;
            }

            foreach (BoundingBox3d item in parameter.BoundingBoxes) {
                if(item.IsEmpty){
                    return null;
                }
            }

            EcpPiezoelectricDrivingBeamParameter param = parameter as EcpPiezoelectricDrivingBeamParameter;
            if (param == null) {
                return null;
            }

            // The names are crossed: topThickness holds the second layer's thickness, and
            // secondThickness holds the first layer's thickness until it is reassigned below.
            double topThickness = param.SecondLayerThickness;
            double secondThickness = param.FirstLayerThickness;

            StrokeDataCollection table = GetOuterStrokeTable(parameter, 1);
            // The first layer's vector z is the sum of both thicknesses, while the second layer's
            // is only its own. For example, a first layer of 2 and a second of 3 give z values of
            // 5 and 3, each paired with its own layer thickness.
            SslSolidData firstLayerData = AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, topThickness + secondThickness), secondThickness);

            secondThickness = param.SecondLayerThickness;
            table = GetOuterStrokeTable(parameter, 2);
            SslSolidData secondLayerData = AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, secondThickness), secondThickness);

            if (firstLayerData == null || secondLayerData == null) {
                return null;
            }

            // retVal is the same object as firstLayerData. After Append, index 0 receives the
            // first layer's materials and index 1 the second's.
            SslSolidData retVal = firstLayerData;
            retVal.Append(secondLayerData);
            retVal.Blocks[0].Density = param.FirstLayerDensity;
            retVal.Blocks[0].YoungsModulus = param.FirstLayerYoungsModulus;
            retVal.Blocks[1].Density = param.SecondLayerDensity;
            retVal.Blocks[1].YoungsModulus = param.SecondLayerYoungsModulus;

            retVal.TransformViewDirection(ViewDirection.XZ, false);

            return retVal;
        }

        /// <summary>
        /// Accepts only data with a matching block count and orders the two outer boxes by Top,
        /// higher first. Equal tops are rejected because the layers could not then be told apart.
        /// </summary>
        protected override bool GetBoundingBoxes(SslSolidData solidData) {
            if (!this.MatchNumberOfBlocks(solidData)) {
                return false;
            }

            BoundingBox3d[] boxes = {
                    solidData.GetBlockOuterBounds(0),
                    solidData.GetBlockOuterBounds(1),
                };

            if (boxes[0].Top > boxes[1].Top) {
                this._boundingBoxes.Add(boxes[0]);
                this._boundingBoxes.Add(boxes[1]);
            }
            else if(boxes[0].Top < boxes[1].Top){
                this._boundingBoxes.Add(boxes[1]);
                this._boundingBoxes.Add(boxes[0]);
            }
            else {
                return false;
            }

            return true;
        }

        protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData) {
            EcpPiezoelectricDrivingBeamParameter param = new EcpPiezoelectricDrivingBeamParameter();
            try {
                param.BoundingBoxes.Add(this._boundingBoxes[0]);
                param.BoundingBoxes.Add(this._boundingBoxes[1]);
                // Length and Width are averages over the two boxes; depths of 10 and 12 give a
                // Width of 11. Each layer's thickness is its box Height, unlike the beam spring
                // converter, which reads thickness from Depth.
                param.Width = 0.5 * (this._boundingBoxes[0].Depth + this._boundingBoxes[1].Depth);
                param.Length = 0.5 * (this._boundingBoxes[0].Width + this._boundingBoxes[1].Width);
                param.FirstLayerThickness = this._boundingBoxes[0].Height;
                param.SecondLayerThickness = this._boundingBoxes[1].Height;
                // Material values follow the same Top rule as GetBoundingBoxes; when the tops are
                // equal, block 1 is taken as the first layer.
                int firstIndex = solidData.GetBlockOuterBounds(0).Top > solidData.GetBlockOuterBounds(1).Top ? 0 : 1;
                int secondIndex = 1 - firstIndex;
                param.FirstLayerYoungsModulus = solidData.Blocks[firstIndex].YoungsModulus;
                param.SecondLayerYoungsModulus =solidData.Blocks[secondIndex].YoungsModulus;
                param.FirstLayerDensity = solidData.Blocks[firstIndex].Density;
                param.SecondLayerDensity = solidData.Blocks[secondIndex].Density;
            }
            catch (ArgumentOutOfRangeException) {
                return null;
            }

            return param;
        }

        /// <summary>
        /// Only solid data with exactly two blocks can be converted.
        /// </summary>
        public override int[] ConvertibleNumberOfSslBlocks {
            get {
                return new int[] { 2 };
            }
        }
        #endregion
    }
}
