/*
 * Converts an acoustic container between its parameter object and a single-block solid, in both
 * directions. CreateSolidData builds a frame outline and a smaller cave outline offset to sit
 * centred in it, both with height CaveLength. It combines them with IncludeSolid and turns the
 * result to the XZ view. GetBoundingBoxes stores the frame and cave bounds of the one block, and
 * GetComponentParameter reads the parameter back from those two stored boxes.
 */
using System;
using System.Collections.Generic;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public sealed class EcpAcousticContainerDataConverter : EcpDataConverter
    {
        public EcpAcousticContainerDataConverter()
            : base(EcpComponentType.AcousticContainer)
        {
        }

        /// <summary>
        /// Only a single-block solid is accepted.
        /// </summary>
        public override int[] ConvertibleNumberOfSslBlocks
        {
            get
            {
                return new int[] { 1 };
            }
        }

        /// <summary>
        /// Cave outline as strokes +X by CaveWidth, +Y by CaveDepth and -X by CaveWidth, numbered 0
        /// to 2; a parameter of another type gives null.
        /// </summary>
        internal override EcpDataConverter.StrokeDataCollection GetInnerStrokeTable(
            EcpComponentParameter parameter
            )
        {
            EcpAcousticContainerParameter p =
                parameter as EcpAcousticContainerParameter;
            if (p == null) { return null; }

            EcpDataConverter.StrokeDataCollection table =
                new EcpDataConverter.StrokeDataCollection();

            table.AddRange(new EcpDataConverter.StrokeData[] {
                new EcpDataConverter.StrokeData(
                    0, DirectionFlag.PlusX, p.CaveWidth
                ),
                new EcpDataConverter.StrokeData(
                    1, DirectionFlag.PlusY, p.CaveDepth
                ),
                new EcpDataConverter.StrokeData(
                    2, DirectionFlag.MinusX, p.CaveWidth
                )
            });

            return table;
        }

        /// <summary>
        /// Frame outline with the same stroke pattern, sized by FrameWidth and FrameDepth.
        /// </summary>
        internal override EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
        {
            EcpAcousticContainerParameter p =
                parameter as EcpAcousticContainerParameter;
            if (p == null) { return null; }

            EcpDataConverter.StrokeDataCollection table =
                new EcpDataConverter.StrokeDataCollection();

            table.AddRange(new EcpDataConverter.StrokeData[] {
                new EcpDataConverter.StrokeData(
                    0, DirectionFlag.PlusX, p.FrameWidth
                ),
                new EcpDataConverter.StrokeData(
                    1, DirectionFlag.PlusY, p.FrameDepth
                ),
                new EcpDataConverter.StrokeData(
                    2, DirectionFlag.MinusX, p.FrameWidth
                )
            });

            return table;
        }

        internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
        {
            // A null parameter, any empty bounding box or a parameter of the wrong type gives null
            // before any geometry is built.
            if (parameter == null) { return null; }

            foreach (BoundingBox3d box in parameter.BoundingBoxes)
            {
                if (box.IsEmpty) { return null; }
            }
            EcpAcousticContainerParameter p =
                parameter as EcpAcousticContainerParameter;
            if (p == null) { return null; }

            double z, spb, cry, crx;
            EcpDataConverter.StrokeDataCollection table, innerTable;
            SslSolidData outerSolidData, innerSolidData, solidData;
            
            z = p.CaveLength;
            
            table = this.GetOuterStrokeTable(parameter);
            spb = table.Count;

            outerSolidData = this.AnalyzeStrokeData(
                table,
                new Vector3d(0, 0, z),
                z
                );

            table = this.GetInnerStrokeTable(parameter);
            spb = table.Count;
            // These offsets centre the cave in the frame: FrameWidth 10 and CaveWidth 6 give crx =
            // 2, leaving 2 on each side.
            crx = 0.5 * (p.FrameWidth - p.CaveWidth);
            cry = 0.5 * (p.FrameDepth - p.CaveDepth);
            z = p.CaveLength;

            innerSolidData = this.AnalyzeStrokeData(
                table,
                new Vector3d(crx, cry, z),
                z
                );

            // Frame and cave are combined only when both were built; otherwise the result is null.
            if (outerSolidData == null || innerSolidData == null)
            {
                return null;
            }

            solidData = SslSolidData.IncludeSolid(
                outerSolidData,
                innerSolidData
                );

            solidData.TransformViewDirection(ViewDirection.XZ, false);

            return solidData;
        }

        protected override bool GetBoundingBoxes(SslSolidData solidData)
        {
            // Fails when the solid is not a single block.
            if (!this.MatchNumberOfBlocks(solidData))
            {
                return false;
            }

            // The block's bounds must come back as exactly two boxes; the first is taken as the
            // frame and the second as the cave.
            BoundingBox3dCollection table = solidData.GetBlockBounds(0, true);

            if (table.Count != 2)
            {
                return false;
            }
            _boundingBoxes.Add(table[0]);
            _boundingBoxes.Add(table[1]);

            return true;
        }
        /// <summary>
        /// Frame width, frame depth and CaveLength come from box 0, and cave width and depth come
        /// from box 1. An ArgumentOutOfRangeException, such as from too few stored boxes, gives
        /// null.
        /// </summary>
        protected override EcpComponentParameter GetComponentParameter(SslSolidData sslSolidData)
        {
            EcpAcousticContainerParameter p = new EcpAcousticContainerParameter();
            try
            {
                p.BoundingBoxes.Add(_boundingBoxes[0]);
                p.BoundingBoxes.Add(_boundingBoxes[1]);
                p.FrameWidth = _boundingBoxes[0].Width;
                p.FrameDepth = _boundingBoxes[0].Depth;
                p.CaveLength = _boundingBoxes[0].Height;
                p.CaveWidth = _boundingBoxes[1].Width;
                p.CaveDepth = _boundingBoxes[1].Depth;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }

            return p;
        }
    }
}
