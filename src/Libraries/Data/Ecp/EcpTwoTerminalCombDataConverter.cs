/*
 * Converts between a two-block comb solid and a comb parameter set, in both directions. Analysis
 * orders the blocks by their right edges and finds on each block a face lying on its box front. It
 * walks that face's outline into a table of edges, tags the vertical edges as tooth tips or dents,
 * and then pairs each left dent with the right tooth nested inside it in Y. The measuring methods
 * read those tables, the pair hashtable and the ordered boxes to fill the parameter, so the boxes
 * must be gathered before the faces are searched, and the tables must be built before any
 * measurement. Generation goes the other way: it writes both outlines as chains of axis-aligned
 * strokes and extrudes them into two blocks placed so that their teeth overlap in X.
 */
using System;
using System.Collections;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Keeps one analysis in instance fields: the counters, tables and pairs written while
    /// analysing are what the private Get methods later read, so they reflect only the most recent
    /// solid.
    /// </summary>
    public sealed class EcpTwoTerminalCombDataConverter : EcpDataConverter
    {
        /// <summary>
        /// One outline vertex of a top face with the edge that ends at it: the stroke holds the
        /// vertex index, the edge's axis and its length, and the comb code says what the edge is in
        /// the comb. Being a struct, a row read from an array or ArrayList is a copy, so a changed
        /// code must be written back.
        /// </summary>
        internal struct VertexTableRow
        {
            public StrokeData Stroke;
            /// <summary>
            /// Unknown until classified; set first to Breadth for inner horizontal edges, then
            /// possibly to DentOfLength or ConvexOfLength for vertical edges.
            /// </summary>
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
        /// Breadth marks a horizontal edge lying strictly inside the block's box in Y. DentOfLength
        /// and ConvexOfLength mark a vertical edge between two Breadth edges, told apart by the way
        /// the next edge heads in X. Unknown covers everything else. The debug dump prints these as
        /// their numbers.
        /// </summary>
        internal enum CombCodeType : uint
        {
            Breadth = 1u,
            DentOfLength,
            ConvexOfLength,
            Unknown = 0u
        }
        /// <summary>
        /// Edge table of the block whose box has the smaller right edge; _rightTable holds the
        /// other block's table. Each has the loop's vertex count plus two rows and stays null until
        /// a build succeeds.
        /// </summary>
        private EcpTwoTerminalCombDataConverter.VertexTableRow[] _leftTable;
        private EcpTwoTerminalCombDataConverter.VertexTableRow[] _rightTable;
        /// <summary>
        /// Tooth tips counted while the tables are built; they are only ever incremented, so
        /// ConvertFrom zeroes them before each conversion.
        /// </summary>
        private int _numberOfLeftComb;
        private int _numberOfRightComb;
        /// <summary>
        /// Mean horizontal run length on each side, set by CreateVertexTable.
        /// </summary>
        private double _leftCombLength;
        private double _rightCombLength;
        /// <summary>
        /// Index into solidData.Blocks for each side; -1 until GetBoundingBoxes sets them.
        /// </summary>
        private int _leftBlockIndex = -1;
        private int _rightBlockIndex = -1;
        /// <summary>
        /// Maps the left-table row index of a dent to the right-table row index of the tooth nested
        /// in it, both stored as boxed ints.
        /// </summary>
        private Hashtable _hashtableOfGearingComb = new Hashtable();
        public EcpTwoTerminalCombDataConverter()
            : base(EcpComponentType.TwoTerminalComb)
        {
        }
        /// <summary>
        /// Builds both edge tables from the top faces' first loops, plus each side's mean comb
        /// length. Returns false on null or mismatched input, an empty loop, or a face with no
        /// inner horizontal run. If the right face fails, the left results are already stored.
        /// </summary>
        private bool CreateVertexTable(SslSolidData solidData, int[] topFaceIndices)
        {
            // The face index array needs one entry per block, and only entries 0 and 1 are read.
            if (solidData == null || topFaceIndices == null || topFaceIndices.Length != solidData.NumberOfBlocks)
            {
                return false;
            }
            Vector3dCollection vertices = solidData.Vertices;
            SslFaceData topFace = null;
            NumberCollection loopVertexIndices = null;
            NumberCollection sortedVertexIndices = null;
            int vertexCount = 0;
            int currentVertexIndex = 0;
            Vector3d currentVertex = Vector3d.Zero;
            int previousVertexIndex = 0;
            Vector3d previousVertex = Vector3d.Zero;
            Vector3d lastVertex = Vector3d.Zero;
            double dx = 0.0;
            double dy = 0.0;
            DirectionFlag dirFlag = DirectionFlag.Unknown;
            EcpTwoTerminalCombDataConverter.CombCodeType combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Unknown;
            double[] boxMargins = new double[2];
            double edgeLength = 0.0;
            double xStep = 0.0;
            double combLength = 0.0;
            double runLengthSum = 0.0;
            int runCount = 0;
            ArrayList rows = null;
            int rowCount = 0;
            EcpTwoTerminalCombDataConverter.VertexTableRow[] table = null;
            // i is the side: 0 left and 1 right, matching the order of _boundingBoxes and of the
            // face indices.
            for (int i = 0; i < 2; i++)
            {
                topFace = solidData.Faces[topFaceIndices[i]];
                if (topFace.Loops.Count == 0 || topFace.Loops[0].VertexNumberSet.Count == 0)
                {
                    return false;
                }
                loopVertexIndices = topFace.Loops[0].VertexNumberSet;
                vertexCount = loopVertexIndices.Count;
                // Each side is sorted with its own corner alignment; the X-step sign tests further
                // down rely on the vertex order SortIndices returns.
                sortedVertexIndices = SortIndices(loopVertexIndices, vertices, (i == 0) ? CornerAlignment.LeftLower : CornerAlignment.RightLower);
                runLengthSum = 0.0;
                runCount = 0;
                // The capacity fits exactly the rows added: one leading row, one per remaining
                // vertex and two wrap-around rows, vertexCount + 2 in all.
                rows = new ArrayList(vertexCount + 2);
                for (int j = 1; j < vertexCount; j++)
                {
                    previousVertexIndex = sortedVertexIndices[j - 1];
                    currentVertexIndex = sortedVertexIndices[j];
                    previousVertex = vertices[previousVertexIndex];
                    currentVertex = vertices[currentVertexIndex];
                    dx = System.Math.Abs(currentVertex.X - previousVertex.X);
                    dy = System.Math.Abs(currentVertex.Y - previousVertex.Y);
                    // An edge counts as horizontal when its X change is at least its Y change, so
                    // ties go to X and lengths are axis projections. For example, a step of (3, 1)
                    // is ParallelX with length 3.
                    if (dx >= dy)
                    {
                        edgeLength = dx;
                        // These are the distances from the edge's end vertex to the box bottom and
                        // top. Both must exceed tolerance, so edges on the outer bottom or top
                        // side never become Breadth.
                        boxMargins[0] = currentVertex.Y - this._boundingBoxes[i].Bottom;
                        boxMargins[1] = this._boundingBoxes[i].Top - currentVertex.Y;
                        if (boxMargins[0] > DataStateManager.Tolerance && boxMargins[1] > DataStateManager.Tolerance)
                        {
                            // A vertical edge followed by an inner horizontal edge starts a new
                            // horizontal run. runCount counts these runs and runLengthSum sums their
                            // lengths, so combLength becomes the mean run length. For example, runs of 10,
                            // 10 and 12 give a comb length of 32 / 3 ≈ 10.67.
                            if (dirFlag == DirectionFlag.ParallelY)
                            {
                                runCount++;
                            }
                            runLengthSum += edgeLength;
                            combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Breadth;
                        }
                        else
                        {
                            combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Unknown;
                        }
                        // dirFlag outlives the iteration; the next edge reads it to tell whether a
                        // vertical edge came just before.
                        dirFlag = DirectionFlag.ParallelX;
                    }
                    else
                    {
                        if (dx < dy)
                        {
                            edgeLength = dy;
                            dirFlag = DirectionFlag.ParallelY;
                            combCode = EcpTwoTerminalCombDataConverter.CombCodeType.Unknown;
                        }
                    }
                    // The walk's first vertex gets a leading row with no edge, so that row k
                    // always holds the edge ending at its vertex.
                    if (j == 1)
                    {
                        rows.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow(previousVertexIndex, DirectionFlag.Unknown, 0.0, EcpTwoTerminalCombDataConverter.CombCodeType.Unknown));
                    }
                    rows.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow(currentVertexIndex, dirFlag, edgeLength, combCode));
                }
                // The closing edge runs from the last sorted vertex back to the first one; it is
                // classed by axis only and is never Breadth.
                lastVertex = vertices[sortedVertexIndices[vertexCount - 1]];
                currentVertex = vertices[sortedVertexIndices[0]];
                dx = System.Math.Abs(currentVertex.X - lastVertex.X);
                dy = System.Math.Abs(currentVertex.Y - lastVertex.Y);
                if (dx >= dy)
                {
                    dirFlag = DirectionFlag.ParallelX;
                    edgeLength = dx;
                }
                else
                {
                    if (dx < dy)
                    {
                        dirFlag = DirectionFlag.ParallelY;
                        edgeLength = dy;
                    }
                }
                // Two wrap-around rows repeat the first two vertices, so the last real edge has a
                // next row in the classification pass. The final row carries no edge.
                rows.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow(sortedVertexIndices[0], dirFlag, edgeLength, EcpTwoTerminalCombDataConverter.CombCodeType.Unknown));
                rows.Add(new EcpTwoTerminalCombDataConverter.VertexTableRow(sortedVertexIndices[1], DirectionFlag.Unknown, 0.0, EcpTwoTerminalCombDataConverter.CombCodeType.Unknown));
                // A face without any inner horizontal run has no teeth, and the mean below would
                // divide by zero.
                if (runCount == 0)
                {
                    return false;
                }
                combLength = runLengthSum / (double)runCount;
                rowCount = rows.Count;
                table = new EcpTwoTerminalCombDataConverter.VertexTableRow[rowCount];
                // The first and last rows are copied unchanged, since each lacks a neighbour on
                // one side.
                table[0] = (EcpTwoTerminalCombDataConverter.VertexTableRow)rows[0];
                for (int k = 1; k < rowCount - 1; k++)
                {
                    // currentRow is a copy. Neighbours are read from rows, which still hold the
                    // first-pass codes, so a code set here never changes another row's test.
                    EcpTwoTerminalCombDataConverter.VertexTableRow currentRow = (EcpTwoTerminalCombDataConverter.VertexTableRow)rows[k];
                    if (currentRow.DirFlag == DirectionFlag.ParallelY)
                    {
                        EcpTwoTerminalCombDataConverter.VertexTableRow previousRow = (EcpTwoTerminalCombDataConverter.VertexTableRow)rows[k - 1];
                        EcpTwoTerminalCombDataConverter.VertexTableRow nextRow = (EcpTwoTerminalCombDataConverter.VertexTableRow)rows[k + 1];
                        // Only a vertical edge joining two inner horizontal edges can be a tooth
                        // tip or a dent side.
                        if (previousRow.DirFlag == DirectionFlag.ParallelX && nextRow.DirFlag == DirectionFlag.ParallelX && previousRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.Breadth && nextRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.Breadth)
                        {
                            // The sign of the X step decides the kind of edge. On the left block a
                            // step toward -X (xStep < 0) is a tooth tip and is counted. On the
                            // right block a step toward +X is a tooth tip. A zero step leaves the
                            // edge Unknown.
                            xStep = vertices[nextRow.IndexOfVertex].X - vertices[currentRow.IndexOfVertex].X;
                            if (xStep > 0.0)
                            {
                                if (i == 0)
                                {
                                    currentRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.DentOfLength;
                                }
                                else
                                {
                                    currentRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength;
                                    this._numberOfRightComb++;
                                }
                            }
                            else
                            {
                                if (xStep < 0.0)
                                {
                                    if (i == 0)
                                    {
                                        currentRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength;
                                        this._numberOfLeftComb++;
                                    }
                                    else
                                    {
                                        currentRow.CombCode = EcpTwoTerminalCombDataConverter.CombCodeType.DentOfLength;
                                    }
                                }
                            }
                        }
                    }
                    table[k] = currentRow;
                }
                table[rowCount - 1] = (EcpTwoTerminalCombDataConverter.VertexTableRow)rows[rowCount - 1];
                if (i == 0)
                {
                    this._leftTable = table;
                    this._leftCombLength = combLength;
                }
                else
                {
                    this._rightTable = table;
                    this._rightCombLength = combLength;
                }
            }
            return true;
        }
        /// <summary>
        /// Averages the two sides' mean run lengths; for example, 10 and 12 give 11. Returns 0
        /// until both tables exist.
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
        /// Averages the Y length of every ConvexOfLength row in both tables, so the tip edges of
        /// both sides count together. For example, tips of 4, 4 and 5 give 13 / 3 ≈ 4.33. Returns 0
        /// without tables or tips.
        /// </summary>
        private double GetCombWidth()
        {
            if (this._leftTable == null || this._rightTable == null)
            {
                return 0.0;
            }
            double tipLengthSum = 0.0;
            int tipCount = 0;
            EcpTwoTerminalCombDataConverter.VertexTableRow[] leftTable = this._leftTable;
            for (int i = 0; i < leftTable.Length; i++)
            {
                EcpTwoTerminalCombDataConverter.VertexTableRow leftRow = leftTable[i];
                if (leftRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength)
                {
                    tipCount++;
                    tipLengthSum += leftRow.Length;
                }
            }
            EcpTwoTerminalCombDataConverter.VertexTableRow[] rightTable = this._rightTable;
            for (int i = 0; i < rightTable.Length; i++)
            {
                EcpTwoTerminalCombDataConverter.VertexTableRow rightRow = rightTable[i];
                if (rightRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength)
                {
                    tipCount++;
                    tipLengthSum += rightRow.Length;
                }
            }
            if (tipCount == 0)
            {
                return 0.0;
            }
            return tipLengthSum / (double)tipCount;
        }
        /// <summary>
        /// Returns only the right count. GetOuterStrokeTable gives the second block
        /// RepeatCombNumber teeth and the first block one more, so the right side's count is the
        /// one that matches the parameter.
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
        /// Takes the larger of the two ordered boxes' Height. Returns 0 without tables or with
        /// fewer than two boxes.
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
            BoundingBox3d leftBox = this._boundingBoxes[0];
            double leftHeight = leftBox.Height;
            double rightHeight = this._boundingBoxes[1].Height;
            return System.Math.Max(leftHeight, rightHeight);
        }
        /// <summary>
        /// Each box's Width less that side's mean comb length, left first. For example, a left
        /// width of 50 and a comb length of 30 give 20, the LowerWidth that GetOuterStrokeTable
        /// extends by a 30-long tooth. Falls back to two zeros.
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
        /// For each left dent row, takes the Y span of that vertical edge, from the previous row's
        /// vertex to its own. It pairs the dent with right tip edges whose two ends both lie
        /// strictly inside that span. For example, a dent from Y 10 to 22 pairs with a tip from 12
        /// to 16 but not with one from 10 to 16.
        /// </summary>
        private bool CreateGearingCombHashtable(SslSolidData sslSolidData)
        {
            // Cleared first, so pairs from an earlier solid are gone even when the method returns
            // false.
            this._hashtableOfGearingComb.Clear();
            if (sslSolidData == null || this._leftTable == null || this._rightTable == null)
            {
                return false;
            }
            int leftRowCount = this._leftTable.Length;
            int rightRowCount = this._rightTable.Length;
            Vector3dCollection vertices = sslSolidData.Vertices;
            EcpTwoTerminalCombDataConverter.VertexTableRow previousLeftRow;
            EcpTwoTerminalCombDataConverter.VertexTableRow previousRightRow;
            EcpTwoTerminalCombDataConverter.VertexTableRow dentRow;
            EcpTwoTerminalCombDataConverter.VertexTableRow toothRow;
            double swapY = 0.0;
            double[] dentYSpan = new double[2];
            double[] toothYSpan = new double[2];
            for (int i = 1; i < leftRowCount; i++)
            {
                dentRow = this._leftTable[i];
                if (dentRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.DentOfLength)
                {
                    previousLeftRow = this._leftTable[i - 1];
                    dentYSpan[0] = vertices[dentRow.IndexOfVertex].Y;
                    dentYSpan[1] = vertices[previousLeftRow.IndexOfVertex].Y;
                    // The dent span is ordered low to high so the open-interval test works
                    // whichever way the edge was walked.
                    if (dentYSpan[0] > dentYSpan[1])
                    {
                        swapY = dentYSpan[0];
                        dentYSpan[0] = dentYSpan[1];
                        dentYSpan[1] = swapY;
                    }
                    for (int j = 1; j < rightRowCount; j++)
                    {
                        toothRow = this._rightTable[j];
                        if (toothRow.CombCode == EcpTwoTerminalCombDataConverter.CombCodeType.ConvexOfLength)
                        {
                            previousRightRow = this._rightTable[j - 1];
                            toothYSpan[0] = vertices[previousRightRow.IndexOfVertex].Y;
                            toothYSpan[1] = vertices[toothRow.IndexOfVertex].Y;
                            // Both tooth ends are tested against the same open interval, so their
                            // order does not matter.
                            if (toothYSpan[0] > dentYSpan[0] && toothYSpan[0] < dentYSpan[1] && toothYSpan[1] > dentYSpan[0] && toothYSpan[1] < dentYSpan[1])
                            {
                                // A second tooth inside the same dent removes the entry, so a dent
                                // holding two teeth yields no pair; a third tooth would add the
                                // entry back with that tooth.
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
            // Also returns zeros when the pair table is empty.
            if (sslSolidData == null || this._leftTable == null || this._rightTable == null || this._hashtableOfGearingComb.Count == 0)
            {
                double[] result = new double[3];
                return result;
            }
            double upperGapSum = 0.0;
            double lowerGapSum = 0.0;
            double overlapSum = 0.0;
            int pairCount = 0;
            Vector3dCollection vertices = sslSolidData.Vertices;
            Vector3d[] dentVertices = new Vector3d[]
			{
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero
			};
            Vector3d[] toothVertices = new Vector3d[]
			{
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero,
				Vector3d.Zero
			};
            int dentRowIndex = 0;
            int toothRowIndex = 0;
            IDictionaryEnumerator enumerator = this._hashtableOfGearingComb.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DictionaryEntry pair = (DictionaryEntry)enumerator.Current;
                dentRowIndex = (int)pair.Key;
                // Two rows before and one row after each index are read, so pairs whose row sits
                // near a table end are skipped and not counted.
                if (dentRowIndex > 1 && dentRowIndex < this._leftTable.Length - 1)
                {
                    EcpTwoTerminalCombDataConverter.VertexTableRow row = this._leftTable[dentRowIndex];
                    dentVertices[0] = vertices[row.IndexOfVertex];
                    row = this._leftTable[dentRowIndex + 1];
                    dentVertices[1] = vertices[row.IndexOfVertex];
                    row = this._leftTable[dentRowIndex - 1];
                    dentVertices[2] = vertices[row.IndexOfVertex];
                    row = this._leftTable[dentRowIndex - 2];
                    dentVertices[3] = vertices[row.IndexOfVertex];
                    toothRowIndex = (int)pair.Value;
                    if (toothRowIndex > 1 && toothRowIndex < this._rightTable.Length - 1)
                    {
                        row = this._rightTable[toothRowIndex - 1];
                        toothVertices[0] = vertices[row.IndexOfVertex];
                        row = this._rightTable[toothRowIndex - 2];
                        toothVertices[1] = vertices[row.IndexOfVertex];
                        row = this._rightTable[toothRowIndex];
                        toothVertices[2] = vertices[row.IndexOfVertex];
                        row = this._rightTable[toothRowIndex + 1];
                        toothVertices[3] = vertices[row.IndexOfVertex];
                        // Upper gap (below the right tooth, as the generator lays it) is the Y
                        // distance from the right tooth-tip end to the vertex before the left dent.
                        // Lower gap is from the left dent end to the vertex before the tooth tip.
                        upperGapSum += System.Math.Abs(toothVertices[2].Y - dentVertices[2].Y);
                        lowerGapSum += System.Math.Abs(dentVertices[0].Y - toothVertices[0].Y);
                        // Overlap is the X at the end of the horizontal edge after the dent, less
                        // the X of the right tip edge's first vertex. With left tips at X 50 and
                        // right tips at X 40 this gives 10.
                        overlapSum += dentVertices[1].X - toothVertices[0].X;
                        pairCount++;
                    }
                }
            }
            // pairCount stays 0 when every pair sat near a table end.
            if (pairCount == 0)
            {
                return new double[3];
            }
            return new double[]
			{
				upperGapSum / (double)pairCount,
				lowerGapSum / (double)pairCount,
				overlapSum / (double)pairCount
			};
        }
        /// <summary>
        /// Every vertex sharing the dent vertex's X and Y within tolerance, but at another Z, adds
        /// its Z distance to the lower sum; the same test around the tooth vertex feeds the upper
        /// sum. For example, a top at Z 5 and one vertex below at Z 3 add 2. Returns two zeros
        /// without pairs and null when either side found nothing.
        /// </summary>
        private double[] GetCombThickness(SslSolidData sslSolidData)
        {
            if (sslSolidData == null || this._leftTable == null || this._rightTable == null || this._hashtableOfGearingComb.Count == 0)
            {
                return new double[2];
            }
            double lowerThicknessSum = 0.0;
            double upperThicknessSum = 0.0;
            double[] zDistances = new double[2];
            int[] sampleCounts = new int[2];
            Vector3d[] pairVertices = new Vector3d[]
			{
				Vector3d.Zero,
				Vector3d.Zero
			};
            Vector3dCollection vertices = sslSolidData.Vertices;
            foreach (DictionaryEntry pair in this._hashtableOfGearingComb)
            {
                pairVertices[0] = vertices[this._leftTable[(int)pair.Key].IndexOfVertex];
                pairVertices[1] = vertices[this._rightTable[(int)pair.Value].IndexOfVertex];
                // All vertices are scanned for each pair. The paired vertex itself adds nothing,
                // because its Z distance is within tolerance.
                foreach (Vector3d vertex in vertices)
                {
                    if (System.Math.Abs(pairVertices[0].X - vertex.X) <= DataStateManager.Tolerance && System.Math.Abs(pairVertices[0].Y - vertex.Y) <= DataStateManager.Tolerance)
                    {
                        zDistances[0] = System.Math.Abs(pairVertices[0].Z - vertex.Z);
                        if (zDistances[0] > DataStateManager.Tolerance)
                        {
                            lowerThicknessSum += zDistances[0];
                            sampleCounts[0]++;
                        }
                    }
                    if (System.Math.Abs(pairVertices[1].X - vertex.X) <= DataStateManager.Tolerance && System.Math.Abs(pairVertices[1].Y - vertex.Y) <= DataStateManager.Tolerance)
                    {
                        zDistances[1] = System.Math.Abs(pairVertices[1].Z - vertex.Z);
                        if (zDistances[1] > DataStateManager.Tolerance)
                        {
                            upperThicknessSum += zDistances[1];
                            sampleCounts[1]++;
                        }
                    }
                }
            }
            // Null rather than zeros, so GetComponentParameter treats the solid as not
            // convertible.
            if (sampleCounts[0] == 0 || sampleCounts[1] == 0)
            {
                return null;
            }
            return new double[]
			{
				lowerThicknessSum / (double)sampleCounts[0],
				upperThicknessSum / (double)sampleCounts[1]
			};
        }
        /// <summary>
        /// Block 0 means both outlines in one collection.
        /// </summary>
        internal override EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
        {
            return this.GetOuterStrokeTable(parameter, 0u);
        }
        /// <summary>
        /// Block 1 yields the left outline, block 2 the right one, and block 0 both in sequence
        /// with continuing vertex indices. Returns null for another parameter type or when the
        /// teeth do not fit in Length.
        /// </summary>
        internal EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter, uint blockNumber)
        {
            EcpTwoTerminalCombParameter ecpTwoTerminalCombParameter = parameter as EcpTwoTerminalCombParameter;
            if (ecpTwoTerminalCombParameter == null)
            {
                return null;
            }
            // This is the Y pitch between neighbouring left teeth: a gap on each side of one right
            // tooth, plus that tooth.
            double toothSpacing = ecpTwoTerminalCombParameter.UpperGapWidth + ecpTwoTerminalCombParameter.LowerGapWidth + ecpTwoTerminalCombParameter.CombWidth;
            // The margin is half of what is left of Length after R repeats of tooth plus spacing
            // and one extra tooth. For example, Length 100, CombWidth 4 and gaps of 2 and 2 give a
            // spacing of 8; with R 5 the teeth take 5 × 12 + 4 = 64, so the margin is 18. A
            // negative margin means the teeth overflow.
            double margin = (ecpTwoTerminalCombParameter.Length - ((ecpTwoTerminalCombParameter.CombWidth + toothSpacing) * (double)ecpTwoTerminalCombParameter.RepeatCombNumber + ecpTwoTerminalCombParameter.CombWidth)) * 0.5;
            if (margin < 0.0)
            {
                return null;
            }
            EcpDataConverter.StrokeDataCollection strokeDataCollection = new EcpDataConverter.StrokeDataCollection();
            int vertexIndex = 0;
            int repeatCount = ecpTwoTerminalCombParameter.RepeatCombNumber;
            if (blockNumber == 0u || blockNumber == 1u)
            {
                // The left outline runs out along the base bottom, up the margin, through R teeth
                // of out, up, back and up a spacing, then a last tooth, the top margin and back
                // along the base top: R + 1 teeth in all. Margin strokes are dropped when the
                // margin is within tolerance of 0.
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.LowerWidth));
                if (System.Math.Abs(margin) > DataStateManager.Tolerance)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusY, margin));
                }
                for (int i = 0; i < repeatCount; i++)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusY, ecpTwoTerminalCombParameter.CombWidth));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusY, toothSpacing));
                }
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusY, ecpTwoTerminalCombParameter.CombWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                if (System.Math.Abs(margin) > DataStateManager.Tolerance)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusY, margin));
                }
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.LowerWidth));
            }
            // For block 0 the right outline continues the numbering. The final left stroke used
            // vertexIndex without advancing it, hence the increment. Any other block restarts at
            // 0.
            if (blockNumber != 0u)
            {
                vertexIndex = 0;
            }
            else
            {
                vertexIndex++;
            }
            if (blockNumber == 0u || blockNumber == 2u)
            {
                if (System.Math.Abs(margin) > DataStateManager.Tolerance)
                {
                    // The right outline's first drop from its top is the left margin plus one left
                    // tooth and one lower gap; for example, 18 + 4 + 2 = 24. When the margin is
                    // near 0, only the tooth and gap are used.
                    margin += ecpTwoTerminalCombParameter.CombWidth + ecpTwoTerminalCombParameter.LowerGapWidth;
                }
                else
                {
                    margin = ecpTwoTerminalCombParameter.CombWidth + ecpTwoTerminalCombParameter.LowerGapWidth;
                }
                // The first right tooth opens before the loop and the last one closes after it, so
                // the loop runs R − 1 times and the right outline has R teeth.
                repeatCount--;
                // The right outline runs along its base bottom, up the full Length, back along its
                // top, down to the first tooth, then through teeth pointing in −X.
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.UpperWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusY, ecpTwoTerminalCombParameter.Length));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.UpperWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusY, margin));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                for (int i = 0; i < repeatCount; i++)
                {
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusY, ecpTwoTerminalCombParameter.CombWidth));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusY, toothSpacing));
                    strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusX, ecpTwoTerminalCombParameter.CombLength));
                }
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.MinusY, ecpTwoTerminalCombParameter.CombWidth));
                strokeDataCollection.Add(new EcpDataConverter.StrokeData(vertexIndex++, DirectionFlag.PlusX, ecpTwoTerminalCombParameter.CombLength));
            }
            return strokeDataCollection;
        }
        /// <summary>
        /// Runs the steps in dependency order: top faces, then edge tables, then pairs, returning
        /// false at the first failure. When a debugging supporter is set, it dumps the face
        /// numbers, both tables and the pairs, with numbers printed 1-based and flags and codes
        /// printed as integers.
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
                string message = "左櫛歯形状の最上面番号 : \n";
                message = message + "\t" + (topFaceIndex[0] + 1).ToString("d5");
                this._debuggingSupporter.DumpString(message);
                message = "右櫛歯形状の最上面番号 : \n";
                message = message + "\t" + (topFaceIndex[1] + 1).ToString("d5");
                this._debuggingSupporter.DumpString(message);
                int rowCount = 0;
                int vertexIndex = 0;
                Vector3dCollection vertices = solidData.Vertices;
                this._debuggingSupporter.DumpString("左平面テーブル :");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                this._debuggingSupporter.DumpString("\t頂点番号\t方向フラグ\t線分長\t歯コード");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                rowCount = this._leftTable.Length;
                for (int i = 0; i < rowCount; i++)
                {
                    vertexIndex = this._leftTable[i].IndexOfVertex;
                    this._debuggingSupporter.DumpString("\tV[" + (vertexIndex + 1).ToString() + "] = \t" + vertices[vertexIndex].ToString() + "\t" + ((uint)this._leftTable[i].DirFlag).ToString() + "\t" + this._leftTable[i].Length.ToString("e") + "\t" + ((uint)this._leftTable[i].CombCode).ToString());
                }
                this._debuggingSupporter.DumpString("\n右平面テーブル :");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                this._debuggingSupporter.DumpString("\t頂点番号\t方向フラグ\t線分長\t歯コード\t");
                this._debuggingSupporter.DumpString("\t" + DebuggingSupporter.SecondParagraphString);
                rowCount = this._rightTable.Length;
                for (int j = 0; j < rowCount; j++)
                {
                    vertexIndex = this._rightTable[j].IndexOfVertex;
                    this._debuggingSupporter.DumpString("\tV[" + (vertexIndex + 1).ToString() + "] = \t" + vertices[vertexIndex].ToString() + "\t" + ((uint)this._rightTable[j].DirFlag).ToString() + "\t" + this._rightTable[j].Length.ToString("e") + "\t" + ((uint)this._rightTable[j].CombCode).ToString());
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
                foreach (DictionaryEntry pair in this._hashtableOfGearingComb)
                {
                    this._debuggingSupporter.DumpString("\t" + pair.Key.ToString() + "\t" + pair.Value.ToString());
                }
                this._debuggingSupporter.DumpString("");
            }
            return true;
        }
        /// <summary>
        /// Extrudes the left outline at the origin with the lower thickness and the right one
        /// shifted in X with the upper thickness. It then appends the right solid to the left and
        /// sets Density on each block. Returns null for a missing or other-typed parameter, any
        /// empty bounding box, or a failed extrusion.
        /// </summary>
        internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            foreach (BoundingBox3d boundingBox in parameter.BoundingBoxes)
            {
                if (boundingBox.IsEmpty)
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
            // Both outlines get the same Z offset, the larger of the two thicknesses.
            double z = System.Math.Max(ecpTwoTerminalCombParameter.LowerCombThickness, ecpTwoTerminalCombParameter.UpperCombThickness);
            EcpDataConverter.StrokeDataCollection outerStrokeTable = this.GetOuterStrokeTable(parameter, 1u);
            SslSolidData lowerSolid = base.AnalyzeStrokeData(outerStrokeTable, new Vector3d(0.0, 0.0, z), thickness);
            outerStrokeTable = this.GetOuterStrokeTable(parameter, 2u);
            // The right base starts at LowerWidth + 2 × CombLength − overlap, so its tips,
            // CombLength further left, reach past the left tips by the overlap. For example,
            // LowerWidth 20, CombLength 30 and overlap 10 put the right base at 70, the right tips
            // at 40 and the left tips at 50.
            double x = ecpTwoTerminalCombParameter.LowerWidth + 2.0 * ecpTwoTerminalCombParameter.CombLength - ecpTwoTerminalCombParameter.OverlappedInitialWidth;
            thickness = ecpTwoTerminalCombParameter.UpperCombThickness;
            SslSolidData upperSolid = base.AnalyzeStrokeData(outerStrokeTable, new Vector3d(x, 0.0, z), thickness);
            if (lowerSolid == null || upperSolid == null)
            {
                return null;
            }
            // lowerSolid itself becomes the result; the right solid's data is appended to it.
            SslSolidData combinedSolid = lowerSolid;
            combinedSolid.Append(upperSolid);
            foreach (SslBlockData block in combinedSolid.Blocks)
            {
                block.Density = ecpTwoTerminalCombParameter.Density;
            }
            return combinedSolid;
        }
        /// <summary>
        /// The block whose box has the smaller right edge is the left one. The boxes go into
        /// _boundingBoxes left first; equal right edges cannot be told apart and return false.
        /// </summary>
        protected override bool GetBoundingBoxes(SslSolidData solidData)
        {
            if (!base.MatchNumberOfBlocks(solidData))
            {
                return false;
            }
            BoundingBox3d[] blockBoxes = new BoundingBox3d[]
			{
				solidData.GetBlockOuterBounds(0),
				solidData.GetBlockOuterBounds(1)
			};
            if (blockBoxes[0].Right < blockBoxes[1].Right)
            {
                this._leftBlockIndex = 0;
                this._rightBlockIndex = 1;
                this._boundingBoxes.Add(blockBoxes[0]);
                this._boundingBoxes.Add(blockBoxes[1]);
            }
            else
            {
                if (blockBoxes[0].Right > blockBoxes[1].Right)
                {
                    this._leftBlockIndex = 1;
                    this._rightBlockIndex = 0;
                    this._boundingBoxes.Add(blockBoxes[1]);
                    this._boundingBoxes.Add(blockBoxes[0]);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Needs the boxes, tables and pairs left by analysis. Returns null when the thickness
        /// cannot be measured or when any lookup throws ArgumentOutOfRangeException.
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
                // Element 0 is the upper gap, element 1 the lower gap and element 2 the overlap.
                double[] gapWidth = this.GetGapWidth(solidData);
                ecpTwoTerminalCombParameter.LowerGapWidth = gapWidth[1];
                ecpTwoTerminalCombParameter.UpperGapWidth = gapWidth[0];
                ecpTwoTerminalCombParameter.OverlappedInitialWidth = gapWidth[2];
                double[] baseWidth = this.GetBaseWidth();
                ecpTwoTerminalCombParameter.LowerWidth = baseWidth[0];
                ecpTwoTerminalCombParameter.UpperWidth = baseWidth[1];
                ecpTwoTerminalCombParameter.RepeatCombNumber = this.GetNumberOfComb();
                // Density comes from the first raw block with a nonzero value; if both are zero,
                // the parameter keeps its own default.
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
        /// For each side, picks the block's first face whose first loop has every vertex at the
        /// box's Front Z within tolerance. It reads the block indices and boxes set by
        /// GetBoundingBoxes. Face and vertex numbers here are 1-based, while the returned indices
        /// are 0-based. Returns null if either side has no such face.
        /// </summary>
        protected override int[] GetTopFaceIndex(SslSolidData solidData)
        {
            if (!base.MatchNumberOfBlocks(solidData))
            {
                return null;
            }
            bool hasVertexOffFront = false;
            SslFaceData face = null;
            SslLoopDataCollection loops = null;
            NumberCollection faceNumbers = null;
            NumberCollection loopVertexNumbers = null;
            SslBlockData[] blocks = new SslBlockData[]
			{
				solidData.Blocks[this._leftBlockIndex],
				solidData.Blocks[this._rightBlockIndex]
			};
            double[] frontZ = new double[]
			{
				this._boundingBoxes[0].Front,
				this._boundingBoxes[1].Front
			};
            Vector3dCollection vertices = solidData.Vertices;
            Vector3d vertex = Vector3d.Zero;
            int[] topFaceIndices = new int[]
			{
				-1,
				-1
			};
            for (int i = 0; i < 2; i++)
            {
                faceNumbers = blocks[i].FaceNumber;
                IEnumerator faceEnumerator = faceNumbers.GetEnumerator();
                try
                {
                    while (faceEnumerator.MoveNext())
                    {
                        int faceNumber = (int)faceEnumerator.Current;
                        face = solidData.Faces[faceNumber - 1];
                        loops = face.Loops;
                        if (loops.Count > 0)
                        {
                            // Reset for each face; a single vertex off the plane rejects the face.
                            hasVertexOffFront = false;
                            loopVertexNumbers = loops[0].VertexNumberSet;
                            IEnumerator vertexEnumerator = loopVertexNumbers.GetEnumerator();
                            try
                            {
                                while (vertexEnumerator.MoveNext())
                                {
                                    int vertexNumber = (int)vertexEnumerator.Current;
                                    vertex = vertices[vertexNumber - 1];
                                    if (System.Math.Abs(vertex.Z - frontZ[i]) > DataStateManager.Tolerance)
                                    {
                                        hasVertexOffFront = true;
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                IDisposable disposableVertexEnumerator = vertexEnumerator as IDisposable;
                                if (disposableVertexEnumerator != null)
                                {
                                    disposableVertexEnumerator.Dispose();
                                }
                            }
                            if (!hasVertexOffFront)
                            {
                                // The first qualifying face wins, and the rest of the block's
                                // faces are not examined.
                                topFaceIndices[i] = faceNumber - 1;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposableFaceEnumerator = faceEnumerator as IDisposable;
                    if (disposableFaceEnumerator != null)
                    {
                        disposableFaceEnumerator.Dispose();
                    }
                }
            }
            if (topFaceIndices[0] == -1 || topFaceIndices[1] == -1)
            {
                return null;
            }
            return topFaceIndices;
        }
        /// <summary>
        /// Zeroes the counters, comb lengths and block indices before the base conversion. The
        /// counters are incremented during table building and would otherwise add to the previous
        /// solid's counts.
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
        /// Two is the only block count listed.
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
