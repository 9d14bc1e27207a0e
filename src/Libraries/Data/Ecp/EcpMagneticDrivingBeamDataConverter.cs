/*
 * Converts a magnetic driving beam between its shape parameters and a three-block SSL solid: a
 * coil layer on top of a first cantilever layer on top of a stepped second layer. In the forward
 * direction, CreateSolidData draws each block's outline as axis-aligned strokes through
 * GetOuterStrokeTable, extrudes the outlines into stacked solids and sets the layer material
 * values. In the reverse direction, ConvertFrom clears the per-solid state and hands off to the
 * base class. The overrides then feed one another through fields: GetBoundingBoxes must run first
 * to fill the block indexes, _boundingBoxes and _cantileverBox. GetTopFaceIndex and
 * AnalyzeSslSolidData come next and build _coilStrokeTable, and GetComponentParameter comes last,
 * turning stroke position codes back into coil dimensions.
 */
using System;
using System.Collections;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// The per-solid fields below are filled by the reverse-conversion overrides and cleared by
	/// ConvertFrom; the forward path, CreateSolidData, uses none of them.
	/// </summary>
	public sealed class EcpMagneticDrivingBeamDataConverter : EcpDataConverter
	{
		/// <summary>
		/// One edge of the coil's top-face loop: the stroke ending at IndexOfVertex, its
		/// across-line offset (StrokeCenterPos), its midpoint along the line (StrokeSymmetryPos)
		/// and the position code assigned after sorting. Because it is a struct, a copy taken out
		/// of an ArrayList must be written back after it is changed.
		/// </summary>
		internal struct CoilStrokeTableRow
		{
			internal StrokeData Stroke;
			internal double StrokeCenterPos;
			internal double StrokeSymmetryPos;
			/// <summary>
			/// 1–6 and 101–106 mark left and right X-parallel edges, 6 and 7 the centred top pair,
			/// and 201–212 the Y-parallel edges in ascending X; the value is 0 until
			/// CreateCoilStrokeTable assigns it.
			/// </summary>
			internal int PositionCode;
			internal CoilStrokeTableRow(int indexOfVertex, DirectionFlag direction, double length, 
									   double strokeCenterPos, double strokeSymmetryPos, int positionCode)
			{
				this.Stroke = new StrokeData(indexOfVertex, direction, length);
				this.StrokeCenterPos = strokeCenterPos;
				this.StrokeSymmetryPos = strokeSymmetryPos;
				this.PositionCode = positionCode;
			}

			internal int IndexOfVertex
			{ get { return Stroke.IndexOfVertex; } }

			internal DirectionFlag DirFlag
			{ get { return Stroke.Direction; } }

			internal double Length
			{ get { return Stroke.Length; } }
		}
	

		/// <summary>
		/// Holds 24 rows, 12 X-parallel followed by 12 Y-parallel, each group ascending by
		/// StrokeCenterPos; it stays null until CreateCoilStrokeTable succeeds.
		/// </summary>
		private EcpMagneticDrivingBeamDataConverter.CoilStrokeTableRow[] _coilStrokeTable = null;
		/// <summary>
		/// Block indexes are set by GetBoundingBoxes from the Z order of the block tops; -1 means
		/// not yet identified, and GetTopFaceIndex and GetComponentParameter index Blocks with
		/// them.
		/// </summary>
		private int _coilBlockIndex = -1;
		private int _firstLayerBlockIndex = -1;
		private int _secondLayerBlockIndex = -1;
		/// <summary>
		/// Bounds of the second layer's interior vertices, as GetBoundingBoxes derives them;
		/// GetComponentParameter reads the cantilever width, length and thicknesses from it.
		/// </summary>
		private BoundingBox3d _cantileverBox = BoundingBox3d.Empty;


		public EcpMagneticDrivingBeamDataConverter()
			: base(EcpComponentType.MagneticDrivingBeam)
		{}


		//-----------------------------------
		// オブジェクトの境界ストローク（親クラスのメソッドをオーバーライド）
		//-----------------------------------

		internal override EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(
			EcpComponentParameter parameter)
		{
			// Block code 0 joins all three outlines into one collection, with stroke indexes
			// continuing across the blocks.
			return GetOuterStrokeTable(parameter, 0);
		}


		//-----------------------------------
		// オブジェクトの境界ストローク
		//    識別コード: 0 (すべて), 1 (コイル部), 2 (第１片持梁) or 3 (第２片持梁)
		//-----------------------------------

		internal EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(
			EcpComponentParameter parameter, uint blockNumber)
		{
			// ECP パラメータのダイナミックキャスト
			EcpMagneticDrivingBeamParameter targetParameter = parameter as EcpMagneticDrivingBeamParameter;
			// Any other parameter type gives null; a blockNumber above 3 gives an empty
			// collection.
			if (targetParameter == null)
				return null;

			// 戻り値
			StrokeDataCollection strokeTable = new StrokeDataCollection();

			// ストローク生成用の作業変数
			int strokeIndex = 0;

			// コイル部
			if (blockNumber == 0 || blockNumber == 1)
			{
				// Here coilSecLen is half of CoilSecondLength; in the cantilever blocks the same
				// name means three times it.
				double coilSecLen = 0.5*targetParameter.CoilSecondLength;
				double coilLnLen  = targetParameter.CoilLineWidth;

				// The 23 coil strokes alternate between X and Y. They return X to its start but
				// end CoilSecondLength + CoilLineWidth above it in Y, so the edge closing the
				// outline back to the first vertex is the 24th. That gives the 12 X-parallel and
				// 12 Y-parallel edges that CreateCoilStrokeTable requires.
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusX,  
																targetParameter.CoilThirdLength + coilSecLen + 0.5*coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    coilSecLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   coilSecLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   coilSecLen - coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CoilThirdLength - 0.5*coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    targetParameter.CoilSecondLength - coilLnLen));
				// Strokes 7–11 and 19–23 trace the outer and inner sides of the loop. The outer
				// side adds the line width to CoilLength and CoilWidth and the inner side
				// subtracts it, so averaging each pair restores the plain value.
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusX,    targetParameter.CoilFirstLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    targetParameter.CoilLength + coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CoilWidth + coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   targetParameter.CoilLength + coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusX,    targetParameter.CoilFirstLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   targetParameter.CoilSecondLength - coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CoilThirdLength - 0.5*coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    coilSecLen - coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   coilSecLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   coilSecLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusX,    
																targetParameter.CoilThirdLength + coilSecLen + 0.5*coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    targetParameter.CoilSecondLength + coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CoilFirstLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    targetParameter.CoilLength - coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusX,    targetParameter.CoilWidth - coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   targetParameter.CoilLength - coilLnLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CoilFirstLength));
			}


			// 第１片持梁
			if (blockNumber == 0 || blockNumber == 2)
			{
				// The cantilever outline is a 4·CoilThirdLength by 3·CoilSecondLength base with a
				// centred CantileverWidth by CantileverLength tab on its +Y side. The seven
				// strokes net −4·CoilThirdLength in X, so the closing edge runs back along +X.
				// Example: a third length of 10 and a width of 8 give cantLength 40 and side
				// margins of 16.
				double cantLength = 4.0*targetParameter.CoilThirdLength;
				double coilSecLen = 3.0*targetParameter.CoilSecondLength;
				double coilSecCantWidthHalf = 0.5*(cantLength - targetParameter.CantileverWidth);

				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    coilSecLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   coilSecCantWidthHalf));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    targetParameter.CantileverLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CantileverWidth));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   targetParameter.CantileverLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   coilSecCantWidthHalf));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   coilSecLen));
			}


			// 第２片持梁
			if (blockNumber == 0 || blockNumber == 3)
			{
				// This is the same outline as the first layer, and CreateSolidData gives both the
				// same XY start, so the two layers stack exactly.
				double cantLength = 4.0*targetParameter.CoilThirdLength;
				double coilSecLen = 3.0*targetParameter.CoilSecondLength;
				double coilSecCantWidthHalf = 0.5*(cantLength - targetParameter.CantileverWidth);

				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    coilSecLen));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   coilSecCantWidthHalf));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.PlusY,    targetParameter.CantileverLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   targetParameter.CantileverWidth));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   targetParameter.CantileverLength));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusX,   coilSecCantWidthHalf));
				strokeTable.Add(new EcpDataConverter.StrokeData(strokeIndex++, DirectionFlag.MinusY,   coilSecLen));
			}

			return strokeTable;
		}


		//-----------------------------------
		// 第２層形状のストローク情報を立体情報に統合
		//-----------------------------------
		private SslSolidData AnalyzeSecondLayerStrokeData(
			StrokeDataCollection strokeRows, Vector3d startLocation, double depth, double stepDepth)
		{
			// Null strokes or a negative depth give null, which makes CreateSolidData return null.
			if (strokeRows == null || depth < 0)
				return null;


			// 頂点の表面側と裏面側の座標（表面側を先）を格納する配列
			Vector3d[] vertex = { startLocation,
								  new Vector3d(startLocation.X, startLocation.Y, startLocation.Z - depth) };

			// 段差が発生する頂点
			// 関節部 - 台形; (10), (14)


			// 頂点配列からストローク情報を参照して立体情報を生成する
			int vertNumber = 0;							// 頂点番号（SSL データ用; 1 オリジン）
			// Receives the running vertex count after each ring. With seven strokes it becomes {8,
			// 16}: the top ring is vertices 1–8 and the bottom ring is 9–16.
			NumberCollection vertGrp = new NumberCollection();	// 立体構成頂点群 (SslFaceData の配列と置換え可)
			SslSolidData solid = new SslSolidData();


			// Pass 0 walks the top ring and pass 1 the ring depth below it. vertNumber is not
			// reset between passes, so the step checks at 10 and 14 only take effect in the bottom
			// ring.
			for (int vsu = 0; vsu <= 1; vsu++)
			{
				foreach (StrokeData stroke in strokeRows)
				{
					// 頂点データを順次格納
					vertNumber++;
					// Each stroke stores its start point before moving, and the end point of the
					// last stroke is added after the loop.
					solid.Vertices.Add(vertex[vsu]);

					// 座標倍加の方向判定と更新
					switch (stroke.Direction)
					{
						case DirectionFlag.PlusX:
							vertex[vsu].X += stroke.Length;
							break;
						case DirectionFlag.PlusY:
							vertex[vsu].Y += stroke.Length;
							break;
						case DirectionFlag.MinusX:
							vertex[vsu].X -= stroke.Length;
							break;
						case DirectionFlag.MinusY:
							vertex[vsu].Y -= stroke.Length;
							break;
					}

					// 段差の処理
					if (vertNumber == 10)	// 中心側の関節部: 台形
						vertex[vsu].Z += stepDepth;
					// With the seven-stroke outline, Z rises after vertex 10 is stored and drops
					// back after vertex 14, so bottom vertices 11–14, the tab's underside corners,
					// are lifted by stepDepth. With CantileverHeight 5 and a bottom Z of 0, the
					// tab's underside sits at Z 5 while the base stays at 0.
					if (vertNumber == 14)	// 中心側の関節部: 台形
						vertex[vsu].Z -= stepDepth;
				}		// ストローク(全体) 走査の終わり

				// 再終頂点を格納
				vertNumber++;
				// The ring is not closed by repeating its first vertex; face loops imply the
				// closing edge.
				solid.Vertices.Add(vertex[vsu]);
				vertGrp.Add(vertNumber);	// 境界群（終端部）の番号
			}		// vsu 頂点群（上下） 走査の終わり

			if (_debuggingSupporter != null)
			{
				_debuggingSupporter.DumpString("磁気駆動梁／下部立体・第２層の頂点データ");
				foreach (Vector3d vec in solid.Vertices)
				{
					_debuggingSupporter.DumpString(vec.ToString("e", ","));
				}
			}


			// 面データの作成（表面）
			{
				SslFaceData faceSectionEnd = null;
				SslLoopData loopSectionEnd = null;

				faceSectionEnd = new SslFaceData();
				loopSectionEnd = new SslLoopData();
				// Top face: the whole top ring 1..vertGrp[0] in stroke order, one flat face
				// covering both the base and the tab.
				for (int vi = 1; vi <= vertGrp[0]; vi++)
				{
					loopSectionEnd.VertexNumberSet.Add(vi);
				}
				faceSectionEnd.Loops.Add(loopSectionEnd);
				solid.Faces.Add(faceSectionEnd);

				// 切断面の面データ（裏面）
				faceSectionEnd = new SslFaceData();
				loopSectionEnd = new SslLoopData();
				// Bottom of the thick base: vertices 16, 15, 10 and 9 for seven strokes, all at
				// the unlifted bottom Z and listed against the ring direction.
				loopSectionEnd.VertexNumberSet.Add(vertGrp[1]);
				loopSectionEnd.VertexNumberSet.Add(vertGrp[1] - 1);
				loopSectionEnd.VertexNumberSet.Add(vertGrp[0] + 2);
				loopSectionEnd.VertexNumberSet.Add(vertGrp[0] + 1);
				faceSectionEnd.Loops.Add(loopSectionEnd);
				solid.Faces.Add(faceSectionEnd);

				faceSectionEnd = new SslFaceData();
				loopSectionEnd = new SslLoopData();
				// Underside of the tab: bottom vertices 14 down to 11, the ones lifted by
				// stepDepth, again against the ring direction.
				for (int vi = vertGrp[1] - 2; vi > vertGrp[0] + 2; vi--)
				{
					loopSectionEnd.VertexNumberSet.Add(vi);
				}
				faceSectionEnd.Loops.Add(loopSectionEnd);
				solid.Faces.Add(faceSectionEnd);
			}


			// 面データの作成（側面）
			for (int vi = 1; vi <= vertGrp[0]; vi++)
			{
				SslFaceData faceStrip = new SslFaceData();
				SslLoopData loopStrip = new SslLoopData();

				// Strip 6 is skipped because the vi == 2 face already covers it; both strips lie
				// on the plane Y = 3·CoilSecondLength and become one eight-vertex face with the
				// step between them.
				if (vi != 6)
				{
					if (vi == 2)
					{
						// For seven strokes this gives 2, 10, 15, 7, 6, 14, 11, 3: the full wall
						// at the tab root, with the outer corners at full depth and the root
						// corners 11 and 14 at step height.
						loopStrip.VertexNumberSet.AddRange(new int[]{ vi, vertGrp[0] + vi,
																	  vertGrp[0] + vi + 5, vi + 5, 
																	  vi + 4, vertGrp[0] + vi + 4,
																	  vertGrp[0] + vi + 1, vi + 1 });
					}
					else if (vi != vertGrp[0])
					{
						// Ordinary quad: top vi, bottom vi, bottom vi+1, top vi+1.
						loopStrip.VertexNumberSet.AddRange(new int[]{ vi, vertGrp[0] + vi, 
																	  vertGrp[0] + vi + 1, vi + 1 });
					}
					else
					{
						// The closing edge wraps from the last ring vertex to the first, giving 8,
						// 16, 9, 1 for seven strokes.
						loopStrip.VertexNumberSet.AddRange(new int[]{ vi, vertGrp[0] + vertGrp[0],
																	  vertGrp[0] + 1, 1 });
					}

					faceStrip.Loops.Add(loopStrip);
					solid.Faces.Add(faceStrip);
				}
			}		// 面データ側面部の処理終わり


			// ブロックの作成
			{
				SslBlockData blockLayer = new SslBlockData();

				// One block lists every face built above, numbered from 1; with seven strokes that
				// is 10 faces.
				for (int fi = 1, endOffset = solid.Faces.Count; fi <= endOffset; fi++)
				{
					blockLayer.FaceNumber.Add(fi);
				}
				solid.Blocks.Add(blockLayer);
			}

			return solid;
		}


		//-----------------------------------
		// コイル層のストローク順序テーブルを作成
		//    （立体データ解析の内部メソッド）
		//-----------------------------------
		private bool CreateCoilStrokeTable(SslSolidData solidData, int coilTopFaceIndex)
		{
			// coilTopFaceIndex is zero-based, as returned by GetTopFaceIndex; every failure
			// returns false before _coilStrokeTable is assigned.
			if (solidData == null || coilTopFaceIndex < 0)
				return false;


			// 最上面を構成する頂点群の取り出し
			//    頂点番号の順序はループによる
			//    いっぽう，頂点座標値から左下頂点で始まる
			//    ストローク順序も生成する
			SslFaceData face = solidData.Faces[coilTopFaceIndex];
			// Only the face's first loop is read.
			if (face.Loops.Count == 0 || face.Loops[0].VertexNumberSet.Count == 0)
				return false;

			Vector3dCollection vertices     = solidData.Vertices;
			NumberCollection   verticeLoop  = face.Loops[0].VertexNumberSet;

			int iCount = verticeLoop.Count;
			// The sorted entries are used directly as zero-based indexes into vertices, and the
			// rows keep them in that form; the debug dump prints them plus one.
			NumberCollection verticeStroke = SortIndices(verticeLoop, vertices, CornerAlignment.LeftLower);

			// 頂点群からストローク情報を作成し，ソート用に配列に格納
			int aVertNumber = 0, bVertNumber = 0;
			Vector3d aVertex = Vector3d.Zero, bVertex = Vector3d.Zero;
			DirectionFlag direction = DirectionFlag.Unknown;
			double strokeLength = 0.0;
			double strokeStartX = 0.0, strokeStartY = 0.0;
			double xAbsDif = 0.0, yAbsDif = 0.0;
			int xStrokeCount = 0, yStrokeCount = 0;
			// Row 0 is the lower-left vertex with direction Unknown, which the X/Y split below
			// drops; rows 1..iCount are the edges.
			ArrayList strokeArray = new ArrayList(iCount + 1);

			// 左下頂点を1つ前に追加
			strokeArray.Add(new CoilStrokeTableRow(verticeStroke[0], 
												 DirectionFlag.Unknown, 0.0, 0.0, 0.0, 0));
			// その他のストローク
			for (int vi = 1; vi <= iCount; vi++)
			{
				// Edge vi runs from sorted vertex vi−1 to vertex vi, and the last edge wraps back
				// to vertex 0, so a loop of n vertices yields n edges.
				aVertNumber = verticeStroke[vi - 1];
				if (vi != iCount)
				{
					bVertNumber = verticeStroke[vi];
				}
				else
				{
					bVertNumber = verticeStroke[0];
				}

				aVertex = vertices[aVertNumber];
				bVertex = vertices[bVertNumber];
				xAbsDif = Math.Abs(bVertex.X - aVertex.X);
				yAbsDif = Math.Abs(bVertex.Y - aVertex.Y);

				// Direction follows the larger extent, and a tie counts as X. StrokeCenterPos
				// takes the across-line coordinate and StrokeSymmetryPos the midpoint along the
				// line: edge (2, 3)→(12, 3) becomes ParallelX with length 10, center 3 and
				// symmetry 7.
				if (xAbsDif >= yAbsDif)
				{
					direction    = DirectionFlag.ParallelX;
					strokeLength = xAbsDif;
					strokeStartX = 0.5*(aVertex.Y + bVertex.Y);		// strokeStartX は Y 座標値
					strokeStartY = 0.5*(aVertex.X + bVertex.X);		// strokeStartY は X 座標値
					xStrokeCount++;
				}
				else
				{
					direction    = DirectionFlag.ParallelY;
					strokeLength = yAbsDif;
					strokeStartX = 0.5*(aVertex.X + bVertex.X);		// strokeStartX は X 座標値
					strokeStartY = 0.5*(aVertex.Y + bVertex.Y);		// strokeStartY は Y 座標値
					yStrokeCount++;
				}

				strokeArray.Add(new CoilStrokeTableRow(bVertNumber, direction, 
													 strokeLength, strokeStartX, strokeStartY, 0));
			}

			// Exactly 12 of each are required, so the loop must have 24 vertices; any other coil
			// outline fails here.
			if (xStrokeCount != 12 || yStrokeCount != 12)
				return false;


			// ソート用クラスによる線分コード（コイル）のソート準備
			//    分類テーブルの作成
			ArrayList strokeX = new ArrayList(12);	// X 軸並行線
			ArrayList strokeY = new ArrayList(12);	// Y 軸並行線

			foreach (CoilStrokeTableRow stroke in strokeArray)
			{
				switch (stroke.DirFlag)
				{
					case DirectionFlag.ParallelX:
						strokeX.Add(stroke);
						break;
					case DirectionFlag.ParallelY:
						strokeY.Add(stroke);
						break;
				}
			}

			// ストローク情報のソートと位置コードの生成
			IComparer cmp = new CoilStrokeComparer();
			CoilStrokeTableRow[] rows = new CoilStrokeTableRow[2];

			// Both lists sort ascending by StrokeCenterPos within tolerance, so X-parallel edges
			// pair up by height, with mirror-image edges sharing a Y.
			strokeX.Sort(cmp);
			strokeY.Sort(cmp);

			//    strokeX, 12 行，イテレーター 2, 間隔 +2 として比較
			//    (0, 1), (2, 3), (4, 5), (6, 7), (8, 9), (10, 11) がペア
			//    それぞれ 1 s. ~ 6 s.，es. + 101
			for (int ri = 0; ri < 12; ri += 2)
			{
				// In each pair, the edge with the smaller StrokeSymmetryPos (the left one) gets 1
				// + ri/2 and the other gets 101 + ri/2, because (ri+1)/2 equals ri/2 for even ri:
				// ri = 4 gives 3 and 103.
				rows[0] = (CoilStrokeTableRow)strokeX[ri];
				rows[1] = (CoilStrokeTableRow)strokeX[ri + 1];

				//    位置コード代入
				if (rows[0].StrokeSymmetryPos < rows[1].StrokeSymmetryPos)
				{
					rows[0].PositionCode = 1 + (ri + 1)/2;
					rows[1].PositionCode = 101 + (ri + 1)/2;
				}
				else if (rows[0].StrokeSymmetryPos > rows[1].StrokeSymmetryPos)
				{
					rows[1].PositionCode = 1 + (ri + 1)/2;
					rows[0].PositionCode = 101 + (ri + 1)/2;
				}
				else	// 等しい場合
				{
					// ri is always even, so only the last pair (ri = 10) may share a midpoint.
					// There the lower edge gets 6 and the upper edge 7; a tie in any earlier pair
					// fails.
					if (ri != 10 && ri != 11)
						return false;			// 位置コードの確定不能による失敗

					if (rows[0].StrokeCenterPos < rows[1].StrokeCenterPos)
					{
						rows[0].PositionCode = 6;
						rows[1].PositionCode = 7;
					}
					else if (rows[0].StrokeCenterPos > rows[1].StrokeCenterPos)
					{
						rows[0].PositionCode = 7;
						rows[1].PositionCode = 6;
					}
					else	// 寸法異常
						return false;
				}

				// rows holds copies of boxed structs, so the updated rows must be stored back or
				// the codes are lost.
				strokeX[ri] = rows[0];
				strokeX[ri + 1] = rows[1];

				//    strokeY, 12 行，イテレーター 2, 間隔 +2 s. として比較
				//    それぞれ 201 s. ~ 212 s.
				//    Y 軸並行線に対してのみ位置コードを代入
				rows[0] = (CoilStrokeTableRow)strokeY[ri];
				rows[1] = (CoilStrokeTableRow)strokeY[ri + 1];

				// Y-parallel edges get 201–212 in ascending X order alone, with no left/right
				// test.
				rows[0].PositionCode = ri + 201;
				rows[1].PositionCode = ri + 202;
				strokeY[ri] = rows[0];			// ダブル代入により値型であるのを考慮
				strokeY[ri + 1] = rows[1];
			}

			// コイルストローク全体の作成と格納
			{
				// The table takes the 12 X rows and then the 12 Y rows, and is assigned only after
				// every check has passed.
				_coilStrokeTable = new CoilStrokeTableRow[24];

				for (int ri = 0; ri < 12; ri++)
				{
					_coilStrokeTable[ri] = (CoilStrokeTableRow)strokeX[ri];
				}

				for (int ri = 0; ri < 12; ri++)
				{
					_coilStrokeTable[ri + 12] = (CoilStrokeTableRow)strokeY[ri];
				}
			}

			return true;
		}


		/// <summary>
		/// Needs GetBoundingBoxes to have run, because GetTopFaceIndex relies on its block indexes
		/// and boxes. Only topFaceIndex[0] feeds the analysis; the other two are only dumped.
		/// </summary>
		protected override bool AnalyzeSslSolidData(SslSolidData solidData)
		{
			// ブロック数が不正な場合は諦める
			if (!(MatchNumberOfBlocks(solidData)))
				return false;

			// 最上面のインデックス（配列で返す）
			int[] topFaceIndex = GetTopFaceIndex(solidData);
			if (topFaceIndex == null)
				return false;


			// ストローク解析と格納（コイル部）
			if (!CreateCoilStrokeTable(solidData, topFaceIndex[0]))
				return false;


			// 正常処理が確認できた後でデバッグ用のダンプ
			if (_debuggingSupporter != null)
			{
				_debuggingSupporter.DumpString("##### 立体形状の解析結果 #####\n");

				// トップヘッダー
				string sHeader = "コイル層形状の最上面番号 : \n";
				// Face numbers are dumped one-based and zero-padded to five digits.
				sHeader += "\t" + (topFaceIndex[0] + 1).ToString("d5");
				_debuggingSupporter.DumpString(sHeader);

				sHeader = "中間立体(第１層形状) の最上面番号 : \n";
				sHeader += "\t" + (topFaceIndex[1] + 1).ToString("d5");
				_debuggingSupporter.DumpString(sHeader);

				sHeader = "下部立体(第２層形状) の最上面番号 : \n";
				sHeader += "\t" + (topFaceIndex[2] + 1).ToString("d5");
				_debuggingSupporter.DumpString(sHeader);

				// ストローク表ヘッダー
				_debuggingSupporter.DumpString("コイル層ストロークテーブル :");
				_debuggingSupporter.DumpString(Libraries.Data.DebuggingSupporter.SecondParagraphString);
				_debuggingSupporter.DumpString("\t頂点番号\t頂点座標(x, y, z)\t方向フラグ\t線分長\t線座標値\t線識別コード\n");
				_debuggingSupporter.DumpString(Libraries.Data.DebuggingSupporter.SecondParagraphString);

				// データオブジェクト
				int rlen = _coilStrokeTable.Length;
				int vNum = 0;
				Vector3dCollection vertex = solidData.Vertices;
				CoilStrokeTableRow row;

				for (int ri = 0; ri < rlen; ri++)
				{
					row  = _coilStrokeTable[ri];
					vNum = row.IndexOfVertex;

					_debuggingSupporter.DumpString(
							"\tV[" + (vNum + 1).ToString() + "] = \t" + vertex[vNum].ToString() + "\t" +
							((uint)row.DirFlag).ToString() + "\t" +
							row.Length.ToString("e") + "\t" + 
							row.StrokeCenterPos.ToString("e") + "\t" + 
							row.StrokeSymmetryPos.ToString("e")  + "\t" + 
							row.PositionCode.ToString());
				}
			}

			return true;
		}


		//-----------------------------------
		// ECP 形状パラメータから立体形状情報を作成（オーバーライド）
		//    0: コイル部，1: 第１層，2: 第２層
		//-----------------------------------
		internal override SslSolidData CreateSolidData(EcpComponentParameter parameter)
		{
			if (parameter == null)
				return null;

			// 空の境界ボックスがあれば作成しない
			foreach (BoundingBox3d box in parameter.BoundingBoxes)
			{
				// An empty box in the parameter stops the build before any geometry is made.
				if (box.IsEmpty)
					return null;
			}

			// ECP パラメータのダイナミックキャスト
			EcpMagneticDrivingBeamParameter targetParameter = parameter as EcpMagneticDrivingBeamParameter;
			if (targetParameter == null)
				return null;

			// コイル部の開始位置と厚さ
			double thickness = targetParameter.CoilLineThickness;
			// This start X puts the coil's centre line, the shared midpoint of its outer and inner
			// top strokes, at 2·CoilThirdLength, the middle of the 4·CoilThirdLength-wide
			// cantilever.
			double startX = 0.5*(targetParameter.CoilWidth - 2.0*targetParameter.CoilFirstLength - targetParameter.CoilLineWidth)
						  + 2.0*targetParameter.CoilThirdLength;
			double startY = 2.0*targetParameter.CoilSecondLength;
			// Each block's start Z is its top face, and its thickness extends downward. Example:
			// CantileverHeight 5, layer thicknesses 2 and 3 and coil thickness 1 give the coil
			// 10–11, the first layer 8–10 and the second layer 0–8, with the tab's underside at 5.
			double startZ = targetParameter.CantileverHeight + targetParameter.CantileverFirstLayerThickness
						  + targetParameter.CantileverSecondLayerThickness + thickness;

			// コイル部
			StrokeDataCollection strokeTable = GetOuterStrokeTable(parameter, 1);
			SslSolidData coilSolid = AnalyzeStrokeData(strokeTable, new Vector3d(startX, startY, startZ), thickness);

			// 第１層
			strokeTable = GetOuterStrokeTable(parameter, 2);
			// Both cantilever layers start at the right end of their base, X = 4·CoilThirdLength
			// and Y = 0, because their outline runs up and then leftward.
			startX = 4.0*targetParameter.CoilThirdLength;
			startZ -= thickness;
			thickness = targetParameter.CantileverFirstLayerThickness;
			SslSolidData firstLayerSolid = AnalyzeStrokeData(strokeTable, new Vector3d(startX, 0.0, startZ), thickness);

			// 第２層（段差あり）
			strokeTable = GetOuterStrokeTable(parameter, 3);
			startZ -= thickness;
			thickness = targetParameter.CantileverHeight + targetParameter.CantileverSecondLayerThickness;
			SslSolidData secondLayerSolid = AnalyzeSecondLayerStrokeData(strokeTable, new Vector3d(startX, 0.0, startZ), 
																		  thickness, targetParameter.CantileverHeight);

			// Nulls are checked only after all three builds; a failure in any one yields null.
			if (coilSolid == null || firstLayerSolid == null || secondLayerSolid == null)
				return null;

			// 立体の統合
			SslSolidData solid = coilSolid;
			solid.Append(firstLayerSolid);
			solid.Append(secondLayerSolid);

			// 物性値
			solid.Blocks[1].Density       = targetParameter.FirstLayerDensity;
			solid.Blocks[1].YoungsModulus = targetParameter.FirstLayerYoungsModulus;
			solid.Blocks[2].Density       = targetParameter.SecondLayerDensity;
			solid.Blocks[2].YoungsModulus = targetParameter.SecondLayerYoungsModulus;

			return solid;
		}


		//-----------------------------------
		// 解析用クラス（ソート用）
		//    線分コードのソート用
		//    x 軸並行線／y 軸並行線のどちらでも同様
		//-----------------------------------
		internal class CoilStrokeComparer : IComparer
		{
			/// <summary>
			/// Orders rows ascending by StrokeCenterPos; differences within
			/// DataStateManager.Tolerance compare as equal.
			/// </summary>
			int IComparer.Compare(Object x, Object y)
			{
				EcpMagneticDrivingBeamDataConverter.CoilStrokeTableRow rowX = 
					(EcpMagneticDrivingBeamDataConverter.CoilStrokeTableRow)x; 
				EcpMagneticDrivingBeamDataConverter.CoilStrokeTableRow rowY = 
					(EcpMagneticDrivingBeamDataConverter.CoilStrokeTableRow)y; 

				double dif = rowX.StrokeCenterPos - rowY.StrokeCenterPos;

				if (dif > DataStateManager.Tolerance)
					return 1;
				if (Math.Abs(dif) > DataStateManager.Tolerance)
					return -1;
				return 0;
			}
		}



		//-----------------------------------
		// 立体形状情報の境界ボックス（オーバーライド）
		//-----------------------------------
		protected override bool GetBoundingBoxes(SslSolidData solidData)
		{
			if (!(MatchNumberOfBlocks(solidData)))
				return false;


			// Only the Front values decide which block is which. The six branches cover every
			// strict order of the three: the lowest is the second layer, the middle one the first
			// layer and the highest the coil. _boundingBoxes is filled in that order, so index 0
			// is the second layer and index 2 the coil, and any tie fails.
			BoundingBox3d[] bounds =
				{ solidData.GetBlockOuterBounds(0),
				  solidData.GetBlockOuterBounds(1),
				  solidData.GetBlockOuterBounds(2) };

			// コイル層，第１層，第２層の表面側の Z 座標値を比較して識別
			if (bounds[0].Front < bounds[1].Front && bounds[1].Front < bounds[2].Front)
			{
				this._secondLayerBlockIndex = 0;
				this._firstLayerBlockIndex  = 1;
				this._coilBlockIndex        = 2;

				this._boundingBoxes.Add(bounds[0]);	// 第２層
				this._boundingBoxes.Add(bounds[1]);	// 第１層
				this._boundingBoxes.Add(bounds[2]);	// コイル部
			}
			else if (bounds[0].Front < bounds[2].Front && bounds[2].Front < bounds[1].Front)
			{
				this._secondLayerBlockIndex = 0;
				this._firstLayerBlockIndex  = 2;
				this._coilBlockIndex        = 1;

				this._boundingBoxes.Add(bounds[0]);	// 第２層
				this._boundingBoxes.Add(bounds[2]);	// 第１層
				this._boundingBoxes.Add(bounds[1]);	// コイル部
			}
			else if (bounds[1].Front < bounds[0].Front && bounds[0].Front < bounds[2].Front)
			{
				this._secondLayerBlockIndex = 1;
				this._firstLayerBlockIndex  = 0;
				this._coilBlockIndex        = 2;

				this._boundingBoxes.Add(bounds[1]);	// 第２層
				this._boundingBoxes.Add(bounds[0]);	// 第１層
				this._boundingBoxes.Add(bounds[2]);	// コイル部
			}
			else if (bounds[1].Front < bounds[2].Front && bounds[2].Front < bounds[0].Front)
			{
				this._secondLayerBlockIndex = 1;
				this._firstLayerBlockIndex  = 2;
				this._coilBlockIndex        = 0;

				this._boundingBoxes.Add(bounds[1]);	// 第２層
				this._boundingBoxes.Add(bounds[2]);	// 第１層
				this._boundingBoxes.Add(bounds[0]);	// コイル部
			}
			else if (bounds[2].Front < bounds[0].Front && bounds[0].Front < bounds[1].Front)
			{
				this._secondLayerBlockIndex = 2;
				this._firstLayerBlockIndex  = 0;
				this._coilBlockIndex        = 1;

				this._boundingBoxes.Add(bounds[2]);	// 第２層
				this._boundingBoxes.Add(bounds[0]);	// 第１層
				this._boundingBoxes.Add(bounds[1]);	// コイル部
			}
			else if (bounds[2].Front < bounds[1].Front && bounds[1].Front < bounds[0].Front)
			{
				this._secondLayerBlockIndex = 2;
				this._firstLayerBlockIndex  = 1;
				this._coilBlockIndex        = 0;

				this._boundingBoxes.Add(bounds[2]);	// 第２層
				this._boundingBoxes.Add(bounds[1]);	// 第１層
				this._boundingBoxes.Add(bounds[0]);	// コイル部
			}
			else
				return false;	// 特異な形状を先に弾く


			// 下部立体（第２層）頂点走査のための準備
			SslBlockData blk = solidData.Blocks[this._secondLayerBlockIndex];
			SslFaceData face = null;
			// maxVert starts at the largest vector and collects minimums, and minMaxVert does the
			// reverse; they end as the lower and upper corners.
			Vector3d currVert = Vector3d.Zero, maxVert = Vector3d.MaxVector, minMaxVert = Vector3d.MinVector;
			Vector3dCollection vertices = solidData.Vertices;
			// coilMargin is _boundingBoxes[0], the second layer's box, and its sides are used to
			// exclude vertices.
			BoundingBox3d coilMargin    = this._boundingBoxes[0];
			double coilLeft = coilMargin.Left, coilRight = coilMargin.Right, 
				   coilBottom = coilMargin.Bottom, coilBack = coilMargin.Back;
			double tol = DataStateManager.Tolerance;

			// 下部立体（第２層）の走査，最小値／最大値を取り出す
			foreach (int fi in blk.FaceNumber)
			{
				face = solidData.Faces[fi - 1];

				// ブロックは多ループの可能性
				foreach (SslLoopData lp in face.Loops)
				{
					foreach (int vi in lp.VertexNumberSet)
					{
						// Vertices on the box's left, right or bottom side or its back are
						// skipped. For a solid from CreateSolidData this leaves the tab and its
						// root corners, so the result spans CantileverWidth by CantileverLength
						// with the second-layer thickness as its depth.
						currVert = vertices[vi - 1];

						// 境界上の頂点は除外
						if (currVert.X - coilLeft  <= tol || coilRight - currVert.X <= tol || 
							currVert.Y - coilBottom <= tol || currVert.Z - coilBack  <= tol)
							continue;

						if (currVert.X < maxVert.X)    maxVert.X = currVert.X;
						if (currVert.Y < maxVert.Y)    maxVert.Y = currVert.Y;
						if (currVert.Z < maxVert.Z)    maxVert.Z = currVert.Z;

						if (currVert.X > minMaxVert.X) minMaxVert.X = currVert.X;
						if (currVert.Y > minMaxVert.Y) minMaxVert.Y = currVert.Y;
						if (currVert.Z > minMaxVert.Z) minMaxVert.Z = currVert.Z;
					}
				}
			}

			// Coinciding corners mean a degenerate tab box, which fails.
			if (maxVert == minMaxVert)
				return false;

			this._cantileverBox = new BoundingBox3d(maxVert, minMaxVert);

			return true;
		}


		//-----------------------------------
		// 立体形状情報に基づいて ECP 形状パラメータを作成
		//    （GetBoundingBoxes は所定に処理されている必要）
		//-----------------------------------
		protected override EcpComponentParameter GetComponentParameter(SslSolidData solidData)
		{
			// ECP 形状パラメータのオブジェクト生成
			EcpMagneticDrivingBeamParameter parameter = new EcpMagneticDrivingBeamParameter();
			// Reads _boundingBoxes (second layer, first layer, coil), _cantileverBox and the block
			// indexes from GetBoundingBoxes, and _coilStrokeTable from CreateCoilStrokeTable.
			try
			{
				// 境界ボックスは GetBoundingBoxes で内部変数に取っているから，そのまま代入
				parameter.BoundingBoxes.Add(this._boundingBoxes[0]);
				parameter.BoundingBoxes.Add(this._boundingBoxes[1]);
				parameter.BoundingBoxes.Add(this._boundingBoxes[2]);

				// These values invert CreateSolidData: the tab box gives the width, length and
				// second-layer thickness, and the step height is the second layer's full depth
				// minus the tab depth, e.g. 8 − 3 = 5.
				parameter.CantileverFirstLayerThickness = this._boundingBoxes[1].Depth;
				parameter.CantileverHeight = this._boundingBoxes[0].Depth - this._cantileverBox.Depth;
				parameter.CantileverLength = this._cantileverBox.Height;
				parameter.CantileverSecondLayerThickness = this._cantileverBox.Depth;
				parameter.CantileverWidth = this._cantileverBox.Width;


				// コイル部寸法（線分ストローク解析）
				double coilW = 0.0, coilL = 0.0, lineW = 0.0, lineL1 = 0.0, lineL2 = 0.0, lineLT = 0.0, symXY = 0.0;
				// Each row's position code selects what it adds to; codes without a case add
				// nothing.
				foreach (EcpMagneticDrivingBeamDataConverter.CoilStrokeTableRow row in _coilStrokeTable)
				{
					switch (row.PositionCode)
					{
						// 1. 使わないもの
						case 1:
						case 3:
						case 101:
						case 103:
						case 201:
						case 202:
						case 211:
						case 212:
							break;

						// 2. 加算するもの
						case 2:
						case 102:
							lineLT += row.Length;
							break;
						case 4:
						case 5:
						case 104:
						case 105:
							lineL1 += row.Length;
							break;
						case 205:
						case 206:
						case 207:
						case 208:
							lineL2 += row.Length;
							break;

						// 3. 幅と位置
						case 6:
							// Codes 6 and 7 are the lower and upper strokes of the centred top
							// pair. Their lengths average to the width, and symXY becomes the Y
							// gap from 6 to 7.
							coilW += row.Length;
							symXY -= row.StrokeCenterPos;
							break;
						case 7:
							coilW += row.Length;
							symXY += row.StrokeCenterPos;
							break;

						// 4. 長さと線幅
						case 203:
							// 203/204 and 209/210 are Y-parallel pairs in ascending X, and each
							// pair's X gap adds to lineW. The lengths of 203 and 204 average to
							// CoilLength, e.g. 12 and 8 give 10.
							coilL += row.Length;
							lineW -= row.StrokeCenterPos;
							break;
						case 204:
							coilL += row.Length;
							lineW += row.StrokeCenterPos;
							break;
						case 209:
							lineW -= row.StrokeCenterPos;
							break;
						case 210:
							lineW += row.StrokeCenterPos;
							break;
					}
				}

				// コイル寸法の平均を求めるもの
				coilW /= 2.0;
				// Each divisor is the number of rows that fed the sum: two for width, length and
				// line width, and four for each of the first and second lengths.
				coilL /= 2.0;
				lineW /= 2.0;
				lineL1 /= 4.0;
				lineL2 /= 4.0;

				// For an outline from GetOuterStrokeTable whose line width is below half of
				// CoilSecondLength, codes 2 and 102 are the CoilThirdLength − half-line-width
				// strokes. Adding lineW to their sum and halving restores CoilThirdLength: lengths
				// 9 and 9 with lineW 2 give 0.5·(18 + 2) = 10.
				lineLT = 0.5*(lineLT + lineW);

				// コイルの手前端位置を算出
				double pos = 0.0;
				{
					BoundingBox3d bounds = this._boundingBoxes[1];
					pos = bounds.Top - this._boundingBoxes[2].Top + 0.5*symXY;
				}


				// 線の厚さ
				double lineT = _boundingBoxes[2].Depth;


				// ECP 形状パラメータのメンバに, 立体 SSL の情報を取り込む
				parameter.CoilWidth  = coilW;
				parameter.CoilLength = coilL;

				parameter.CoilLineWidth = lineW;
				parameter.CoilFirstLength  = lineL1;
				parameter.CoilSecondLength = lineL2;
				parameter.CoilThirdLength  = lineLT;

				parameter.CoilFrontPosition = pos;
				parameter.CoilLineThickness = lineT;


				// 物性値など
				SslBlockData blkData;
				
				// Material values are read through the block indexes from GetBoundingBoxes, so
				// they follow the identified layers rather than the raw block order.
				blkData = solidData.Blocks[this._firstLayerBlockIndex];
				parameter.FirstLayerDensity			= blkData.Density;
				parameter.FirstLayerYoungsModulus	= blkData.YoungsModulus;

				blkData = solidData.Blocks[this._secondLayerBlockIndex];
				parameter.SecondLayerDensity		= blkData.Density;
				parameter.SecondLayerYoungsModulus	= blkData.YoungsModulus;

				// The solid carries no flux density or resistivity, so both are set to zero.
				parameter.MagneticFluxDensity		= 0.0;
				parameter.Resistivity				= 0.0;
			}
			catch (ArgumentOutOfRangeException)
			{
				// Any ArgumentOutOfRangeException raised while indexing the boxes or blocks gives
				// null instead of a partly filled parameter.
				return null;
			}

			return parameter;
		}


		//-----------------------------------
		// 最上面のインデックスを取得（オーバーライド）
		//    第 0 が「コイル部」の最上面
		//    第 1 が「中間立体」の最上面
		//    第 2 が「下部立体」の最上面
		//-----------------------------------
		protected override int[] GetTopFaceIndex(SslSolidData solidData)
		{
			if (!(MatchNumberOfBlocks(solidData)))
				return null;


			// 最上面の走査用フラグと走査用ループ構成頂点群
			bool calcFlag = false;
			SslFaceData faceData = null;
			SslLoopDataCollection loopData = null;
			NumberCollection localVerts = null, globalVerts = null;


			// コイル／第１層／第２層の各ブロック
			//    各頂点群から最上面の ID を識別する
			SslBlockData[] blocksSource = { solidData.Blocks[this._coilBlockIndex],
											solidData.Blocks[this._firstLayerBlockIndex],
											solidData.Blocks[this._secondLayerBlockIndex] };
			// This is the expected top Z for each block; _boundingBoxes runs second layer, first
			// layer, coil, so it is read backward to line up with blocksSource.
			double[] coordZ = { this._boundingBoxes[2].Front,
								this._boundingBoxes[1].Front,
								this._boundingBoxes[0].Front };

			// 立体を構築する局所頂点群，全体頂点群
			Vector3dCollection geometryVertices = solidData.Vertices;
			Vector3d coord = Vector3d.Zero;
			// Holds zero-based face indexes, -1 until found; the result order is coil, first
			// layer, second layer, whatever the block order in the solid.
			int[] indexOfBlocks = { -1, -1, -1 };


			// 立体形状の走査と最上面インデックスの特定
			//    （格納は走査順（　0: コイル部，1: 中間立体，2: 下部立体　））
			for (int bi = 0; bi < 3; bi++)
			{
				localVerts = blocksSource[bi].FaceNumber;

				foreach (int fi in localVerts)
				{
					// FaceNumber entries are one-based.
					faceData = solidData.Faces[fi - 1];
					loopData = faceData.Loops;
				
					if (loopData.Count > 0)
					{
						calcFlag = false;
						globalVerts = loopData[0].VertexNumberSet;
        
						// A face qualifies when every vertex of its first loop lies within
						// tolerance of the block's top Z; the first qualifying face in the block's
						// list is taken.
						foreach (int vi in globalVerts)
						{
							coord = geometryVertices[vi - 1];
							if (Math.Abs(coord.Z - coordZ[bi]) > DataStateManager.Tolerance) 
							{
								calcFlag = true;
								break;
							}
						}

						if (!calcFlag)
						{
							indexOfBlocks[bi] = fi - 1;
							break;
						}
					}
				}
			}


			// 走査の成功を確認，戻り値構築
			if (indexOfBlocks[0] == -1 || indexOfBlocks[1] == -1 || indexOfBlocks[2] == -1)
				return null;

			return indexOfBlocks;
		}


		public override DataSetBase ConvertFrom(DataSetBase dataSet)
		{
			// Clears all per-solid state before the base conversion so a reused converter cannot
			// mix in results from an earlier solid; _boundingBoxes belongs to the base class and
			// is not reset here.
			this._coilBlockIndex = -1;
			this._firstLayerBlockIndex = -1;
			this._secondLayerBlockIndex = -1;
			this._cantileverBox = BoundingBox3d.Empty;

			this._coilStrokeTable = null;

			return base.ConvertFrom(dataSet);
		}
		#region == プロパティ ==

		//   立体形状の個数（規定値）のプロパティ
		public override  int[] ConvertibleNumberOfSslBlocks
		{
			// Only three-block solids are convertible; each get returns a new array.
			get { return new int[]{ 3 }; }
		}
		#endregion
	}
}
