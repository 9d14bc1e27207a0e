/*
 * Converts between a rigid body plate parameter and solid data. In one direction, the plate is
 * described as an outline of directed strokes and extruded by its thickness, and its density is
 * copied onto the first block. In the other, length, width and thickness are read back from the
 * converter's first bounding box, and density is read from the first block. It handles solid data
 * with exactly one block.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// EcpRigidBodyPlateの情報を保持し、値の変換機能を提供します。
    /// </summary>
    public sealed class EcpRigidBodyPlateDataConverter : EcpDataConverter
    {
        /// <summary>
        /// EcpRigidBodyPlateDataConverterクラスの新しいインスタンスを生成します。
        /// </summary>
        public EcpRigidBodyPlateDataConverter()
            : base(EcpComponentType.RigidBodyPlate) { }

        /// <summary>
        /// The outline runs Length in +X, Width in +Y, then Length in −X. For example, Length=100
        /// and Width=50 trace (0,0)→(100,0)→(100,50)→(0,50). A parameter of any other type yields
        /// null.
        /// </summary>
        internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
        {
            EcpRigidBodyPlateParameter ecpRigidBodyPlateParameter = parameter as EcpRigidBodyPlateParameter;
            if (ecpRigidBodyPlateParameter == null) { return null; }
            StrokeDataCollection strokes = new StrokeDataCollection();
            strokes.AddRange(new StrokeData[] {
                new StrokeData(0, DirectionFlag.PlusX, ecpRigidBodyPlateParameter.Length),
                new StrokeData(1, DirectionFlag.PlusY, ecpRigidBodyPlateParameter.Width),
                new StrokeData(2, DirectionFlag.MinusX, ecpRigidBodyPlateParameter.Length) });
            return strokes;
        }

        internal override SslSolidData CreateSolidData(
            EcpComponentParameter parameter)
        {
            // Any empty bounding box stops the conversion with null, as do a null parameter and a
            // parameter of the wrong type.
            if (parameter == null) { return null; }
            foreach (BoundingBox3d bounds in parameter.BoundingBoxes) { if (bounds.IsEmpty) { return null; } }
            EcpRigidBodyPlateParameter ecp = parameter as EcpRigidBodyPlateParameter;
            if (ecp == null) { return null; }
            double height = ecp.Thickness;
            StrokeDataCollection strokeCollection = this.GetOuterStrokeTable(parameter);
            // The outline is extruded along +Z by the plate thickness.
            SslSolidData solidData = this.AnalyzeStrokeData(strokeCollection, new Vector3d(0, 0, height), height);
            // Density is set only when the analysis produced data, and only on the first block.
            if (solidData != null) { solidData.Blocks[0].Density = ecp.Density; }
            return solidData;
        }

        /// <summary>
        /// SslDataからEcpParameterDataを作成します。
        /// </summary>
        /// <param name="solidData">SslData</param>
        /// <returns>EcpParameterData</returns>
        protected override EcpComponentParameter GetComponentParameter(
            SslSolidData solidData)
        {
            //解析データを参照する。
            EcpRigidBodyPlateParameter ecpRigidBodyPlateParam = new EcpRigidBodyPlateParameter();

            // A missing first bounding box, or a negative size rejected by a setter, raises
            // ArgumentOutOfRangeException, which makes the method return null.
            try
            {
                //幅(x)
                ecpRigidBodyPlateParam.BoundingBoxes.Add(this._boundingBoxes[0]);
                // The box's X extent becomes Length, its Y extent Width, and its Z extent
                // Thickness.
                ecpRigidBodyPlateParam.Length = this._boundingBoxes[0].Width;

                //奥行き(y)
                ecpRigidBodyPlateParam.Width = this._boundingBoxes[0].Height;

                //高さ(z)
                ecpRigidBodyPlateParam.Thickness = this._boundingBoxes[0].Depth;

                // Only the first block is read, which matches the single block reported by
                // ConvertibleNumberOfSslBlocks.
                SslBlockData blockData = solidData.Blocks[0];//固定

                //密度
                if (blockData.Density != 0)
                {
                    // A density of 0 is treated as unset, so the parameter keeps its default.
                    ecpRigidBodyPlateParam.Density = blockData.Density;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            return ecpRigidBodyPlateParam;
        }

        /// <summary>
        /// 指定されたSslSolidDataから読み取り可能なブロックの数を取得します。
        /// </summary>
        /// <remarks>
        /// <para>値が0以下の場合は、全データ変換できることを意味します。</para>
        /// </remarks>
        /// <value>指定されたEcpComponentSslDataが持つブロック数が読み取れる最大値。</value>
        public override int[] ConvertibleNumberOfSslBlocks
        {
            // A new one-element array is returned on each read.
            get { return new int[] { 1 }; }
        }
    }
}
