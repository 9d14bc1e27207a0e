using System;
using System.Collections;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Converts a two-block solid of two interlocking combs into an EcpTwoTerminalCombParameter,
    /// and builds such a solid back from the parameters. The left block is always the one whose
    /// bounding box ends further to the left.
    /// </summary>
    public sealed class EcpTwoTerminalCombDataConverter : EcpDataConverter
    {
        /// <summary>
        /// One edge of a top-face outline. It holds the vertex the edge ends at, the edge's axis,
        /// the edge's length, and how the edge was classified as part of a tooth.
        /// </summary>
        internal struct VertexTableRow
        {
            public StrokeData Stroke;
            public CombCodeType CombCode;
            public VertexTableRow(int indexOfVertex, DirectionFlag direction, double length, CombCodeType combCode)
            {
                this.Stroke = new StrokeData(indexOfVertex, direction, length);
                this.CombCode = combCode;
            }
            public int IndexOfVertex
            {
                get
                {
                    return this.Stroke.IndexOfVertex;
                }
            }
            public DirectionFlag DirFlag
            {
                get
                {
                    return this.Stroke.Direction;
                }
            }
            public double Length
            {
                get
                {
                    return this.Stroke.Length;
                }
            }
        }
        /// <summary>
        /// Breadth marks a horizontal edge strictly inside the block's Y range. DentOfLength and
        /// ConvexOfLength mark a vertical edge between two Breadth edges: a gap between teeth, or
        /// the side of a tooth.
        /// </summary>
        internal enum CombCodeType : uint
        {
            Breadth = 1u,
            DentOfLength,
            ConvexOfLength,
            Unknown = 0u
        }
        private EcpTwoTerminalCombDataConverter.VertexTableRow[] _leftTable;
        private EcpTwoTerminalCombDataConverter.VertexTableRow[] _rightTable;
        /// <summary>
        /// Both counters are only ever incremented in CreateVertexTable. ConvertFrom resets them so
        /// that a second conversion does not add onto the first.
        /// </summary>
        private int _numberOfLeftComb;
        private int _numberOfRightComb;
        private double _leftCombLength;
        private double _rightCombLength;
        private int _leftBlockIndex = -1;
        private int _rightBlockIndex = -1;
        /// <summary>
        /// Maps a left-table row index (a dent) to the right-table row index (a tooth) that sits
        /// inside that dent.
        /// </summary>
        private Hashtable _hashtableOfGearingComb = new Hashtable();
        public EcpTwoTerminalCombDataConverter()
            : base(EcpComponentType.TwoTerminalComb)
        {
        }
        /// <summary>
        /// Builds _leftTable and _rightTable from the first loop of each block's top face. It also
        /// sets the average comb length of each side and counts teeth. Returns false on null input,
        /// on a face index count that differs from the block count, on an empty loop, or when a
        /// side has no tooth at all.
        /// </summary>
        private bool CreateVertexTable(SslSolidData solidData, int[] topFaceIndices)
        {
            if (solidData == null || topFaceIndices == null || topFaceIndices.Length != solidData.NumberOfBlocks)
            {
                return false;
            }
            Vector3dCollection vertices = solidData.Vertices;
            SslFaceData sslFaceData = null;
            NumberCollection numberCollection = null;
            NumberCollection numberCollection2 = null;
            int num = 0;
            int num2 = 0;
            Vector3d v = Vector3d.Zero;
            int num3 = 0;
            Vector3d v2 = Vector3d.Zero;
            Vector3d v3 = Vector3d.Zero;
            double num4 = 0.0;
            double num5 = 0.0;
            DirectionFlag dirFlag = DirectionFlag.Unknown;
            EcpTwoTerminalCombDataConverter.CombCodeType combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Unknown;
            double[] array = new double[2];
            double num6 = 0.0;
            double num7 = 0.0;
            double num8 = 0.0;
            double num9 = 0.0;
            int num10 = 0;
            ArrayList arrayList = null;
            int num11 = 0;
            EcpTwoTerminalCombDataConverter.VertexTableRow[] array2 = null;
            for (int i = 0; i < 2; i++)
            {
                sslFaceData = solidData.Faces[topFaceIndices[i]];
                if (sslFaceData.Loops.Count == 0 || sslFaceData.Loops[0].VertexNumberSet.Count == 0)
                {
                    return false;
                }
                numberCollection = sslFaceData.Loops[0].VertexNumberSet;
                num = numberCollection.Count;
                // Left outlines start at their bottom-left corner and right outlines at their
                // bottom-right corner, so on both sides the walk begins on the base and not in the
                // middle of a tooth.
                numberCollection2 = SortIndices(numberCollection, vertices, (i == 0) ? CornerAlignment.LeftLower : CornerAlignment.RightLower);
                num9 = 0.0;
                num10 = 0;
                arrayList = new ArrayList(num + 2);
                for (int j = 1; j < num; j++)
                {
                    num3 = (int)numberCollection2[j - 1];
                    num2 = (int)numberCollection2[j];
                    v2 = vertices[num3];
                    v = vertices[num2];
                    num4 = System.Math.Abs(v.X - v2.X);
                    num5 = System.Math.Abs(v.Y - v2.Y);
                    // An edge with equal X and Y extent counts as horizontal. Edges are assumed to
                    // be axis-aligned, so the larger extent is taken as the edge length.
                    if (num4 >= num5)
                    {
                        num6 = num4;
                        array[0] = v.Y - this._boundingBoxes[i].Bottom;
                        array[1] = this._boundingBoxes[i].Top - v.Y;
                        // Only horizontal edges clear of the box's top and bottom by more than the
                        // tolerance can be tooth edges. The outer base edges at the box limits
                        // stay Unknown.
                        if (array[0] > DataStateManager.Tolerance && array[1] > DataStateManager.Tolerance)
                        {
                            // A vertical edge followed by an inner horizontal edge starts a new
                            // horizontal run. num10 counts these runs and num9 sums their lengths,
                            // so num8 becomes the mean run length. For example, runs of 10, 10 and
                            // 12 give a comb length of 32 / 3 ≈ 10.67.
                            if (dirFlag == DirectionFlag.ParallelY)
                            {
                                num10++;
                            }
                            num9 += num6;
                            combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Breadth;
                        }
                        else
                        {
                            combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Unknown;
                        }
                        // dirFlag carries over to the next edge, which uses it to see whether the
                        // edge before it was vertical.
                        dirFlag = DirectionFlag.ParallelX;
                    }
                    else
                    {
                        if (num4 < num5)
                        {
                            num6 = num5;
                            dirFlag = DirectionFlag.ParallelY;
                            combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Unknown;
                        }
                    }
                    if (j == 1)
                    {
                        // Placeholder row for the start vertex, so that every real edge has a row
                        // before it in the neighbour check below.
                        arrayList.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow(num3, DirectionFlag.Unknown, 0.0, EcpTwoTerminalCombDataConverter.CombCodeType.Unknown));
                    }
                    arrayList.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow(num2, dirFlag, num6, combCode));
                }
                // Closing edge from the last sorted vertex back to the first one, so the table
                // covers the whole loop.
                v3 = vertices[(int)numberCollection2[num - 1]];
                v = vertices[(int)numberCollection2[0]];
                num4 = System.Math.Abs(v.X - v3.X);
                num5 = System.Math.Abs(v.Y - v3.Y);
                if (num4 >= num5)
                {
                    dirFlag = DirectionFlag.ParallelX;
                    num6 = num4;
                }
                else
                {
                    if (num4 < num5)
                    {
                        dirFlag = DirectionFlag.ParallelY;
                        num6 = num5;
                    }
                }
                arrayList.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow((int)numberCollection2[0], dirFlag, num6, EcpTwoTerminalCombDataConverter.CombCodeType.Unknown));
                // Repeats the edge ending at the second vertex with no direction. It pads the
                // table so that the neighbour check, which runs to Count - 2, can see a row after
                // the closing edge.
                arrayList.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow((int)numberCollection2[1], DirectionFlag.Unknown, 0.0, EcpTwoTerminalCombDataConverter.CombCodeType.Unknown));
                // No inner horizontal run was found, so the face has no teeth and the comb length
                // would be a division by zero.
                if (num10 == 0)
                {
                    return false;
                }
                num8 = num9 / (double)num10;
                num11 = arrayList.Count;
                array2 = new EcpTwoTerminalCombDataConverter.VertexTableRow[num11];
                array2[0] = (EcpTwoTerminalCombDataConverter.VertexTableRow)arrayList[0];
                for (int k = 1; k < num11 - 1; k++)
                {
                    EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow = (EcpTwoTerminalCombDataConverter.VertexTableRow)arrayList[k];
                    if (vertexTableRow.DirFlag == DirectionFlag.ParallelY)
                    {
                        EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow2 = (EcpTwoTerminalCombDataConverter.VertexTableRow)arrayList[k - 1];
                        EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow3 = (EcpTwoTerminalCombDataConverter.VertexTableRow)arrayList[k + 1];
                        // A vertical edge counts as a tooth side or a dent bottom only when both
                        // neighbours are inner horizontal edges.
                        if (vertexTableRow2.DirFlag == DirectionFlag.ParallelX && vertexTableRow3.DirFlag == DirectionFlag.ParallelX && vertexTableRow2.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.Breadth && vertexTableRow3.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.Breadth)
                        {
                            // The sign of the X step decides the kind of edge. On the left block a
                            // step toward -X (num7 < 0) is a tooth tip and is counted. On the
                            // right block a step toward +X is a tooth tip. A zero step leaves the
                            // edge Unknown.
                            num7 = vertices[vertexTableRow3.IndexOfVertex].X - vertices[vertexTableRow.IndexOfVertex].X;
                            if (num7 > 0.0)
                            {
                                if (i == 0)
                                {
                                    vertexTableRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.DentOfLength;
                                }
                                else
                                {
                                    vertexTableRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength;
                                    this._numberOfRightComb++;
                                }
                            }
                            else
                            {
                                if (num7 < 0.0)
                                {
                                    if (i == 0)
                                    {
                                        vertexTableRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength;
                                        this._numberOfLeftComb++;
                                    }
                                    else
                                    {
                                        vertexTableRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.DentOfLength;
                                    }
                                }
                            }
                        }
                    }
                    array2[k] = vertexTableRow;
                }
                array2[num11 - 1] = (EcpTwoTerminalCombDataConverter.VertexTableRow)arrayList[num11 - 1];
                if (i == 0)
                {
                    this._leftTable = array2;
                    this._leftCombLength = num8;
                }
                else
                {
                    this._rightTable = array2;
                    this._rightCombLength = num8;
                }
            }
            return true;
        }
        /// <summary>
        /// Mean of the two sides' comb lengths. Returns 0 until both tables exist.
        /// </summary>
        private double GetCombLength()
        {
            if (this._leftTable == null || this._rightTable == null)
            {
                return 0.0;
            }
            return (this._leftCombLength + this._rightCombLength) / 2.0;
        }
        /// <summary>
        /// Mean length of all tooth-tip edges of both blocks. Each tip is a vertical edge, so its
        /// length is the tooth width in Y. Returns 0 when no tooth was found.
        /// </summary>
        private double GetCombWidth()
        {
            if (this._leftTable == null || this._rightTable == null)
            {
                return 0.0;
            }
            double num = 0.0;
            int num2 = 0;
            EcpTwoTerminalCombDataConverter.VertexTableRow[] leftTable = this._leftTable;
            for (int i = 0; i < leftTable.Length; i++)
            {
                EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow = leftTable[i];
                if (vertexTableRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength)
                {
                    num2++;
                    num += vertexTableRow.Length;
                }
            }
            EcpTwoTerminalCombDataConverter.VertexTableRow[] rightTable = this._rightTable;
            for (int i = 0; i < rightTable.Length; i++)
            {
                EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow2 = rightTable[i];
                if (vertexTableRow2.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength)
                {
                    num2++;
                    num += vertexTableRow2.Length;
                }
            }
            if (num2 == 0)
            {
                return 0.0;
            }
            return num / (double)num2;
        }
        /// <summary>
        /// Only the right block's tooth count is returned. This matches GetOuterStrokeTable, which
        /// draws RepeatCombNumber teeth on the upper block and one more on the lower block.
        /// </summary>
        private int GetNumberOfComb()
        {
            if (this._leftTable == null || this._rightTable == null)
            {
                return 0;
            }
            return this._numberOfRightComb;
        }
        /// <summary>
        /// The base length is the larger of the two block heights in Y.
        /// </summary>
        private double GetBaseLength()
        {
            if (this._leftTable == null || this._rightTable == null)
            {
                return 0.0;
            }
            if (this._boundingBoxes.Count < 2)
            {
                return 0.0;
            }
            BoundingBox3d boundingBox3d = this._boundingBoxes[0];
            double height = boundingBox3d.Height;
            double height2 = this._boundingBoxes[1].Height;
            return System.Math.Max(height, height2);
        }
        /// <summary>
        /// Base width of each side is the box width minus that side's mean comb length. For
        /// example, a width of 30 with a comb length of 10 gives 20. Index 0 is left (lower) and
        /// index 1 is right (upper).
        /// </summary>
        private double[] GetBaseWidth()
        {
            if (this._leftTable == null || this._rightTable == null)
            {
                return new double[2];
            }
            if (this._boundingBoxes.Count < 2)
            {
                return new double[2];
            }
            return new double[]
			{
				this._boundingBoxes[0].Width - this._leftCombLength,
				this._boundingBoxes[1].Width - this._rightCombLength
			};
        }
        /// <summary>
        /// Pairs each left dent with the right tooth whose vertical edge lies strictly inside the
        /// dent's Y span. Needs both vertex tables, so it must run after CreateVertexTable.
        /// </summary>
        private bool CreateGearingCombHashtable(SslSolidData sslSolidData)
        {
            this._hashtableOfGearingComb.Clear();
            if (sslSolidData == null || this._leftTable == null || this._rightTable == null)
            {
                return false;
            }
            int num = this._leftTable.Length;
            int num2 = this._rightTable.Length;
            Vector3dCollection vertices = sslSolidData.Vertices;
            EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow;
            EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow2;
            EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow3;
            EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow4;
            double num3 = 0.0;
            double[] array = new double[2];
            double[] array2 = new double[2];
            for (int i = 1; i < num; i++)
            {
                vertexTableRow3 = this._leftTable[i];
                if (vertexTableRow3.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.DentOfLength)
                {
                    vertexTableRow = this._leftTable[i - 1];
                    array[0] = vertices[vertexTableRow3.IndexOfVertex].Y;
                    array[1] = vertices[vertexTableRow.IndexOfVertex].Y;
                    // Orders the dent's two Y values as min and max, because the outline direction
                    // decides which endpoint comes first.
                    if (array[0] > array[1])
                    {
                        num3 = array[0];
                        array[0] = array[1];
                        array[1] = num3;
                    }
                    for (int j = 1; j < num2; j++)
                    {
                        vertexTableRow4 = this._rightTable[j];
                        if (vertexTableRow4.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength)
                        {
                            vertexTableRow2 = this._rightTable[j - 1];
                            array2[0] = vertices[vertexTableRow2.IndexOfVertex].Y;
                            array2[1] = vertices[vertexTableRow4.IndexOfVertex].Y;
                            if (array2[0] > array[0] && array2[0] < array[1] && array2[1] > array[0] && array2[1] < array[1])
                            {
                                // A second match for the same dent removes the entry. An even
                                // number of matches therefore leaves the dent out, and only an
                                // unambiguous dent-to-tooth pair is usually kept.
                                if (!this._hashtableOfGearingComb.ContainsKey(i))
                                {
                                    this._hashtableOfGearingComb.Add(i, j);
                                }
                                else
                                {
                                    this._hashtableOfGearingComb.Remove(i);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Averages three values over all meshing pairs: [0] upper gap, [1] lower gap, [2] overlap
        /// in X. Returns three zeros when there are no pairs, or when no pair has neighbours far
        /// enough from both table ends.
        /// </summary>
        private double[] GetGapWidth(SslSolidData sslSolidData)
        {
            if (sslSolidData == null || this._leftTable == null || this._rightTable == null || this._hashtableOfGearingComb.Count == 0)
            {
                double[] result;
                result = new double[3];
                return result;
            }
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            int num4 = 0;
            Vector3dCollection vertices = sslSolidData.Vertices;
            Vector3d[] array = new Vector3d[]
			{
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero
			};
            Vector3d[] array2 = new Vector3d[]
			{
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero
			};
            int num5 = 0;
            int num6 = 0;
            IDictionaryEnumerator enumerator = this._hashtableOfGearingComb.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
                num5 = (int)dictionaryEntry.Key;
                // Rows up to index - 2 and up to index + 1 are read, so pairs too close to either
                // end of a table are skipped.
                if (num5 > 1 && num5 < this._leftTable.Length - 1)
                {
                    EcpTwoTerminalCombDataConverter.VertexTableRow vertexTableRow = this._leftTable[num5];
                    array[0] = vertices[vertexTableRow.IndexOfVertex];
                    vertexTableRow = this._leftTable[num5 + 1];
                    array[1] = vertices[vertexTableRow.IndexOfVertex];
                    vertexTableRow = this._leftTable[num5 - 1];
                    array[2] = vertices[vertexTableRow.IndexOfVertex];
                    vertexTableRow = this._leftTable[num5 - 2];
                    array[3] = vertices[vertexTableRow.IndexOfVertex];
                    num6 = (int)dictionaryEntry.Value;
                    if (num6 > 1 && num6 < this._rightTable.Length - 1)
                    {
                        vertexTableRow = this._rightTable[num6 - 1];
                        array2[0] = vertices[vertexTableRow.IndexOfVertex];
                        vertexTableRow = this._rightTable[num6 - 2];
                        array2[1] = vertices[vertexTableRow.IndexOfVertex];
                        vertexTableRow = this._rightTable[num6];
                        array2[2] = vertices[vertexTableRow.IndexOfVertex];
                        vertexTableRow = this._rightTable[num6 + 1];
                        array2[3] = vertices[vertexTableRow.IndexOfVertex];
                        // Upper gap (below the right tooth, as the generator lays it) is the Y
                        // distance from the right tooth-tip end to the vertex before the left dent.
                        // Lower gap is from the left dent end to the vertex before the tooth tip.
                        num += System.Math.Abs(array2[2].Y - array[2].Y);
                        num2 += System.Math.Abs(array[0].Y - array2[0].Y);
                        // Overlap is the X distance from the right tooth's tip to the vertex after
                        // the left dent. The sign is kept, so it is not taken as an absolute
                        // value.
                        num3 += array[1].X - array2[0].X;
                        num4++;
                    }
                }
            }
            if (num4 == 0)
            {
                return new double[3];
            }
            return new double[]
			{
				num / (double)num4,
				num2 / (double)num4,
				num3 / (double)num4
			};
        }
        /// <summary>
        /// For each meshing pair, finds every vertex above or below the dent vertex (left) and the
        /// tooth-tip vertex (right) within the tolerance in X and Y. It averages the Z distances
        /// that exceed the tolerance. [0] is the lower (left) thickness and [1] is the upper
        /// (right) thickness. Returns null when either side has no such vertex.
        /// </summary>
        private double[] GetCombThickness(SslSolidData sslSolidData)
        {
            if (sslSolidData == null || this._leftTable == null || this._rightTable == null || this._hashtableOfGearingComb.Count == 0)
            {
                return new double[2];
            }
            double num = 0.0;
            double num2 = 0.0;
            double[] array;
            array = new double[2];
            int[] array3;
            array3 = new int[2];
            Vector3d[] array4;
            array4 = new Vector3d[]
			{
				Vector3d.Zero,
				Vector3d.Zero
			};
            Vector3dCollection vertices = sslSolidData.Vertices;
            foreach (DictionaryEntry dictionaryEntry in this._hashtableOfGearingComb)
            {
                array4[0] = vertices[this._leftTable[(int)dictionaryEntry.Key].IndexOfVertex];
                array4[1] = vertices[this._rightTable[(int)dictionaryEntry.Value].IndexOfVertex];
                foreach (Vector3d vector3d in vertices)
                {
                    // The scan covers every vertex of the solid, so a vertex of the other block at
                    // the same XY also adds its Z distance.
                    if (System.Math.Abs(array4[0].X - vector3d.X) <= DataStateManager.Tolerance && System.Math.Abs(array4[0].Y - vector3d.Y) <= DataStateManager.Tolerance)
                    {
                        array[0] = System.Math.Abs(array4[0].Z - vector3d.Z);
                        if (array[0] > DataStateManager.Tolerance)
                        {
                            num += array[0];
                            array3[0]++;
                        }
                    }
                    if (System.Math.Abs(array4[1].X - vector3d.X) <= DataStateManager.Tolerance && System.Math.Abs(array4[1].Y - vector3d.Y) <= DataStateManager.Tolerance)
                    {
                        array[1] = System.Math.Abs(array4[1].Z - vector3d.Z);
                        if (array[1] > DataStateManager.Tolerance)
                        {
                            num2 += array[1];
                            array3[1]++;
                        }
                    }
                }
            }
            if (array3[0] == 0 || array3[1] == 0)
            {
                return null;
            }
            return new double[]
			{
				num / (double)array3[0],
				num2 / (double)array3[1]
			};
        }
        internal override EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
        {
            return this.GetOuterStrokeTable(parameter, 0u);
        }
        /// <summary>
        /// Builds the outline strokes of the flat comb shape. blockNumber 1 gives only the lower
        /// block, 2 gives only the upper block, and 0 gives both in one list with continuing
        /// indices. Returns null for a parameter of another type, or when the teeth do not fit into
        /// Length.
        /// </summary>
        internal EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter, uint blockNumber)
        {
            EcpTwoTerminalCombParameter ecpTwoTerminalCombParameter = parameter as EcpTwoTerminalCombParameter;
            if (ecpTwoTerminalCombParameter == null)
            {
                return null;
            }
            // Pitch between two lower teeth, excluding the tooth itself: the gap below an upper
            // tooth, that tooth, and the gap above it.
            double num = ecpTwoTerminalCombParameter.UpperGapWidth + ecpTwoTerminalCombParameter.LowerGapWidth + ecpTwoTerminalCombParameter.CombWidth;
            // Margin left at each end of the lower base after N + 1 lower teeth and N pitches. For
            // example, Length 100, CombWidth 2, both gaps 3 (pitch 8) and N = 5 give (100 - (10 *
            // 5 + 2)) / 2 = 24.
            double num2 = (ecpTwoTerminalCombParameter.Length - ((ecpTwoTerminalCombParameter.CombWidth + num) * (double)ecpTwoTerminalCombParameter.RepeatCombNumber + ecpTwoTerminalCombParameter.CombWidth)) * 0.5;
            if (num2 < 0.0)
            {
                return null;
            }
            EcpDataConverter.StrokeDataCollection strokeDataCollection = new EcpDataConverter.StrokeDataCollection();
            int num3 = 0;
            int num4 = ecpTwoTerminalCombParameter.RepeatCombNumber;
            if (blockNumber == 0u || blockNumber == 1u)
            {
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.LowerWidth));
                // A margin within the tolerance gets no stroke, so no zero-length edge is
                // produced.
                if (System.Math.Abs(num2) > DataStateManager.Tolerance)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusY, num2));
                }
                for (int i = 0; i < num4; i++)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusY, ecpTwoTerminalCombParameter.CombWidth));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusY, num));
                }
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusY, ecpTwoTerminalCombParameter.CombWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                if (System.Math.Abs(num2) > DataStateManager.Tolerance)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusY, num2));
                }
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.LowerWidth));
            }
            // Upper-block indices restart at 0 when that block is drawn on its own, and continue
            // after the lower block's last index for block 0.
            if (blockNumber != 0u)
            {
                num3 = 0;
            }
            else
            {
                num3++;
            }
            if (blockNumber == 0u || blockNumber == 2u)
            {
                // The upper block starts its first tooth one lower tooth and one lower gap above
                // the lower margin. With the numbers above, this is 24 + 2 + 3 = 29.
                if (System.Math.Abs(num2) > DataStateManager.Tolerance)
                {
                    num2 += ecpTwoTerminalCombParameter.CombWidth + ecpTwoTerminalCombParameter.LowerGapWidth;
                }
                else
                {
                    num2 = ecpTwoTerminalCombParameter.CombWidth + ecpTwoTerminalCombParameter.LowerGapWidth;
                }
                // The first upper tooth is drawn before the loop and the last one after it, so the
                // loop runs N - 1 times. The total of upper teeth is N.
                num4--;
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.UpperWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusY, ecpTwoTerminalCombParameter.Length));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.UpperWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusY, num2));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                for (int i = 0; i < num4; i++)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusY, ecpTwoTerminalCombParameter.CombWidth));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusY, num));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                }
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.MinusY, ecpTwoTerminalCombParameter.CombWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(num3++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
            }
            return strokeDataCollection;
        }
        /// <summary>
        /// The steps build on each other: the top faces feed the vertex tables, and the vertex
        /// tables feed the dent-to-tooth pairs. A failure at any step stops the analysis. Debug
        /// output only reads the results.
        /// </summary>
        protected override bool AnalyzeSslSolidData(SslSolidData solidData)
        {
            if (!base.MatchNumberOfBlocks(solidData))
            {
                return false;
            }
            int[] topFaceIndex = this.GetTopFaceIndex(solidData);
            if (topFaceIndex == null)
            {
                return false;
            }
            if (!this.CreateVertexTable(solidData, topFaceIndex))
            {
                return false;
            }
            if (this._debuggingSupporter != null)
            {
                this._debuggingSupporter.DumpString("##### 立体形状の解析結果 #####\n");
                string str = "左櫛歯形状の最上面番号 : \n";
                str = str + "\t" + (topFaceIndex[0] + 1).ToString("d5");
                this._debuggingSupporter.DumpString(str);
                str = "右櫛歯形状の最上面番号 : \n";
                str = str + "\t" + (topFaceIndex[1] + 1).ToString("d5");
                this._debuggingSupporter.DumpString(str);
                int num = 0;
                int num2 = 0;
                Vector3dCollection vertices = solidData.Vertices;
                this._debuggingSupporter.DumpString("左平面テーブル :");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                this._debuggingSupporter.DumpString("\t頂点番号\t方向フラグ\t線分長\t歯コード");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                num = this._leftTable.Length;
                for (int i = 0; i < num; i++)
                {
                    num2 = this._leftTable[i].IndexOfVertex;
                    this._debuggingSupporter.DumpString("\tV[" + (num2 + 1).ToString() + "] = \t" + vertices[num2].ToString() + "\t" + ((uint)this._leftTable[i].DirFlag).ToString() + "\t" + this._leftTable[i].Length.ToString("e") + "\t" + ((uint)this._leftTable[i].CombCode).ToString());
                }
                this._debuggingSupporter.DumpString("\n右平面テーブル :");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                this._debuggingSupporter.DumpString("\t頂点番号\t方向フラグ\t線分長\t歯コード\t");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                num = this._rightTable.Length;
                for (int j = 0; j < num; j++)
                {
                    num2 = this._rightTable[j].IndexOfVertex;
                    this._debuggingSupporter.DumpString("\tV[" + (num2 + 1).ToString() + "] = \t" + vertices[num2].ToString() + "\t" + ((uint)this._rightTable[j].DirFlag).ToString() + "\t" + this._rightTable[j].Length.ToString("e") + "\t" + ((uint)this._rightTable[j].CombCode).ToString());
                }
            }
            if (!this.CreateGearingCombHashtable(solidData))
            {
                return false;
            }
            if (this._debuggingSupporter != null)
            {
                this._debuggingSupporter.DumpString("\n右櫛歯インデックステーブル :");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                this._debuggingSupporter.DumpString("\t左櫛歯 index\t右櫛歯 index");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                foreach (DictionaryEntry dictionaryEntry in this._hashtableOfGearingComb)
                {
                    this._debuggingSupporter.DumpString("\t" + dictionaryEntry.Key.ToString() + "\t" + dictionaryEntry.Value.ToString());
                }
                this._debuggingSupporter.DumpString("");
            }
            return true;
        }
        /// <summary>
        /// Builds a two-block solid from the parameters. The lower block is at the origin and the
        /// upper block is shifted in X. Returns null for null or non-comb parameters, for any empty
        /// bounding box, or when a stroke table cannot be turned into a solid.
        /// </summary>
        internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            foreach (BoundingBox3d current in parameter.BoundingBoxes)
            {
                if (current.IsEmpty)
                {
                    return null;
                }
            }
            EcpTwoTerminalCombParameter ecpTwoTerminalCombParameter = parameter as EcpTwoTerminalCombParameter;
            if (ecpTwoTerminalCombParameter == null)
            {
                return null;
            }
            double thickness = ecpTwoTerminalCombParameter.LowerCombThickness;
            // Both blocks are placed at the larger of the two thicknesses in Z, so their top faces
            // are level.
            double z = System.Math.Max(ecpTwoTerminalCombParameter.LowerCombThickness, ecpTwoTerminalCombParameter.UpperCombThickness);
            EcpDataConverter.StrokeDataCollection outerStrokeTable = this.GetOuterStrokeTable(parameter, 1u);
            SslSolidData sslSolidData = base.AnalyzeStrokeData(outerStrokeTable, new Vector3d(0.0, 0.0, z), thickness);
            outerStrokeTable = this.GetOuterStrokeTable(parameter, 2u);
            // The upper block starts where the lower base and both combs would end, pulled back by
            // the overlap. For example, LowerWidth 20, CombLength 10 and overlap 4 give x = 36.
            double x = ecpTwoTerminalCombParameter.LowerWidth + 2.0 * ecpTwoTerminalCombParameter.CombLength - ecpTwoTerminalCombParameter.OverlappedInitialWidth;
            thickness = ecpTwoTerminalCombParameter.UpperCombThickness;
            SslSolidData sslSolidData2 = base.AnalyzeStrokeData(outerStrokeTable, new Vector3d(x, 0.0, z), thickness);
            if (sslSolidData == null || sslSolidData2 == null)
            {
                return null;
            }
            SslSolidData sslSolidData3 = sslSolidData;
            sslSolidData3.Append(sslSolidData2);
            foreach (SslBlockData current2 in sslSolidData3.Blocks)
            {
                // Density is set on every block after Append, so both blocks get the same value.
                current2.Density = ecpTwoTerminalCombParameter.Density;
            }
            return sslSolidData3;
        }
        /// <summary>
        /// Fills _boundingBoxes in left-then-right order and records which block index is which.
        /// Two blocks whose boxes end at the same Right cannot be told apart, so the method fails.
        /// </summary>
        protected override bool GetBoundingBoxes(SslSolidData solidData)
        {
            if (!base.MatchNumberOfBlocks(solidData))
            {
                return false;
            }
            BoundingBox3d[] array = new BoundingBox3d[]
			{
				solidData.GetBlockOuterBounds(0),
				solidData.GetBlockOuterBounds(1)
			};
            if (array[0].Right < array[1].Right)
            {
                this._leftBlockIndex = 0;
                this._rightBlockIndex = 1;
                this._boundingBoxes.Add(array[0]);
                this._boundingBoxes.Add(array[1]);
            }
            else
            {
                if (array[0].Right > array[1].Right)
                {
                    this._leftBlockIndex = 1;
                    this._rightBlockIndex = 0;
                    this._boundingBoxes.Add(array[1]);
                    this._boundingBoxes.Add(array[0]);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Reads all parameters from the analysis state. An ArgumentOutOfRangeException from a
        /// missing box or block gives null. Density comes from the first block with a non-zero
        /// value and otherwise stays at the parameter's default.
        /// </summary>
        protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
        {
            EcpTwoTerminalCombParameter ecpTwoTerminalCombParameter = new EcpTwoTerminalCombParameter();
            try
            {
                ecpTwoTerminalCombParameter.BoundingBoxes.Add(this._boundingBoxes[0]);
                ecpTwoTerminalCombParameter.BoundingBoxes.Add(this._boundingBoxes[1]);
                ecpTwoTerminalCombParameter.CombLength = this.GetCombLength();
                ecpTwoTerminalCombParameter.CombWidth = this.GetCombWidth();
                ecpTwoTerminalCombParameter.Length = this.GetBaseLength();
                double[] combThickness = this.GetCombThickness(solidData);
                if (combThickness == null)
                {
                    return null;
                }
                ecpTwoTerminalCombParameter.LowerCombThickness = combThickness[0];
                ecpTwoTerminalCombParameter.UpperCombThickness = combThickness[1];
                double[] gapWidth = this.GetGapWidth(solidData);
                ecpTwoTerminalCombParameter.LowerGapWidth = gapWidth[1];
                ecpTwoTerminalCombParameter.UpperGapWidth = gapWidth[0];
                ecpTwoTerminalCombParameter.OverlappedInitialWidth = gapWidth[2];
                double[] baseWidth = this.GetBaseWidth();
                ecpTwoTerminalCombParameter.LowerWidth = baseWidth[0];
                ecpTwoTerminalCombParameter.UpperWidth = baseWidth[1];
                ecpTwoTerminalCombParameter.RepeatCombNumber = this.GetNumberOfComb();
                SslBlockData sslBlockData = solidData.Blocks[0];
                if (sslBlockData.Density != 0.0)
                {
                    ecpTwoTerminalCombParameter.Density = sslBlockData.Density;
                }
                else
                {
                    sslBlockData = solidData.Blocks[1];
                    if (sslBlockData.Density != 0.0)
                    {
                        ecpTwoTerminalCombParameter.Density = sslBlockData.Density;
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            return ecpTwoTerminalCombParameter;
        }
        /// <summary>
        /// For each block, finds the first face whose outer-loop vertices all lie at the block
        /// box's Front Z. Face and vertex numbers in the block data are 1-based, and the returned
        /// face indices are 0-based. Uses _leftBlockIndex and _rightBlockIndex, so GetBoundingBoxes
        /// must have run first. Returns null if either block has no such face.
        /// </summary>
        protected override int[] GetTopFaceIndex(SslSolidData solidData)
        {
            if (!base.MatchNumberOfBlocks(solidData))
            {
                return null;
            }
            bool flag = false;
            SslFaceData sslFaceData = null;
            SslLoopDataCollection sslLoopDataCollection = null;
            NumberCollection numberCollection = null;
            NumberCollection numberCollection2 = null;
            SslBlockData[] array = new SslBlockData[]
			{
				solidData.Blocks[this._leftBlockIndex],
				solidData.Blocks[this._rightBlockIndex]
			};
            double[] array2 = new double[]
			{
				this._boundingBoxes[0].Front,
				this._boundingBoxes[1].Front
			};
            Vector3dCollection vertices = solidData.Vertices;
            Vector3d v = Vector3d.Zero;
            int[] array3 = new int[]
			{
				-1,
				-1
			};
            for (int i = 0; i < 2; i++)
            {
                numberCollection = array[i].FaceNumber;
                IEnumerator enumerator = numberCollection.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        int num = (int)enumerator.Current;
                        sslFaceData = solidData.Faces[num - 1];
                        sslLoopDataCollection = sslFaceData.Loops;
                        if (sslLoopDataCollection.Count > 0)
                        {
                            flag = false;
                            numberCollection2 = sslLoopDataCollection[0].VertexNumberSet;
                            IEnumerator enumerator2 = numberCollection2.GetEnumerator();
                            try
                            {
                                while (enumerator2.MoveNext())
                                {
                                    int num2 = (int)enumerator2.Current;
                                    v = vertices[num2 - 1];
                                    if (System.Math.Abs(v.Z - array2[i]) > DataStateManager.Tolerance)
                                    {
                                        flag = true;
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                IDisposable disposable = enumerator2 as IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                            if (!flag)
                            {
                                array3[i] = num - 1;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable2 = enumerator as IDisposable;
                    if (disposable2 != null)
                    {
                        disposable2.Dispose();
                    }
                }
            }
            if (array3[0] == -1 || array3[1] == -1)
            {
                return null;
            }
            return array3;
        }
        /// <summary>
        /// Clears per-conversion state before the base conversion runs the analysis again. The
        /// tooth counters would otherwise keep growing from the previous call.
        /// </summary>
        public override DataSetBase ConvertFrom(DataSetBase dataSet)
        {
            this._leftBlockIndex = -1;
            this._rightBlockIndex = -1;
            this._numberOfLeftComb = 0;
            this._numberOfRightComb = 0;
            this._leftCombLength = 0.0;
            this._rightCombLength = 0.0;
            return base.ConvertFrom(dataSet);
        }
        /// <summary>
        /// Only solids with exactly two blocks can be converted.
        /// </summary>
        public override int[] ConvertibleNumberOfSslBlocks
        {
            get
            {
                return new int[]
				{
					2
				};
            }
        }
    }
}
