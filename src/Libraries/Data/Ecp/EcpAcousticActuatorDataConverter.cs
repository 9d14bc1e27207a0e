/*
 * Converts an acoustic actuator between its parameter object and a block solid, in both
 * directions. CreateSolidData builds three parts. The first is a frame layer of height HoleLength
 * + DiagramThickness + ElectrodeGap that includes a diaphragm cylinder. The second is a cylinder
 * ending at Bounds.Height that carries the diaphragm material. The third is a hole layer at
 * HoleLength. The result is turned to the XZ view. The reverse path starts in GetBoundingBoxes,
 * which sorts the two or three blocks and fills _holeLength, the three index fields and
 * _boundingBoxes. GetComponentParameter reads only that stored state, so it needs a successful
 * GetBoundingBoxes on the same solid first.
 */
using System;
using System.Collections.Generic;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ssl;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public sealed class EcpAcousticActuatorDataConverter : EcpDataConverter
    {
        /// <summary>
        /// Hole height found by GetBoundingBoxes; it is read back as HoleLength and also subtracted
        /// when ElectrodeGap is derived.
        /// </summary>
        private double _holeLength;
        /// <summary>
        /// Block indices chosen by GetBoundingBoxes, with -1 meaning not chosen; the lower index
        /// stays -1 for a two-block solid, and GetComponentParameter tests it to decide whether a
        /// third box is merged.
        /// </summary>
        private int _diagramBlockIndex = -1;
        private int _upperBlockIndex = -1;
        private int _lowerBlockIndex = -1;

        public EcpAcousticActuatorDataConverter()
            : base(EcpComponentType.AcousticActuator)
        {
        }

        /// <summary>
        /// Only solids of two or three blocks are accepted, and GetBoundingBoxes handles each count
        /// on its own branch.
        /// </summary>
        public override int[] ConvertibleNumberOfSslBlocks
        {
            get
            {
                return new int[] { 2, 3 };
            }
        }

        /// <summary>
        /// Frame outline as three strokes in order, +X by FrameWidth, +Y by FrameDepth and -X by
        /// FrameWidth, numbered 0 to 2; a parameter of another type gives null. CreateSolidData
        /// uses this one table for both the frame and the hole layer, so they share a footprint.
        /// </summary>
        internal override EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
        {
            EcpAcousticActuatorParameter p =
                parameter as EcpAcousticActuatorParameter;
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
            EcpAcousticActuatorParameter p =
                parameter as EcpAcousticActuatorParameter;
            if (p == null) { return null; }

            double d, t;
            EcpDataConverter.StrokeDataCollection table;
            SslSolidData frameSolidData, diagramSolidData, electrodeSolidData,
                holeSolidData, solidData;
            d = p.HoleLength;
            // t is the frame layer thickness. With DiagramThickness 2, ElectrodeGap 3 and
            // HoleLength 10, the frame layer gets z = 15 and thickness 5, and the diaphragm
            // cylinder starts at z = 10 with axis length 5.
            t = p.DiagramThickness + p.ElectrodeGap;
            
            table = this.GetOuterStrokeTable(parameter);

            frameSolidData = this.AnalyzeStrokeData(
                table,
                new Vector3d(0, 0, d + t),
                t
                );

            // The cylinder is centred on the frame footprint, and its axis vector (0,0,t) gives it
            // the same height t as the frame layer.
            diagramSolidData = SslSolidData.CreateCylinder(
                new Point3d(
                0.5 * p.FrameWidth,
                0.5 * p.FrameDepth,
                d
                ),
                p.DiagramRadius,
                32,
                new Vector3d(0, 0, t)
                );

            // Both parts must exist before IncludeSolid combines them; a null in either one ends
            // the conversion.
            if (frameSolidData == null || diagramSolidData == null)
            {
                return null;
            }

            solidData = SslSolidData.IncludeSolid(
                frameSolidData,
                diagramSolidData
                );

            // t is reused for the top cylinder and now holds only the diaphragm thickness; the
            // base at Bounds.Height - t plus axis t puts the cylinder's end at Bounds.Height.
            t = p.DiagramThickness;
            electrodeSolidData = SslSolidData.CreateCylinder(
                new Point3d(
                0.5 * p.FrameWidth,
                0.5 * p.FrameDepth,
                p.Bounds.Height - t
                ),
                p.DiagramRadius,
                32,
                new Vector3d(0, 0, t)
                );

            if (electrodeSolidData == null)
            {
                return null;
            }

            // Every block of the top cylinder gets the diaphragm's Young's modulus, Poisson's
            // ratio and density.
            foreach (SslBlockData b in electrodeSolidData.Blocks)
            {
                b.YoungsModulus = p.DiagramYoungsModulus;
                b.PoissonsRatio = p.DiagramPoissonsRatio;
                b.Density = p.DiagramDensity;
            }

            solidData.Append(electrodeSolidData);

            // The hole layer uses the same frame outline, with z = HoleLength and thickness
            // HoleLength, and is appended after the top cylinder.
            d = p.HoleLength;
            holeSolidData = this.AnalyzeStrokeData(
                table,
                new Vector3d(0, 0, d),
                d
                );
            solidData.Append(holeSolidData);

            // The finished solid is turned to the XZ view direction before it is returned.
            solidData.TransformViewDirection(ViewDirection.XZ, false);

            return solidData;
        }

        protected override bool GetBoundingBoxes(SslSolidData solidData)
        {
            // Fails when the block count does not match what this converter accepts.
            if (!this.MatchNumberOfBlocks(solidData))
            {
                return false;
            }
            int d = solidData.NumberOfBlocks;
            BoundingBox3d[] table;
            int id, ip, ih;
            double bmin;
            SslBlockData block;
            SslFaceData face;
            SslLoopDataCollection loops;
            NumberCollection vertNums, faceNums;
            Vector3d vert;
            bool iss;
            double yright, yleft, bn;

            // Outer bounds of blocks 0 and 1 are always read; the third slot stays empty unless
            // there are three blocks.
            table = new BoundingBox3d[3] {
                solidData.GetBlockOuterBounds(0),
                solidData.GetBlockOuterBounds(1),
                BoundingBox3d.Empty
            };
            id = -1;
            ip = -1;
            ih = -1;
            // With three blocks, the narrowest is the diaphragm. Of the other two, the one with
            // the higher Top is the upper block and the other is the lower block, whose height
            // becomes the hole length. Widths 2, 10, 10 with tops 5, 5, 3 give id = 0, ip = 1, ih
            // = 2.
            if (d == 3)
            {
                table[2] = solidData.GetBlockOuterBounds(2);
                bmin = table[0].Width;
                id = 0;
                // Strict comparisons keep the earlier index when widths are equal.
                if (bmin > table[1].Width)
                {
                    id = 1;
                    bmin = table[1].Width;
                }
                if (bmin > table[2].Width)
                {
                    id = 2;
                }

                // If the two remaining blocks have equal tops they cannot be ordered, so the solid
                // is rejected.
                if (id == 0)
                {
                    if (table[1].Top > table[2].Top)
                    {
                        ip = 1;
                        ih = 2;
                    }
                    else if (table[1].Top < table[2].Top)
                    {
                        ip = 2;
                        ih = 1;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (id == 1)
                {
                    if (table[0].Top > table[2].Top)
                    {
                        ip = 0;
                        ih = 2;
                    }
                    else if (table[0].Top < table[2].Top)
                    {
                        ip = 2;
                        ih = 0;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (id == 2)
                {
                    if (table[0].Top > table[1].Top)
                    {
                        ip = 0;
                        ih = 1;
                    }
                    else if (table[0].Top < table[1].Top)
                    {
                        ip = 1;
                        ih = 0;
                    }
                    else
                    {
                        return false;
                    }
                }
                _holeLength = table[ih].Height;
            }
            else
            {
                // With two blocks, the narrower is the diaphragm (block 1 wins a tie) and the
                // other is the frame block, whose vertices are scanned for the hole depth.
                id = table[0].Width < table[1].Width ? 0 : 1;
                ip = id == 0 ? 1 : 0;
                block = solidData.Blocks[ip];
                face = null;
                loops = null;
                faceNums = block.FaceNumber;
                vertNums = null;
                vert = Vector3d.Zero;
                iss = false;
                yright = table[ip].Bottom;
                yleft = table[ip].Top;
                bn = 0;
                // Face and vertex numbers are 1-based. Only the first loop of each face is
                // checked. The scan stops at the first vertex whose Y is more than
                // DataStateManager.Tolerance away from both the block's Top and its Bottom.
                foreach (int n in faceNums)
                {
                    face = solidData.Faces[n - 1];
                    loops = face.Loops;
                    if (loops.Count > 0)
                    {
                        vertNums = loops[0].VertexNumberSet;
                        foreach (int n2 in vertNums)
                        {
                            vert = solidData.Vertices[n2 - 1];
                            bn = Math.Abs(vert.Y - yleft);
                            if (bn > DataStateManager.Tolerance)
                            {
                                bn = Math.Abs(vert.Y - yright);
                                if (bn > DataStateManager.Tolerance)
                                {
                                    iss = true;
                                    break;
                                }
                            }
                        }
                        if (iss)
                        {
                            break;
                        }
                    }
                }
                // Without such a vertex no hole depth can be found, and the solid is rejected.
                if (!iss)
                {
                    return false;
                }
                // The hole length is that vertex's distance from the block's Bottom; Bottom 0, Top
                // 8 and a vertex at Y 3 give 3.
                _holeLength = bn;
            }

            // Stored for GetComponentParameter. Boxes are appended in the fixed order diaphragm,
            // upper, lower, so index 0 is always the diaphragm box.
            _diagramBlockIndex = id;
            _upperBlockIndex = ip;
            _lowerBlockIndex = ih;

            _boundingBoxes.Add(table[id]);
            _boundingBoxes.Add(table[ip]);
            if (ih != -1)
            {
                _boundingBoxes.Add(table[ih]);
            }

            return true;
        }
        /// <summary>
        /// Box 0 is the diaphragm. Box 1, merged with box 2 when a lower block exists, is the
        /// frame. ElectrodeGap is the frame height left after the diaphragm and hole, so 20 - 2 -
        /// 10 = 8.
        /// </summary>
        protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
        {
            EcpAcousticActuatorParameter p = new EcpAcousticActuatorParameter();
            try
            {
                p.BoundingBoxes.Add(_boundingBoxes[0]);
                BoundingBox3d box = _boundingBoxes[1];
                if (_lowerBlockIndex != -1)
                {
                    box.Union(_boundingBoxes[2]);
                }
                p.BoundingBoxes.Add(box);
                p.ElectrodeGap = box.Height - _boundingBoxes[0].Height - _holeLength;
                p.FrameDepth = _boundingBoxes[1].Depth;
                p.FrameWidth = _boundingBoxes[1].Width;
                p.HoleLength = _holeLength;
                p.DiagramRadius = 0.5 * _boundingBoxes[0].Width;
                p.DiagramThickness = _boundingBoxes[0].Height;
                // The diaphragm material is read back from the block CreateSolidData gives it.
                SslBlockData block = solidData.Blocks[_diagramBlockIndex];
                p.DiagramDensity = block.Density;
                p.DiagramPoissonsRatio = block.PoissonsRatio;
                p.DiagramYoungsModulus = block.YoungsModulus;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }

            return p;
        }
    }
}
