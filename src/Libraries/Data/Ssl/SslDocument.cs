/*
 * Reads and writes a comma-separated, line-based text format that holds solids, areas and
 * polylines, and keeps the parsed shapes in a private SslDataSet. Open scans for SOLID, AREA and
 * POLYLINE header lines. For each header it hands the same StreamReader to ReadSolidData,
 * ReadAreaData or ReadPolylineData, which consume the lines of their section before the scan
 * resumes. Save groups the shapes by type and writes each group in the layout those readers
 * expect. Fill and Update copy shapes out of and into the private set. Every reader skips blank
 * lines and lines that start with '/'.
 */
using System;
using System.Collections;
using System.IO;
using System.Globalization;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl {
	///
	///	<summary>
	///	<c>Ssl</c> ドキュメントファイルを表します。
	///	</summary>
	///
	public sealed class SslDocument : IDataDocument<SslDataSet> {
		///
		///	<summary>
		///	<c>Ssl</c> ドキュメントファイルの書式指定トークンを保持します。
		///	</summary>
		///	<remarks>
		///	<c>Ssl</c> ドキュメントファイルの書式指定を変更した場合、互換性が失われます。
		///	</remarks>
		///
		internal sealed class SslDocumentTokens {
			/// <summary>
			/// The writer builds its header and BLOCKMATERIAL lines from these constants, but
			/// ReadSolidData compares against literal strings with the same text, so any change
			/// here must be made in both places.
			/// </summary>
			internal const string Solid				=	"SOLID";
			internal const string Area				=	"AREA";
			internal const string Polyline			=	"POLYLINE";
			internal const string BlockMaterial		=	"BLOCKMATERIAL";
			internal const string MaterialParameter	=	"MATPAR";
			internal const string Young				=	"YOUNG";
			internal const string Poisson			=	"POISSON";
			internal const string Density			=	"DENSITY";
		}

		/// <summary>
		/// Holds the document's shapes; Fill and Update move shapes in and out of it only through
		/// Copy().
		/// </summary>
		private SslDataSet	_dataSet;
		/// <summary>
		/// Set only when Open reaches its end, cleared by Close, and used as the target of Save().
		/// </summary>
		private string		_loadFileName	=	string.Empty;

		///
		///	<summary>
		///	既定の初期化を行い、<c>SslDocument</c> クラスの新しいインスタンスを初期化します。
		///	</summary>
		///
		public SslDocument() {
			_dataSet	=	new SslDataSet();
		}

		///
		///	<summary> 指定した文字列がコメント文だったら true を返します。 </summary>
		///
		///	<param name="text"> ファイルから読み込んだ一行分の文字列 </param>
		///
		///	<returns> 指定した文字列がコメント文だったら true、それ以外は false </returns>
		///
		private bool IsComment(string text) {
			// Shown callers already trim, so this trim matters only for untrimmed input; a blank
			// line counts as not a comment, and callers test for empty lines separately.
			text	=	text.Trim( new char[] { ' ', '\t' } );
			if( text == string.Empty )
				return false;

			// Only the first character is checked, so a line such as "/ SOLID" is a comment and is
			// never parsed as a header.
			if( text[ 0 ] == '/' )
				return true;

			return false;
		}

		///
		///	<summary> 領域形状データを読み込みます。 </summary>
		///
		///	<param name="streamReader"></param>
		///
		///	<returns> 読み込んだ領域形状データ </returns>
		///
		///	<exception cref="Obmenix.Mems.Libraries.Data.Ssl.SslFormatErrorException">
		///	SSL ファイルが正しくないフォーマットで読み込まれた場合に発生します。
		///	</exception>
		///
		private SslAreaData ReadAreaData( StreamReader streamReader ) {
			string		sBuff			=	string.Empty;
			char[ ]		seps			=	new char[ ] { ' ', '\t' };
			// An area section is a polygon count, then the outer vertex count, the outer vertices,
			// and one polyline block for each remaining polygon; a count of 3 means one outer
			// boundary and two inner ones.
			int			iPolygonCount	=	0;
			int			iVertexCount	=	0;

			while( ( sBuff = streamReader.ReadLine() ) != null ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					try {
						// A parse failure becomes an SslFormatErrorException with an empty
						// message; if the stream ends first, the count stays 0.
						iPolygonCount	=	int.Parse( sBuff );
					}
					catch {
						throw new SslFormatErrorException( "" );
					}
					break;
				}
			}

			while( ( sBuff = streamReader.ReadLine() ) != null ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					try {
						iVertexCount	=	int.Parse( sBuff );
					}
					catch {
						throw new SslFormatErrorException( "" );
					}
					break;
				}
			}

			int				iPolygonCounter			=	0;
			int				readRowNum				=	0;
			SslAreaData		areaData				=	new SslAreaData();
			// readRowNum counts only parsed vertex lines, so blank and comment lines between
			// vertices do not use up the count; an early end of stream just leaves fewer vertices.
			while( ( readRowNum < iVertexCount ) && ( ( sBuff = streamReader.ReadLine() ) != null ) ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					try {
						areaData.Vertices.Add( Vector3d.Parse( sBuff ) );
						readRowNum++;
					}
					catch {
						throw new SslFormatErrorException( "" );
					}
				}
			}
			// The outer boundary counts as the first polygon, matching WriteAreaData, which writes
			// 1 plus the number of inner boundaries.
			iPolygonCounter++;

			SslPolyData	polylineData	=	null;
			while( iPolygonCounter < iPolygonCount ) {
				// Each inner boundary uses the polyline layout: a count line followed by that many
				// vertex lines.
				polylineData	=	ReadPolylineData( streamReader );
				if( polylineData != null ) {
					areaData.InnerBoundary.Add( polylineData );
					polylineData	=	null;
				}
				else {
					throw new SslFormatErrorException( "" );
				}
				iPolygonCounter++;
			}

			return areaData;
		}

		///
		///	<summary> ポリライン形状データを読み込みます。 </summary>
		///
		///	<param name="streamReader"></param>
		///
		///	<returns> 読み込んだポリライン形状データ </returns>
		///
		///	<exception cref="Obmenix.Mems.Libraries.Data.Ssl.SslFormatErrorException">
		///	SSL ファイルが正しくないフォーマットで読み込まれた場合に発生します。
		///	</exception>
		///
		private SslPolyData ReadPolylineData( StreamReader streamReader ) {
			string				sBuff			=	string.Empty;
			char[ ]				seps			=	new char[ ] { ' ', '\t' };
			int					readRowNum		=	0;
			int					vertexCount		=	0;
			SslPolyData	dataLine		=	new SslPolyData();

			// Only the first non-comment line is taken as the count, and the loop breaks once its
			// vertices are read. If the stream is already exhausted, an empty polyline is returned
			// rather than null.
			while( ( sBuff = streamReader.ReadLine() ) != null ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					// The try covers the count and every vertex parse, so any bad line in the
					// section surfaces as an SslFormatErrorException.
					try {
						vertexCount	=	int.Parse( sBuff );
						while( ( readRowNum < vertexCount ) && ( ( sBuff = streamReader.ReadLine() ) != null ) ) {
							sBuff	=	sBuff.Trim( seps );
							if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
								dataLine.Vertices.Add( Vector3d.Parse( sBuff ) );
								readRowNum++;
							}
						}
					}
					catch {
						throw new SslFormatErrorException( "" );
					}
					break;
				}
			}

			return dataLine;
		}

		///
		///	<summary> 立体形状データを読み込みます。 </summary>
		///
		///	<param name="streamReader"></param>
		///	<param name="numberOfVertex"></param>
		///	<param name="numberOfFace"></param>
		///	<param name="numberOfBlock"></param>
		///
		///	<returns> 読み込んだ立体形状データ </returns>
		///
		///	<exception cref="Obmenix.Mems.Libraries.Data.Ssl.SslFormatErrorException">
		///	SSL ファイルが正しくないフォーマットで読み込まれた場合に発生します。
		///	</exception>
		///
		private SslSolidData ReadSolidData( StreamReader streamReader
										, int numberOfVertex, int numberOfFace, int numberOfBlock ) {
			string			sBuff			=	string.Empty;
			char[ ]			seps			=	new char[ ] { ' ', '\t' };
			int				readRowNum		=	0;

			// The sections are read in a fixed order: vertices, faces, the block face-count line,
			// the block face lists, the BLOCKMATERIAL line, then the MATPAR lines.
			SslSolidData	solidData		=	new SslSolidData();

			while( ( readRowNum < numberOfVertex ) && ( ( sBuff = streamReader.ReadLine() ) != null ) ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					try {
						solidData.Vertices.Add( Vector3d.Parse( sBuff ) );
						readRowNum++;
					}
					catch {
						throw new SslFormatErrorException( "" );
					}
				}
			}

			int					faceNum				=	0;
			string[ ] 			tokenBuff			=	null;
			int					vertexNum			=	0;
			SslFaceData	faceLine			=	null;
			SslLoopData		loopLine			=	null;
			while( ( faceNum < numberOfFace ) && ( ( sBuff = streamReader.ReadLine() ) != null ) ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					// A face line lists vertex numbers, with -1 closing a loop: "0,1,2,3,-1,4,5,6"
					// gives two loops, the last of which is added after the tokens run out.
					tokenBuff	=	sBuff.Split( new char[ ] { ',' } );
					faceLine	=	new SslFaceData();
					loopLine	=	new SslLoopData();
					foreach( string tkn in tokenBuff ) {
						try {
							vertexNum	=	int.Parse( tkn );
						}
						catch {
							throw new SslFormatErrorException( "" );
						}

						if( vertexNum == -1 ) {
							faceLine.Loops.Add( loopLine );

							loopLine			=	new SslLoopData();
						}
						else{
							loopLine.VertexNumberSet.Add( vertexNum );
						}
					}
					faceLine.Loops.Add( loopLine );

					solidData.Faces.Add( faceLine );

					faceNum++;
				}
			}

			int					iLoop				=	0;
			string[ ]			tokenBuff2			=	null;
			SslBlockData		blockLine			=	null;
			while( ( sBuff = streamReader.ReadLine() ) != null ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					tokenBuff2	=	sBuff.Split( new char[ ] { ',' } );
					// The face-count line must have numberOfBlock entries; otherwise null is
					// returned, and Open reports it as an SslFormatErrorException.
					if( tokenBuff2.Length != numberOfBlock )
						return null;
					break;
				}
			}
			// Each of the next numberOfBlock lines lists the face numbers of one block, in block
			// order.
			while( ( iLoop < numberOfBlock ) && ( ( sBuff = streamReader.ReadLine() ) != null ) ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					blockLine			=	new SslBlockData();
					tokenBuff2			=	sBuff.Split( new char[ ] { ',' } );
					try {
						foreach( string tkn in tokenBuff2 ) {
							blockLine.FaceNumber.Add( int.Parse( tkn ) );
						}
					}
					catch {
						throw new SslFormatErrorException( "" );
					}
					solidData.Blocks.Add( blockLine );
					iLoop++;
				}
			}

			string[ ]						tokenBuff3	=	null;
			SslSolidData.SslBlockDataCollection		refBlocks	=	solidData.Blocks;
			while( ( sBuff = streamReader.ReadLine() ) != null ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					tokenBuff	=	sBuff.Split( new char[ ] { ',' } );
					// The line must hold BLOCKMATERIAL plus one material number per block, e.g.
					// "BLOCKMATERIAL,1,2" for two blocks; the first token is compared without
					// trimming.
					if( ( tokenBuff.Length != numberOfBlock + 1 ) || ( tokenBuff[ 0 ] != "BLOCKMATERIAL" ) )
						throw new SslFormatErrorException( "" );

					try {
						for( iLoop = 0; iLoop < numberOfBlock; iLoop++ ) {
							// Material numbers are trimmed and assigned to the blocks by position.
							tokenBuff[ iLoop + 1 ]	=	tokenBuff[ iLoop + 1 ].Trim( seps );
							refBlocks[ iLoop ].MaterialNumber	=	int.Parse( tokenBuff[ iLoop + 1 ] );
						}
					}
					catch( Exception ex ) {
						// Unlike the other format errors here, this one carries the parse error's
						// message.
						throw new SslFormatErrorException( ex.Message );
					}
					break;
				}
			}

			int						matNum	=	0;
			int						matParNum	=	0;
			int						index2	=	-1;
			int						index3	=	-1;
			string					left	=	string.Empty;
			string					right	=	string.Empty;
			blockLine				=	null;
			// Reads one MATPAR line per block. Each line applies to the first block whose
			// material number matches, so blocks that share a material number after the first keep
			// their default properties.
			while( ( matParNum < numberOfBlock ) && ( ( sBuff = streamReader.ReadLine() ) != null ) ) {
				sBuff	=	sBuff.Trim( seps );
				if( ( sBuff != string.Empty ) && ( IsComment( sBuff ) == false ) ) {
					tokenBuff3	=	sBuff.Split( new char[ ] { ',' } );
					matParNum++;
					// matParNum advances on every MATPAR line, matched or not, so a line for an
					// unknown material still uses one of the numberOfBlock slots.
					if( ( tokenBuff3.Length == 0 ) || ( tokenBuff3[ 0 ] != "MATPAR" ) )
						throw new SslFormatErrorException( "" );

					tokenBuff3[ 1 ]	=	tokenBuff3[ 1 ].Trim( seps );
					try {
						matNum				=	int.Parse( tokenBuff3[ 1 ] );
					}
					catch {
						throw new SslFormatErrorException( "" );
					}

					index2	=	-1;
					for( int count = 0; count < refBlocks.Count; count++ ) {
						blockLine	=	refBlocks[count];
						if( blockLine.MaterialNumber == matNum ) {
							index2	=	count;
							break;
						}
					}
					// Each token containing '=' is split at its first '=' and both sides are
					// trimmed; the MATPAR token and the material number have no '=' and are
					// skipped, and unknown keys are ignored.
					if( index2 != -1 ) {
						foreach( string tkn in tokenBuff3 ) {
							if( ( index3 = tkn.IndexOf( '=' ) ) != -1 ) {
								left	=	tkn.Substring( 0, index3 );
								right	=	tkn.Substring( index3 + 1 );

								left	=	left.Trim();
								right	=	right.Trim();

								try {
									switch( left ) {
									case "YOUNG":
										// double.Parse uses the invariant culture here, and the
										// writer formats values with "e", also under the invariant
										// culture.
										refBlocks[ index2 ].YoungsModulus	=	double.Parse( right, CultureInfo.InvariantCulture );	break;
									case "POISSON":
										refBlocks[ index2 ].PoissonsRatio	=	double.Parse( right, CultureInfo.InvariantCulture );	break;
									case "DENSITY":
										refBlocks[ index2 ].Density			=	double.Parse( right, CultureInfo.InvariantCulture );	break;
									default:															break;
									}
								}
								catch {
									throw new SslFormatErrorException( "" );
								}
							}
						}
					}
				}
			}
			return solidData;
		}

		///
		///	<summary>	領域形状データを書き込みます。	</summary>
		///
		///	<param name="streamWriter">	<c>StreamWriter</c> の新しいインスタンス。	</param>
		///	<param name="sslAreaData">	書き込む領域形状データ。					</param>
		///
		private void WriteAreaData( StreamWriter streamWriter, SslAreaData sslAreaData ) {
			int			MaxPolygonCount			=	1;
			int			MaxVertexCount			=	0;

			// The polygon count is the outer boundary plus each inner one (1 + 2 = 3 for two
			// holes), the count that ReadAreaData expects.
			MaxPolygonCount	=	MaxPolygonCount + sslAreaData.InnerBoundary.Count;
			streamWriter.WriteLine( MaxPolygonCount.ToString() );

			Vector3dCollection vertices			=	null;
			vertices	=	sslAreaData.OuterBoundary;
			MaxVertexCount	=	vertices.Count;
			streamWriter.WriteLine( MaxVertexCount.ToString() );
			foreach( Vector3d vertex in vertices ) {
				// Each outer vertex goes on its own line, ready for the Vector3d.Parse calls in
				// the readers.
				streamWriter.WriteLine( vertex.ToString( "e", "," ) );
			}

			foreach( SslPolyData innerData in sslAreaData.InnerBoundary ) {
				WritePolylineData( streamWriter, innerData );
			}
		}

		///
		///	<summary>	ポリライン形状データを書き込みます。	</summary>
		///
		///	<param name="streamWriter">	<c>StreamWriter</c> の新しいインスタンス。		</param>
		///	<param name="sslPolyData">	書き込むポリライン形状データ。					</param>
		///
		private void WritePolylineData( StreamWriter streamWriter, SslPolyData sslPolyData ) {
			Vector3dCollection vertices			=	sslPolyData.Vertices;
			int						maxVertexCount		=	vertices.Count;

			// Writes a count line and then the vertices, the layout ReadPolylineData reads back;
			// WriteAreaData also uses it for inner boundaries.
			streamWriter.WriteLine( maxVertexCount.ToString() );
			foreach( Vector3d vertex in vertices ) {
				streamWriter.WriteLine( vertex.ToString( "e", "," ) );
			}
		}

		///
		///	<summary>	立体形状データを書き込みます。	</summary>
		///
		///	<param name="streamWriter">		<c>StreamWriter</c> の新しいインスタンス。	</param>
		///	<param name="sslSolidData">		書き込む立体形状データ。					</param>
		///
		private void WriteSolidData( StreamWriter streamWriter, SslSolidData sslSolidData ) {
			string					sBuff					=	string.Empty;
			NumberCollection		numberSet				=	null;

			// Lines beginning with '/' are comments to every reader, so these headings are skipped
			// on load.
			sBuff	=	"/\n/ 頂点座標値\n/";
			streamWriter.WriteLine( sBuff );
			foreach( Vector3d vertex in sslSolidData.Vertices ) {
				streamWriter.WriteLine( vertex.ToString( "e", ", " ) );
			}

			SslLoopDataCollection		loops					=	null;
			sBuff	=	"/\n/ 面情報 \n/ 各面を構成する頂点番号 (-1 が付いた場合は内周を表す) \n/";
			streamWriter.WriteLine( sBuff );
			string					writeText				=	string.Empty;
			foreach( SslFaceData faceLine in sslSolidData.Faces ) {
				loops		=	faceLine.Loops;

				writeText	=	string.Empty;
				foreach( SslLoopData loop in loops ) {
					foreach( int vertexNum in loop.VertexNumberSet ) {
						writeText	=	writeText + vertexNum.ToString() + ",";
					}
					writeText	=	writeText + "-1,";
				}
				// Each loop ends in "-1,": loops [0,1,2] and [3,4] give "0,1,2,-1,3,4,-1,", which
				// becomes "0,1,2,-1,3,4". A face with no loops, or with a single empty loop, makes
				// the start index negative, and Remove then throws.
				writeText	=	writeText.Remove( writeText.Length - 4 );	//	最後の,-1 を消している。
				streamWriter.WriteLine( writeText );
			}

			numberSet					=	null;
			string				bufferBlockNum			=	string.Empty;
			string				bufferFaceNum			=	string.Empty;
			// Gains ",n" per block, e.g. "BLOCKMATERIAL,1,2", which is the numberOfBlock + 1
			// tokens that ReadSolidData requires.
			string				bufferBlockMaterial		=	SslDocumentTokens.BlockMaterial;	//	文字列バッファの初期値
			string				bufferMaterialParam		=	string.Empty;

			int					matNum					=	0;
			sBuff	=	"/\n/ ブロック情報 \n/";
			streamWriter.WriteLine( sBuff );
			// Each block adds its face count to one comma-joined line and its face numbers as one
			// line of its own in bufferFaceNum.
			foreach( SslBlockData block in sslSolidData.Blocks ) {
				//	ブロック情報
				numberSet		=	block.FaceNumber;

				//	各ブロック情報
				bufferBlockNum	=	bufferBlockNum + numberSet.Count.ToString() + ",";
				//	ブロックの面番号設定
				foreach( int faceNum in numberSet ) {
					bufferFaceNum	=	bufferFaceNum + faceNum.ToString() + ",";
				}
				// Only the trailing comma is removed before the newline is added, so each block's
				// face numbers stay on their own line.
				bufferFaceNum	=	bufferFaceNum.Remove( bufferFaceNum.Length - 1 );	//	最後の , を削除
				bufferFaceNum	=	bufferFaceNum + "\n";

				//	ブロックマテリアル
				matNum				=	block.MaterialNumber;
				bufferBlockMaterial	=	bufferBlockMaterial + "," + matNum.ToString();
								
				//	マテリアルパラメータ 
				bufferMaterialParam	=	bufferMaterialParam	+ "MATPAR,";
				bufferMaterialParam	=	bufferMaterialParam	+ matNum.ToString() + ",";

				bufferMaterialParam	=	bufferMaterialParam	+ "YOUNG=";
				bufferMaterialParam	=	bufferMaterialParam	+ block.YoungsModulus.ToString( "e", CultureInfo.InvariantCulture ) + ",";

				bufferMaterialParam	=	bufferMaterialParam	+ "POISSON=";
				bufferMaterialParam	=	bufferMaterialParam	+ block.PoissonsRatio.ToString( "e", CultureInfo.InvariantCulture ) + ",";

				bufferMaterialParam	=	bufferMaterialParam	+ "DENSITY=";
				bufferMaterialParam	=	bufferMaterialParam	+ block.Density.ToString( "e", CultureInfo.InvariantCulture ) + "\n";
			}
			// With no blocks the string is empty and Remove(-1) throws, so a solid needs at least
			// one block to be saved.
			bufferBlockNum	=	bufferBlockNum.Remove( bufferBlockNum.Length - 1 );	//	最後の , を削除

			sBuff	=	"/ 各ブロックの面数列";
			streamWriter.WriteLine( sBuff );
			streamWriter.WriteLine( bufferBlockNum );

			sBuff	=	"/ ブロック毎の面番号列";
			streamWriter.WriteLine( sBuff );
			// bufferFaceNum already ends in a newline, so WriteLine adds a blank line, which the
			// reader skips.
			streamWriter.WriteLine( bufferFaceNum );

			sBuff	=	"/ ブロック毎の材質番号";
			streamWriter.WriteLine( sBuff );
			streamWriter.WriteLine( bufferBlockMaterial );

			sBuff	=	"/ 材質番号毎の材質物性値";
			streamWriter.WriteLine( sBuff );
			streamWriter.WriteLine( bufferMaterialParam );
		}

		///
		///	<summary> 現在開いているドキュメントを閉じます。 </summary>
		///
		public void Close() {
			// Clearing the path makes a later Save() return false until Open succeeds again.
			_dataSet.Shapes.Clear();
			_loadFileName	=	string.Empty;
		}

		///
		///	<summary> ドキュメントの内容をデータセットに反映します。 </summary>
		///
		///	<param name="dataSet"> ドキュメントの内容を反映するデータセット </param>
		///
		///	<returns> 反映された行数 </returns>
		///
		///	<remarks> 反映の方法については、ドキュメント種別ごとに異なります。 </remarks>
		///
		public int Fill( SslDataSet dataSet ) {
			// A null target is ignored and 0 is reported.
			if( dataSet == null )
				return 0;

			SslShapeDataCollection shapesSource	=	_dataSet.Shapes;
			SslShapeDataCollection shapesTarget	=	dataSet.Shapes;

			// The target is emptied first, so its old shapes are replaced rather than merged, and
			// each shape is added through Copy().
			shapesTarget.Clear();
			foreach( SslShapeData shapeData in shapesSource ) {
				shapesTarget.Add( shapeData.Copy() );
			}

			return shapesTarget.Count;
		}

		///
		///	<summary> ドキュメントファイルを開きます。 </summary>
		///
		///	<param name="loadFilePath"> 開く <code>Ssl</code> ドキュメントファイルのパス。	</param>
		///
		///	<returns> 常に <code>true</code>。									</returns>
		///
		///	<exception cref="System.IO.FileNotFoundException">
		///	指定したパスにファイルが見つからなかった場合に発生します。
		///	</exception>
		///	<exception cref="Obmenix.Mems.Libraries.Data.Ssl.SslFormatErrorException">
		///	<c>Ssl</c> ファイルが正しくないフォーマットで読み込まれた場合に発生します。
		///	</exception>
		///
		public bool Open( string loadFilePath ) {
			// A missing file throws before any state changes.
			if( File.Exists( loadFilePath ) == false )
				throw new FileNotFoundException();

			char[ ]			seps			=	new char[ ] { ' ', '\t' };
			StreamReader	streamReader	=	new StreamReader( loadFilePath );
			string			lineBuffer		=	string.Empty;
			string[ ]		tokenBuffer		=	null;
			int				numVertex		=	0;
			int				numFaces		=	0;
			int				numBlocks		=	0;
			int				numAreas		=	0;
			int				numPolylines	=	0;
			SslSolidData		solidData		=	null;
			SslAreaData		areaData		=	null;
			SslPolyData		polylineData	=	null;

			// Shapes are cleared before parsing, but _loadFileName is set only after the whole
			// file is read, so a failing Open leaves a partial shape list and the previous path.
			_dataSet.Shapes.Clear();

			try {
				while( ( lineBuffer = streamReader.ReadLine() ) != null ) {
					lineBuffer	=	lineBuffer.Trim( seps );
					if( ( lineBuffer != string.Empty ) && ( IsComment( lineBuffer ) == false ) ) {
						// Headers are found by substring, so any non-comment line containing SOLID
						// counts as one; "SOLID,8,6,1" means 8 vertices, 6 faces and 1 block.
						if( lineBuffer.IndexOf( SslDocumentTokens.Solid ) != -1 ) {
							try {
								tokenBuffer	=	lineBuffer.Split( new char[ ] { ',' } );

								numVertex	=	int.Parse( tokenBuffer[ 1 ] );
								numFaces	=	int.Parse( tokenBuffer[ 2 ] );
								numBlocks	=	int.Parse( tokenBuffer[ 3 ] );
							}
							catch {
								throw new SslFormatErrorException("立体形状のヘッダ情報の読み込みに失敗しました。");
							}

							// ReadSolidData consumes the solid's whole section from the same
							// reader, so the scan resumes on the line after it.
							solidData	=	ReadSolidData( streamReader, numVertex, numFaces, numBlocks );
							if( solidData != null ) {
								_dataSet.Shapes.Add( solidData );
								solidData	=	null;
							}
							else {
								throw new SslFormatErrorException( "" );
							}
						}

						// Area and polyline headers carry a count in their second token, and that
						// many sections follow back to back.
						if( lineBuffer.IndexOf( SslDocumentTokens.Area ) != -1 ) {
							tokenBuffer	=	lineBuffer.Split( new char[ ] { ',' } );
							numAreas	=	int.Parse( tokenBuffer[ 1 ] );
							for( int areaLoop	=	0; areaLoop < numAreas; areaLoop++ ) {
								areaData	=	ReadAreaData( streamReader );
								if( areaData != null ) {
									_dataSet.Shapes.Add( areaData );
									areaData	=	null;
								}
								else {
									throw new SslFormatErrorException( "" );
								}
							}
						}

						if( lineBuffer.IndexOf( SslDocumentTokens.Polyline ) != -1 ) {
							tokenBuffer	=	lineBuffer.Split( new char[ ] { ',' } );
							numPolylines		=	int.Parse( tokenBuffer[ 1 ] );
							for( int polylineLoop	=	0; polylineLoop < numPolylines; polylineLoop++ ) {
								polylineData	=	ReadPolylineData( streamReader );
								if( polylineData != null ) {
									_dataSet.Shapes.Add( polylineData );
									polylineData	=	null;
								}
								else {
									throw new SslFormatErrorException( "" );
								}
							}
						}
					}
				}
			}
			finally {
				// The reader is disposed whether parsing succeeds or throws.
				streamReader.Dispose();
			}

			_loadFileName	=	loadFilePath;
			return true;
		}

		///
		///	<summary> 現在開かれているドキュメントを上書き保存します。 </summary>
		///
		///	<remarks>
		///	現在開かれているドキュメント、つまり <c>LoadPath</c> プロパティが不正な値の場合は、
		///	<c>Open</c> メソッドが正常終了していないことを意味します。
		///	また、ドキュメントが開かれていない状態で呼び出した場合も失敗し、
		///	内部的に <c>Save( string )</c> メソッドが false
		///	が返されます。
		///	</remarks>
		///
		public bool Save() {
			// Uses the path from the last successful Open; before any Open, or after Close, it is
			// empty and false is returned.
			return Save( _loadFileName );
		}

		///
		///	<summary> 指定したパスにドキュメントを保存します。 </summary>
		///
		///	<param name="saveFilePath"> 指定するパス </param>
		///
		public bool Save( string saveFilePath ) {
			// Only an empty path is rejected here.
			if( saveFilePath == string.Empty )
				return false;

			SslShapeDataCollection shapesSource	=	_dataSet.Shapes;
			ArrayList			solids					=	new ArrayList();
			ArrayList			areas					=	new ArrayList();
			ArrayList			polylines				=	new ArrayList();

			// Shapes are grouped by type, so the file lists solids, then areas, then polylines
			// whatever their order in the set; shapes of any other type are not written.
			foreach( SslShapeData shape in shapesSource ) {
				if( ( shape as SslSolidData ) != null)
					solids.Add( shape );
				else if( ( shape as SslAreaData ) != null)
					areas.Add( shape );
				else if( ( shape as SslPolyData ) != null)
					polylines.Add( shape );
			}

			// StreamWriter creates the file or overwrites an existing one.
			StreamWriter	streamWriter	=	new StreamWriter( saveFilePath );
			int						maxVertexCount	=	0;
			int						maxFaceCount	=	0;
			int						maxBlockCount	=	0;
			string					writeText		=	string.Empty;
			try {
				string	sBuff;

				// Each solid gets its own SOLID header with vertex, face and block counts, which
				// Open passes to ReadSolidData.
				foreach( SslSolidData solid in solids ) {
					maxVertexCount	=	solid.NumberOfVertex;
					maxFaceCount	=	solid.NumberOfFaces;
					maxBlockCount	=	solid.NumberOfBlocks;

					sBuff	=	"/\n/ 立体形状データ \n/";
					streamWriter.WriteLine( sBuff );

					sBuff	=	"/ SOLID, 頂点数，面数，ブロック数";
					streamWriter.WriteLine( sBuff );

					writeText	=	SslDocumentTokens.Solid + ",";
					writeText	=	writeText + maxVertexCount.ToString() + ",";
					writeText	=	writeText + maxFaceCount.ToString() + ",";
					writeText	=	writeText + maxBlockCount.ToString();
					streamWriter.WriteLine( writeText );

					WriteSolidData( streamWriter, solid );
				}

				int		iArea	=	areas.Count;
				// Areas and polylines each share one header that carries their count, written only
				// when the group is not empty.
				if( iArea > 0 ) {
					sBuff	=	"/\n/ 領域形状データ \n/";
					streamWriter.WriteLine( sBuff );

					sBuff	=	"/ AREA，領域数";
					streamWriter.WriteLine( sBuff );

					writeText	=	SslDocumentTokens.Area + ",";
					writeText	=	writeText + iArea.ToString();
					streamWriter.WriteLine( writeText );
				}
				foreach( SslAreaData area in areas ) {
					WriteAreaData( streamWriter, area );
				}

				int		iPolyline	=	polylines.Count;
				if( iPolyline > 0 ) {
					sBuff	=	"/\n/ ポリライン形状データ \n/";
					streamWriter.WriteLine( sBuff );

					sBuff	=	"/ POLYLINE，ポリライン数";
					streamWriter.WriteLine( sBuff );

					writeText	=	SslDocumentTokens.Polyline + ",";
					writeText	=	writeText + iPolyline.ToString();
					streamWriter.WriteLine( writeText );
				}
				foreach( SslPolyData polyline in polylines ) {
					WritePolylineData( streamWriter, polyline );
				}
			}
			finally {
				// The writer is closed even when writing throws, so the handle is released, though
				// the file may then be only partly written.
				streamWriter.Close();
				streamWriter.Dispose();
			}

			return true;
		}

		///
		///	<summary> データセットの内容をドキュメントに反映します。 </summary>
		///
		///	<returns> 反映された行数 </returns>
		///
		///	<remarks> 反映の方法については、ドキュメント種別ごとに異なります。 </remarks>
		///
		///	<exception cref="System.Exception">
		///	反映に失敗した場合に発生します。
		///	</exception>
		///
		public int Update( SslDataSet dataSet ) {
			// dataSet must not be null; the document's shapes are replaced by copies made through
			// Copy().
			SslShapeDataCollection shapesSource	=	dataSet.Shapes;
			SslShapeDataCollection shapesTarget	=	_dataSet.Shapes;

			shapesTarget.Clear();
			foreach( SslShapeData shapeData in shapesSource ) {
				shapesTarget.Add( shapeData.Copy() );
			}

			return shapesTarget.Count;
		}

		///
		///	<summary> ドキュメントを読み込んだときのファイル名を取得します。 </summary>
		///
		///	<returns>
		///	ファイル名。ファイルを読み込んでいない場合は空文字列を返却します。
		///	</returns>
		///
		public string LoadFilePath {
			// Empty until Open succeeds, and empty again after Close.
			get {
				return _loadFileName;
			}
		}
	}
}
