/*
 * Converts between a beam spring parameter and single-block solid data. CreateSolidData draws a
 * length-by-width outline as three strokes, extrudes it by the thickness through AnalyzeStrokeData
 * and stamps density and Young's modulus on the resulting blocks. GetComponentParameter goes the
 * other way: it reads length, width and thickness from the first bounding box and takes the
 * material values from the first block.
 */
using System;
using System.Collections.Generic;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public sealed class EcpBeamSpringDataConverter : EcpDataConverter
    {
        public EcpBeamSpringDataConverter() : base(EcpComponentType.BeamSpring) {}

        #region 外形線の変換に必要な情報を取り出すメソッド
        /// <summary>
        /// The strokes run +X by Length, +Y by Width, then -X by Length, indexed 0 to 2; a
        /// parameter of any other type gives null.
        /// </summary>
        internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter) {
            EcpBeamSpringParameter param = parameter as EcpBeamSpringParameter;
            if (param == null) {
                return null;
            }


            StrokeDataCollection strokeTable = new StrokeDataCollection();
            strokeTable.AddRange(new StrokeData[] {
                new StrokeData(0, DirectionFlag.PlusX, param.Length),
                new StrokeData(1, DirectionFlag.PlusY, param.Width),
                new StrokeData(2, DirectionFlag.MinusX, param.Length)
                });

            return strokeTable;
        }
        #endregion

        #region SolidDataから各パラメータを求めるためのメソッド

        /// <summary>
        /// Returns null for a null or wrongly typed parameter, or when any bounding box is empty.
        /// Both the extrusion vector's z and the thickness passed are the parameter's Thickness.
        /// </summary>
        internal override SslSolidData CreateSolidData(EcpComponentParameter parameter) {
            if (parameter == null) {
                return null;
            }
            foreach (BoundingBox3d item in parameter.BoundingBoxes) {
                if (item.IsEmpty) {
                    return null;
                }
            }

            EcpBeamSpringParameter param = parameter as EcpBeamSpringParameter;
            if (param == null) {
                return null;
            }

            double thickness = param.Thickness;
            StrokeDataCollection table = GetOuterStrokeTable(parameter);
            SslSolidData solidData = AnalyzeStrokeData(table, new Vector3d(0.0, 0.0, thickness), thickness);
            if (solidData != null) {
                foreach (SslBlockData block in solidData.Blocks) {
                    block.Density = param.Density;
                    block.YoungsModulus = param.YoungsModulus;
                }
            }
            return solidData;
        }

        /// <summary>
        /// The box's Width, Height and Depth become Length, Width and Thickness. A zero density or
        /// modulus in the block is treated as unset and leaves the parameter's own value. An
        /// ArgumentOutOfRangeException anywhere in the try block returns null, while other
        /// exceptions pass through.
        /// </summary>
        protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData) {
            EcpBeamSpringParameter param = new EcpBeamSpringParameter();
            try {
                param.BoundingBoxes.Add(this._boundingBoxes[0]);
                param.Length = this._boundingBoxes[0].Width;
                param.Width = this._boundingBoxes[0].Height;
                param.Thickness = this._boundingBoxes[0].Depth;
                SslBlockData block = solidData.Blocks[0];
                if (block.Density != 0.0) {
                    param.Density = block.Density;
                }
                if (block.YoungsModulus != 0.0) {
                    param.YoungsModulus = block.YoungsModulus;
                }
            }
            catch (ArgumentOutOfRangeException) {
                return null;
            }

            return param;
        }

        public override int[] ConvertibleNumberOfSslBlocks {
            get {
                return new int[] { 1 };
            }
        }

        #endregion
    }
}
