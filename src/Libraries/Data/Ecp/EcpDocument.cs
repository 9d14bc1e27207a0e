/*
 * Reads and writes a line-based text description of a device made of components and joint nodes,
 * keeping it in one EcpDataSet that Fill copies out to a caller's data set and Update replaces
 * from one. Open checks that the file exists and reads header lines until both a Device and a Cad
 * line are seen. It then hands the stream to ReadComponentData or ReadJointNodeData; those two
 * readers call each other whenever a new Component or Joint block begins, so one nested chain
 * consumes the stream to its end. Within a block, field lines are recognised by token substrings
 * and split on '=', spaces, quotes and angle brackets, and malformed values are raised as
 * EcpFormatErrorException. Save writes header, components and joint table in that order, and
 * lengths, weights and times pass through LengthOrder, WeightOrder and TimeOrder in both
 * directions, so these should match the file's units before Open or Save.
 */
using System;
using System.IO;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// ECPライブラリ用ドキュメントへのインタフェースを表します。
	/// </summary>
	public sealed class EcpDocument : IDataDocument<EcpDataSet>
	{
		#region Inner Types

		/// <summary>
		/// 非テキスト型のECP形式データ書式用定義の定義です。
		/// </summary>
		internal sealed class EcpDocumentTokens
		{
			#region Constructors

			#endregion


			#region Constant Declarations

			/// <summary>
			/// Tokens are matched with IndexOf as substrings anywhere in a trimmed line, so Device,
			/// Cad, Component and Joint recognise any line containing those words; the names
			/// starting with + mark fields inside a block.
			/// </summary>
			internal const string Device = "Device";
			internal const string Cad = "Cad";
			internal const string DeviceName = "Dname";
			internal const string ProjectionView = "View";
			internal const string Component = "Component";
			internal const string ComponentName = "+Cname";
			internal const string ComponentType = "+Ctype";
			internal const string RotateFlipType = "+Trans";
			internal const string GeometrySaveData = "+Geo_Sav";
			/// <summary>
			/// Box_Pos and Cad_File are the names read inside the angle brackets of a +Geo_Sav
			/// line.
			/// </summary>
			internal const string BoxPositions = "Box_Pos";
			internal const string CadFileName = "Cad_File";
			internal const string GeometryAlignInfo = "+Geo_Inf";
			internal const string ComponentParameter = "Parameter";
			internal const string JointNode = "Joint";
			internal const string JointNodeName = "+Jname";
			internal const string MachineNode = "Mnode";
			/// <summary>
			/// Self_Pos, Base_Comp and Base_Pos are the names ReadGeometryAlignmentInformation
			/// looks for inside the angle brackets of a +Geo_Inf line.
			/// </summary>
			internal const string SelfAlignNumber = "Self_Pos";
			internal const string AlignComponentName = "Base_Comp";
			internal const string AlignNumber = "Base_Pos";

			/// <summary>
			/// Maps each of the fifteen named component types to its file token; any other value,
			/// including None, is written as "None", which TokenToComponentType reads back as None,
			/// so the two methods round-trip.
			/// </summary>
			internal static string ComponentTypeToToken( EcpComponentType componentType )
			{
				switch ( componentType )
				{
					case EcpComponentType.TwoTerminalComb:
						return "conv_comb2term";
					case EcpComponentType.Anchor:
						return "anchor";
					case EcpComponentType.BeamSpring:
						return "spring_beam";
					case EcpComponentType.OTypeSpring:
						return "spring_oShape";
					case EcpComponentType.DoubleFoldedSpring1:
						return "spring_df1";
					case EcpComponentType.DoubleFoldedSpring2:
						return "spring_df2";
					case EcpComponentType.RigidBodyPlate:
						return "mass_plate";
					case EcpComponentType.RigidBodyFrame:
						return "mass_frame";
					case EcpComponentType.ElectrostaticParallelMonotony:
						return "conv_elePplate";
					case EcpComponentType.PiezoelectricDrivingBeam:
						return "conv_piezoeleUniBeam";
					case EcpComponentType.MagneticDrivingBeam:
						return "conv_magneticBeam";
					case EcpComponentType.AcousticActuator:
						return "acoustic_pPlate";
					case EcpComponentType.AcousticChannel:
						return "acoustic_channel";
					case EcpComponentType.AcousticContainer:
						return "acoustic_container";
					case EcpComponentType.AcousticPipe:
						return "acoustic_pipe";
					default:
						return "None";
				}
			}

			/// <summary>
			/// Inverse of ComponentTypeToToken; the string switch is exact and case-sensitive, so
			/// an unknown or differently cased token yields EcpComponentType.None, for which
			/// ReadComponentParameterData creates no parameter.
			/// </summary>
			internal static EcpComponentType TokenToComponentType( string token )
			{
				switch ( token )
				{
					case "conv_comb2term":
						return EcpComponentType.TwoTerminalComb;
					case "anchor":
						return EcpComponentType.Anchor;
					case "spring_beam":
						return EcpComponentType.BeamSpring;
					case "spring_oShape":
						return EcpComponentType.OTypeSpring;
					case "spring_df1":
						return EcpComponentType.DoubleFoldedSpring1;
					case "spring_df2":
						return EcpComponentType.DoubleFoldedSpring2;
					case "mass_plate":
						return EcpComponentType.RigidBodyPlate;
					case "mass_frame":
						return EcpComponentType.RigidBodyFrame;
					case "conv_elePplate":
						return EcpComponentType.ElectrostaticParallelMonotony;
					case "conv_piezoeleUniBeam":
						return EcpComponentType.PiezoelectricDrivingBeam;
					case "conv_magneticBeam":
						return EcpComponentType.MagneticDrivingBeam;
					case "acoustic_pPlate":
						return EcpComponentType.AcousticActuator;
					case "acoustic_channel":
						return EcpComponentType.AcousticChannel;
					case "acoustic_container":
						return EcpComponentType.AcousticContainer;
					case "acoustic_pipe":
						return EcpComponentType.AcousticPipe;
					default:
						return EcpComponentType.None;
				}
			}

			#endregion
		}


		#endregion


		#region Constructors

		/// <summary>
		/// EcpDocumentクラスのインスタンスを初期化します。
		/// </summary>
		public EcpDocument()
		{
			// The document owns this data set; Fill and Update move data in and out through Copy,
			// so callers get and give copies rather than this set's own component objects.
			_dataSet = new EcpDataSet();
		}


		#endregion


		#region Public Methods

		/// <summary>
		/// このインスタンスネットワークセットに記録されている内容を
		/// リセットします。
		/// </summary>
		public void Close()
		{
			// Only the two collections and the path are reset; DeviceName and ViewDirection keep
			// their last values until the next header read or Update.
			_dataSet.EcpComponents.Clear();
			_dataSet.JointNodes.Clear();
			_loadFileName = string.Empty;
		}

		/// <summary>
		/// このドキュメントに記録されているデータを指定したデータセットに転送します。
		/// </summary>
		/// <param name="dataSet">このドキュメントに記録されているデータを転送するデータセット。</param>
		/// <returns>データセットに転送されたコンポーネントの数。</returns>
		public int Fill( EcpDataSet dataSet )
		{
			//	引数検証
			if ( dataSet == null ) return 0;

			//	デバイス名を転送
			dataSet.DeviceName = _dataSet.DeviceName;
			//	投影面変換を転送
			dataSet.ViewDirection = _dataSet.ViewDirection;

			//	Fill対象のデータセットとしてディープコピー
			EcpComponentCollection list = _dataSet.EcpComponents;
			// Components in the target are replaced by copies of this document's components, not
			// merged with them.
			EcpComponentCollection components = dataSet.EcpComponents;
					
			//	CollectionBaseを使っている場合はデータの更新が終わるまで
			//	変更イベントを無効化しておくことが望ましい
			bool changedEvents = false;
			// Change events are switched off only if they were on, and changedEvents remembers
			// that so the flag is restored to exactly its former state after the copy.
			if ( dataSet.ValidateChangedEvents )
			{
				dataSet.ValidateChangedEvents = false;
				changedEvents = true;
			}
			// Clearing first makes the target an exact copy; e.g. a target holding 5 components
			// filled from a document with 3 ends with 3.
			components.Clear();
			
			//	配列の転送
			foreach ( EcpComponent item in list )
				components.Add( item.Copy() );
			//	データ変更イベント状態を戻す
			if ( changedEvents )
				dataSet.ValidateChangedEvents = true;

			//	各コンポーネントの取り付けデータの転送
			ComponentJointNodeCollection jointNodeSrc = _dataSet.JointNodes;
			// Joint nodes are copied after the event flag has been restored, so their changes are
			// not covered by the suspension above.
			ComponentJointNodeCollection jointNodeDst = dataSet.JointNodes;
			jointNodeDst.Clear( );
			foreach ( ComponentJointNode item in jointNodeSrc )
				jointNodeDst.Add( item.Copy() );

			// The result counts components only, not joint nodes; a null target returns 0 before
			// anything is touched.
			return dataSet.EcpComponents.Count;
		}

		/// <summary>
		/// 指定したファイルをコンポーネントデータのセットとして
		/// このインスタンスにロードします。
		/// </summary>
		/// <param name="loadFilePath">コンポーネントデータファイルの完全パス。</param>
		/// <returns>正常にロードできればtrue、できなければfalse。</returns>
		/// <exception cref="System.IO.FileNotFoundException">指定したファイルが実在しないときにスローされます。</exception>
		/// <exception cref="Obmenix.Mems.Libraries.Data.Ecp.EcpFormatErrorException">ファイルのデータ形式に誤りがある場合にスローされます。</exception>
		public bool Open( string loadFilePath )
		{
			//	ファイルの存在確認
			if ( !File.Exists( loadFilePath ) )
				throw new System.IO.FileNotFoundException();

			//	解析用分割文字
			char[] spliters = new char[]{ ' ', '\t' };
			
			//	データの読み込み
			using ( StreamReader streamReader = new StreamReader( loadFilePath ) )
			{
				//	ヘッダ情報を読み込む
				if ( !ReadHeaderData( streamReader ) )
					throw new EcpFormatErrorException( "ヘッダ情報の読み込みに失敗しました。" );

				//	コンポーネントデータを読み込む
				string readData = string.Empty;
				// Only the first Component or Joint line is handled here; the reader it calls
				// continues through the rest of the stream, so this loop meets end of file when it
				// resumes. Other non-blank, non-comment lines before that first block are skipped.
				while ( (readData = streamReader.ReadLine()) != null )
				{
					readData = readData.Trim(spliters);
					//	空白行を除外
					if ( readData == string.Empty ) continue;
					//	コメント行を除外
					if ( this.IsComment(readData) ) continue;
					// Loaded components and joint nodes are added to whatever the data set already
					// holds; call Close first to load into an empty document.
					if ( readData.IndexOf( EcpDocument.EcpDocumentTokens.Component ) != -1 )
						this.ReadComponentData( streamReader );
					else if ( readData.IndexOf( EcpDocument.EcpDocumentTokens.JointNode ) != -1 )
						this.ReadJointNodeData( streamReader );
				}
			}
			// The path is recorded only after the whole file was read; a thrown
			// FileNotFoundException or EcpFormatErrorException leaves the previous path in place
			// for Save() to reuse.
			_loadFileName = loadFilePath;
			return true;
		}

		/// <summary>
		/// 現在のドキュメントのパスにドキュメントを保存します。
		/// </summary>
		/// <returns>保存に成功した場合true、保存に失敗した場合はfalse。</returns>
		public bool Save()
		{
			// With no file loaded the path is empty and Save(string) returns false without writing
			// anything.
			return this.Save( _loadFileName );
		}

		/// <summary>
		/// 指定されたパスにドキュメントを保存します。
		/// </summary>
		/// <param name="saveFilePath">ドキュメントを保存するパス。</param>
		/// <returns>保存に成功した場合true、保存に失敗した場合はfalse。</returns>
		public bool Save( string saveFilePath )
		{
			//	引数チェック
			if ( saveFilePath == string.Empty )
				return false;

			//	データ保存用ストリームを開く
			using ( StreamWriter sw = new StreamWriter(saveFilePath) )
			{
				//	ヘッダを書き込み
				this.WriteHeaderData( sw );
				//	コンポーネントを書き込み
				this.WriteComponentData( sw );
				//	コンポーネントの取り付け情報を書き込み
				this.WriteJointNodeData( sw );
			}
			// The sections go out in the order Open expects, header first; true only means no
			// exception occurred, since write errors and EcpFormatErrorException from
			// WriteComponentData propagate instead of producing false.
			return true;
		}

		/// <summary>
		/// ドキュメントのデータを指定したデータセットのデータで更新します。
		/// </summary>
		/// <param name="dataSet">更新するデータ情報を記録したデータセット。</param>
		/// <returns>更新されたデータ数。</returns>
		public int Update( EcpDataSet dataSet )
		{
			//	デバイス名と投影面変換方向を転送
			_dataSet.DeviceName = dataSet.DeviceName;
			// Unlike Fill, dataSet is not checked, so a null argument throws
			// NullReferenceException at the first assignment.
			_dataSet.ViewDirection = dataSet.ViewDirection;

			//	ディープコピーを使用
			_dataSet.EcpComponents.Clear();
			// Every component and joint node is replaced by a copy from dataSet; no change-event
			// suspension is done on this document's collections.
			foreach ( EcpComponent component in dataSet.EcpComponents )
			{
				_dataSet.EcpComponents.Add( component.Copy() );
			}

			//	取り付け情報の転送
			_dataSet.JointNodes.Clear();
			foreach ( ComponentJointNode jointNode in dataSet.JointNodes )
				_dataSet.JointNodes.Add( jointNode.Copy() );
			// As in Fill, the count covers components only.
			return _dataSet.EcpComponents.Count;
		}


		#endregion


		#region Private Methods

		/// <summary>
		/// 指定したテキストがコメントかどうかを検査します。
		/// </summary>
		/// <param name="text">検査するテキスト。</param>
		/// <returns>コメントであればtrue、コメントでなければfalse。</returns>
		private bool IsComment( string text )
		{
			// Callers usually trim already, but trimming here keeps the check right for any input;
			// an all-blank line is not treated as a comment.
			text = text.Trim(' ', '\t');
			if ( text == string.Empty ) return false;

			if ( text[0] == '*' ) return true;
			return false;
		}

		/// <summary>
		/// ヘッダ情報を読み込みます。
		/// </summary>
		/// <param name="streamReader">データ読み込み用ストリーム。</param>
		/// <returns>正常に読み込めればtrue、読み込めなければfalse。</returns>
		private bool ReadHeaderData( StreamReader streamReader )
		{
			// gotSign1 records a Device line and gotSign2 a Cad line; they may come in either
			// order, and reading stops right after the line that completes the pair.
			bool gotSign1 = false;
			bool gotSign2 = false;
			string readData = string.Empty;
			string textData = string.Empty;
			char[] spliters = new char[]{ ' ', '\t' };

			while ( (readData = streamReader.ReadLine()) != null )
			{
				readData = readData.Trim(spliters);
				if ( readData == string.Empty ) continue;
				if ( this.IsComment(readData) ) continue;

				//	ヘッダであるか？
				if ( readData.IndexOf( EcpDocumentTokens.Device ) != -1 )
				{
					// Only the first word after Dname= is kept, so a device name written with
					// spaces reads back as its first word; a Device line without Dname= sets an
					// empty name.
					textData = ExtractTextData( readData, EcpDocumentTokens.DeviceName );
					_dataSet.DeviceName = textData;
					gotSign1 = true;
				}
				else if ( readData.IndexOf( EcpDocumentTokens.Cad ) != -1 )
				{
					// A Cad line without a View= value falls back to the XY direction instead of
					// failing.
					if ( (textData = ExtractTextData( readData, EcpDocumentTokens.ProjectionView )) != string.Empty )
						_dataSet.ViewDirection = EcpDataSet.StringToViewDirection( textData );
					else
						_dataSet.ViewDirection = Geometry.ViewDirection.XY;
					gotSign2 = true;
				}
				//	ヘッダ終了
				if ( gotSign1 )
				{
					if ( gotSign2 )
						return true;
				}
			}
			// Reaching end of file without both lines returns false, which Open turns into
			// EcpFormatErrorException.
			return false;
		}
		
		/// <summary>
		/// コンポーネントデータを読み込みます。
		/// </summary>
		/// <param name="streamReader">データ読み込み用ストリーム。</param>
		private void ReadComponentData( StreamReader streamReader )
		{
			char[] spliters = new char[]{ ' ', '\t' };
			//	テキスト全般記録用文字列
			string readData = string.Empty;
			string textData = string.Empty;
			string componentType = string.Empty;
			string cadFileName = string.Empty;
			// dataCounter counts field lines read into ecpComponent since the block began; the
			// component is stored only when it is non-zero, so a Component line with no recognised
			// fields adds nothing.
			int dataCounter = 0;
			//	コンポーネント情報を構築するオブジェクト
			EcpComponent ecpComponent = new EcpComponent();
			// compParam stays null until a Parameter line is read; the block's bounding boxes are
			// attached to it only when the block ends, and without a parameter they are dropped.
			EcpComponentParameter compParam = null;
			
			//	コンポーネント情報の記録用にジオメトリ情報を記録しておくコレクション
			BoundingBox3dCollection boundingBoxes = new BoundingBox3dCollection();

			//	EOFまで読み込む
			while ( (readData = streamReader.ReadLine()) != null )
			{
				readData = readData.Trim(spliters);
				if ( readData == string.Empty ) continue;
				if ( this.IsComment(readData) ) continue;

				//	コンポーネント名
				if ( (textData= ExtractTextData( readData, EcpDocumentTokens.ComponentName )) != string.Empty )
				{
					ecpComponent.Name = textData;
					dataCounter++;
				}
					//	コンポーネントタイプ
				else if ( (textData = ExtractTextData( readData, EcpDocumentTokens.ComponentType )) != string.Empty )
				{
					componentType = textData;
					// The raw token is also kept in componentType because a later Parameter line
					// needs the type to choose its parser.
					ecpComponent.ComponentType = EcpDocument.EcpDocumentTokens.TokenToComponentType( componentType );
					dataCounter++;
				}
					//	回転情報
				else if ( (textData = ExtractTextData( readData, EcpDocumentTokens.RotateFlipType )) != string.Empty )
				{
					// The rotation code must parse as an unsigned integer; a negative or
					// non-numeric value throws EcpFormatErrorException naming +Trans.
					ecpComponent.RotateFlipCode = StringToNaturalNumber( "+Trans", textData );
					dataCounter++;
				}
					//	ジオメトリ保存情報
				else if ( readData.IndexOf(EcpDocumentTokens.GeometrySaveData) != -1 )
				{
					// Each +Geo_Sav line appends its boxes to the block's collection and may
					// overwrite cadFileName, so with several such lines all boxes accumulate and
					// the last Cad_File given wins.
					ReadGeometrySaveData( readData, boundingBoxes, ref cadFileName );
					ecpComponent.CadFileName = cadFileName;
					dataCounter++;
				}
					//	ジオメトリ配置情報
				else if ( readData.IndexOf(EcpDocumentTokens.GeometryAlignInfo) != -1 )
				{
					// Every +Geo_Inf line adds one alignment entry; a malformed one throws rather
					// than being skipped.
					ecpComponent.AlignmentInformations.Add( ReadGeometryAlignmentInformation( readData ) );
					dataCounter++;
				}
					//	コンポーネントパラメータ
				else if ( readData.IndexOf(EcpDocumentTokens.ComponentParameter) != -1 )
				{
					// A Parameter line that comes before +Ctype in the block throws; a None type
					// yields a null parameter.
					if ( componentType == string.Empty ) throw new EcpFormatErrorException();
					compParam = ReadComponentParameterData( EcpDocumentTokens.TokenToComponentType( componentType ), readData );
					ecpComponent.ComponentParameter = compParam;
					dataCounter++;
				}
					//	次のコンポーネント情報を見つけた
				else if ( readData.IndexOf( EcpDocumentTokens.Component ) != -1 )
				{
					// The finished component is stored before recursing; the nested call then
					// reads every remaining line, so when it returns this loop ends and the final
					// dataCounter check sees 0 and adds nothing twice.
					if ( dataCounter > 0 )
					{
						if ( compParam != null )
						{
							foreach ( BoundingBox3d box in boundingBoxes )
								compParam.BoundingBoxes.Add( box );
						}
						//	収集したデータを記録する
						_dataSet.EcpComponents.Add( ecpComponent );
						dataCounter = 0;
					}
					ReadComponentData( streamReader );
				}
					//	機械接続情報を見つけた
				else if ( readData.IndexOf( EcpDocumentTokens.JointNode ) != -1 )
				{
					// Same storing step as for a Component line, after which the joint-node reader
					// takes over the rest of the stream.
					if ( dataCounter > 0 )
					{
						if ( compParam != null )
						{
							foreach ( BoundingBox3d box in boundingBoxes )
								compParam.BoundingBoxes.Add( box );
						}
						//	収集したデータを記録する
						_dataSet.EcpComponents.Add( ecpComponent );
						dataCounter = 0;
					}
					ReadJointNodeData( streamReader );
				}
			}

			//	最後に取り込んだデータを記録する
			if ( dataCounter > 0 )
			{
				// Reached when this block is the last in the file; boxes reach the parameter only
				// here or at the two block switches above.
				if ( compParam != null )
				{
					foreach ( BoundingBox3d box in boundingBoxes )
						compParam.BoundingBoxes.Add( box );
				}
				_dataSet.EcpComponents.Add( ecpComponent );
			}

		}

		/// <summary>
		/// コンポーネントの幾何情報の配置情報を読み込みます。
		/// </summary>
		/// <param name="textData">幾何配置情報を含む文字列。</param>
		/// <returns>作成されたコンポーネントの配置基準の情報。</returns>
		private ComponentAlignmentInfo ReadGeometryAlignmentInformation(
			string textData )
		{
			// Expects a line like +Geo_Inf=<Self_Pos=1 Base_Comp=Beam Base_Pos=2>, the form
			// WriteComponentData produces; tabs become spaces so one Split handles both.
			textData = textData.Replace( '\t', ' ' );
			textData = textData.Trim( );
			if ( ( textData == string.Empty )
				|| (textData.IndexOf( EcpDocumentTokens.GeometryAlignInfo ) == -1) )
				throw new EcpFormatErrorException( "幾何配置情報の記述に誤りがあります。" );

			// Removing the token's length from the front and then requiring =< at position 0 means
			// the line must begin with the token itself, and it must end with >.
			textData = textData.Remove(0, EcpDocumentTokens.GeometryAlignInfo.Length);
			if ( ( textData == string.Empty )
				|| (textData.IndexOf( "=<" ) != 0 )
				|| ( textData[textData.Length - 1] != '>' ) )
				throw new EcpFormatErrorException( "幾何配置情報の記述に誤りがあります。" );

			//	"=<" & ">"の削除
			textData = textData.Trim( new char[] { '=', '<', '>' } );

			//	解析用分割文字列
			//	スペース5つある場合は"＝"の影響でスペースが2つ残ってしまうので
			//	どちらの場合もうひと割りする
			string readName = string.Empty;
			string readValue = string.Empty;
			// Splitting on spaces and '=' turns "Self_Pos=1 Base_Comp=Beam Base_Pos=2" into six
			// items read as three name/value pairs; extra spaces only add empty items, which the
			// loop skips.
			string[] valueArray = textData.Split( new char[] { ' ', '=' } );

			//	"Self_Pos", "Jointed_Pos", "Base_Comp"に対する
			//	readName, readValue格納
			int length = valueArray.Length - 1;
			int jointedPositionNo = -1;
			int selfPositionNo = -1;
			string jointNodeName = string.Empty;
			int dataCounter = 0;
			for (int counter = 0; counter < length; counter++)
			{
				//	データを分解する
				readName = valueArray[counter].Trim();
				if ( readName == string.Empty ) continue;
				// The pre-increment consumes the value, so the loop's own increment moves to the
				// next name: with six items, names are read at 0, 2 and 4.
				readValue = valueArray[ ++counter ].Trim();
				// Unrecognised names are skipped along with their value and do not count.
				switch ( readName )
				{
					case EcpDocumentTokens.AlignNumber:
						jointedPositionNo = EcpDocument.StringToInteger( readName, readValue );
						dataCounter++;
						break;
					case EcpDocumentTokens.SelfAlignNumber:
						selfPositionNo = EcpDocument.StringToInteger( readName, readValue );
						dataCounter++;
						break;
					case EcpDocumentTokens.AlignComponentName:
						jointNodeName = readValue;
						dataCounter++;
						break;
				}
			}
			// Exactly three recognised pairs are required, otherwise this throws; a position that
			// is not an integer has already thrown in StringToInteger.
			if ( dataCounter != 3 )
				throw new EcpFormatErrorException( "幾何配置情報の記述に誤りがあります。" );

			//	正しく情報を格納できたので作成、返答する
			return new ComponentAlignmentInfo( selfPositionNo, 0,
				jointNodeName, jointedPositionNo, 0 );
		}

		/// <summary>
		/// コンポーネントが記録していた直方体データを読み込みます。
		/// </summary>
		/// <param name="textData">コンポーネント直方体情報を含む文字列。</param>
		/// <param name="boundingBoxes">コンポーネント直方体情報の記録先。</param>
		/// <param name="cadFilePath">CADファイルパス情報の記録先。</param>
		private void ReadGeometrySaveData(
			string textData,
			BoundingBox3dCollection boundingBoxes,
			ref string cadFilePath )
		{
			//	引数を初期化
			textData = textData.Replace( '\t', ' ' );
			// Expects +Geo_Sav=<Cad_File="part.dxf" Box_Pos="x1,y1,z1, x2,y2,z2">, with one
			// Box_Pos per bounding box, as WriteComponentData writes it.
			textData = textData.Trim( );
			if ( ( textData == string.Empty )
				|| (textData.IndexOf( EcpDocumentTokens.GeometrySaveData ) == -1) )
				throw new EcpFormatErrorException( "+Geo_Sav の記述形式に誤りがあります。" );

			// As with +Geo_Inf, the token must start the line and the rest must be wrapped in =<
			// and >.
			textData = textData.Remove(0, EcpDocumentTokens.GeometrySaveData.Length);
			if ( ( textData == string.Empty )
				|| (textData.IndexOf( "=<" ) != 0 )
				|| ( textData[textData.Length - 1] != '>' ) )
				throw new EcpFormatErrorException( "+Geo_Sav の記述形式に誤りがあります。" );

			//	"=<" & ">"の削除
			textData = textData.Trim( new char[] { '=', '<', '>' } );


			//	解析用分割文字列
			string readName = string.Empty;
			string readValue = string.Empty;
			// Splitting on '=' and '"' puts each value two items after its name with an empty item
			// between; e.g. Cad_File="a" Box_Pos="1,2,3, 4,5,6" becomes [Cad_File, "", a, "
			// Box_Pos", "", "1,2,3, 4,5,6", ""].
			string[] valueArray = textData.Split( new char[] { '=', '"' } );

			//	コンポーネント直方体情報の解析
			int length = valueArray.Length - 1;
			string[] boxPositions = null;
			int dataCounter = 0;
			Vector3d minLocation = Vector3d.Zero;
			Vector3d maxLocation = Vector3d.Zero;
			for (int counter = 0; counter < length; counter++)
			{
				//	データを分解する
				//	次の文字列を取得
				readName = valueArray[counter].Trim();
				//	何もなければ
				if ( readName == string.Empty ) continue;
				//	飛ばす
				counter += 2;
				//	データ格納
				readValue = valueArray[counter].Trim();
				// Any failure inside, including a wrong coordinate count or a coordinate that
				// Vector3d.Parse rejects, is rethrown as one EcpFormatErrorException naming the
				// field.
				try
				{
					switch ( readName )
					{
						case EcpDocumentTokens.BoxPositions:
							//	直方体情報の展開
							boxPositions = readValue.Split( new char[] { ',' } );
							// A box needs exactly six comma-separated numbers, minimum corner
							// first, then maximum corner.
							if ( boxPositions.Length != 6 )
								throw new EcpFormatErrorException( EcpDocumentTokens.BoxPositions + " のデータ書式に誤りがあります。" );
							break;
						case EcpDocumentTokens.CadFileName:
							cadFilePath = readValue;
							dataCounter++;
							// continue skips the box-building code below and goes to the next
							// name; unknown names are skipped the same way.
							continue;
						default:
							continue;
					}
					//	取得したデータをVector3Dにして直方体として保存
					minLocation = Vector3d.Parse( boxPositions[0] + "," + boxPositions[1] + "," + boxPositions[2] );
					maxLocation = Vector3d.Parse( boxPositions[3] + "," + boxPositions[4] + "," + boxPositions[5] );

					//	単位を変換
					minLocation = DataStateManager.ConvertToStateUnit( minLocation, UnitType.Length, _lengthOrder );
					maxLocation = DataStateManager.ConvertToStateUnit( maxLocation, UnitType.Length, _lengthOrder );

					//	ジオメトリの直方体情報を記録しておく
					if ( ( Math.Abs( maxLocation.X - minLocation.X ) < DataStateManager.Tolerance )
						|| ( Math.Abs( maxLocation.Y - minLocation.Y ) < DataStateManager.Tolerance )
						|| ( Math.Abs( maxLocation.Z - minLocation.Z ) < DataStateManager.Tolerance ) )
					{
						// A box with any extent below DataStateManager.Tolerance is stored as
						// Empty; WriteComponentData writes Empty boxes as all-zero corners, so
						// these round-trip as Empty.
						boundingBoxes.Add( BoundingBox3d.Empty );
					}
					else
					{
						boundingBoxes.Add( new BoundingBox3d( minLocation, maxLocation ) );
					}

					//	データの取得を記録
					dataCounter++;
				}
				catch
				{
					string text = readName + "の記述形式に誤りがあります。";
					throw new EcpFormatErrorException( text );
				}
			}
		}

		/// <summary>
		/// コンポーネントの持つパラメータを取り込みます。
		/// </summary>
		/// <param name="componentType">コンポーネントタイプ。</param>
		/// <param name="textData">コンポーネントパラメータを含んだ文字列。</param>
		/// <returns>作成されたコンポーネントパラメータオブジェクト。</returns>
		private EcpComponentParameter ReadComponentParameterData( EcpComponentType componentType,
			string textData )
		{
			//	引数を初期化
			textData = textData.Replace( '\t', ' ' );
			// The line must begin with Parameter, since that many characters are removed from the
			// front; what remains is the type-specific text WriteComponentData produced.
			textData = textData.Trim( );
			if ( ( textData == string.Empty )
				|| ( textData.IndexOf( EcpDocumentTokens.ComponentParameter ) == -1 ) )
				throw new EcpFormatErrorException( "コンポーネントパラメータの記述に誤りがあります。" );

			textData = textData.Remove(0, EcpDocumentTokens.ComponentParameter.Length);

			//	作成したパラメータ情報を記録するためのオブジェクト
			EcpComponentParameter createdParameter = null;			///<	作成したコンポーネントパラメータ
			//	記録用文字列
			textData = textData.Replace( '\t', ' ' );
			textData = textData.Trim( );
			// A Parameter line with nothing after the token throws instead of yielding an empty
			// parameter.
			if ( textData == string.Empty ) throw new EcpFormatErrorException( "コンポーネントパラメータの記述に誤りがあります。" );

			//	コンポーネントタイプごとにデータを解析する
			switch ( componentType )
			{
				//	櫛歯型
				case EcpComponentType.TwoTerminalComb:
					// Each parameter type parses its own text with the unit orders it needs:
					// anchors take length only, combs, plates and frames length and weight, the
					// rest all three.
					createdParameter = EcpTwoTerminalCombParameter.Parse( textData, _lengthOrder, _weightOrder );
					break;

				//	固定端()
				case EcpComponentType.Anchor:
					createdParameter = EcpAnchorParameter.Parse( textData, _lengthOrder );
					break;

				//	はり型弾性()
				case EcpComponentType.BeamSpring:
					createdParameter = EcpBeamSpringParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	回転型弾性(-O型弾性)
				case EcpComponentType.OTypeSpring:
					createdParameter = EcpOTypeSpringParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	薄板弾性1型
				case EcpComponentType.DoubleFoldedSpring1:
					createdParameter = EcpDoubleFoldedSpring1Parameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	薄板弾性2型
				case EcpComponentType.DoubleFoldedSpring2:
					createdParameter = EcpDoubleFoldedSpring2Parameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;

				//	質量
				case EcpComponentType.RigidBodyPlate:
					createdParameter = EcpRigidBodyPlateParameter.Parse( textData, _lengthOrder, _weightOrder );
					break;
				//	剛体フレーム()
				case EcpComponentType.RigidBodyFrame:
					createdParameter = EcpRigidBodyFrameParameter.Parse( textData, _lengthOrder, _weightOrder );
					break;

				//	静電平行平板型変換器
				case EcpComponentType.ElectrostaticParallelMonotony:
					createdParameter =  EcpElectrostaticParallelMonotonyParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	圧電1軸撓み振動変換器
				case EcpComponentType.PiezoelectricDrivingBeam:
					createdParameter =  EcpPiezoelectricDrivingBeamParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	磁性型変換器
				case EcpComponentType.MagneticDrivingBeam:
					createdParameter = EcpMagneticDrivingBeamParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;

				//	音響片持ちアクチュエータ
				case EcpComponentType.AcousticActuator:
					createdParameter = EcpAcousticActuatorParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	音響流路
				case EcpComponentType.AcousticChannel:
					createdParameter = EcpAcousticChannelParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	音響空間
				case EcpComponentType.AcousticContainer:
					createdParameter = EcpAcousticContainerParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
				//	音響管
				case EcpComponentType.AcousticPipe:
					createdParameter = EcpAcousticPipeParameter.Parse( textData, _lengthOrder, _weightOrder, _timeOrder );
					break;
			}

			// Null for EcpComponentType.None, which has no case above; the caller then stores the
			// component without a parameter and its boxes are dropped.
			return createdParameter;
		}

		/// <summary>
		/// 接合点番号テーブルを読み込みます。
		/// </summary>
		/// <param name="streamReader">データ読み込み用ストリーム。</param>
		private void ReadJointNodeData( StreamReader streamReader )
		{
			char[] spliters = new char[]{ ' ', '\t' };
			//	テキスト全般記録用文字列
			string readData = string.Empty;
			string textData = string.Empty;
			string componentName = string.Empty;
			string machineNodeData = string.Empty;
			//	解析用分割文字列
			string[] valueArray = null;
			//	一時保管用変数
			int dataCounter = 0;
			int nodePointNumber = 0;
			//	一時格納用
			ComponentJointNode jointNode = new ComponentJointNode();
			

			//	EOFまで読み込む
			while ( (readData = streamReader.ReadLine()) != null )
			{
				readData = readData.Trim( spliters );
				if ( readData == string.Empty ) continue;
				if ( this.IsComment(readData) ) continue;

				//	ノード名を見つけた
				if ( (textData = ExtractTextData( readData, EcpDocumentTokens.JointNodeName )) != string.Empty )
				{
					// A later +Jname line in the same block overwrites the name; all attachment
					// lines collect in this one node until the next block begins.
					jointNode.Name = textData;
					dataCounter++;
				}

				//	接合情報を見つけた
				else if ( readData.IndexOf( EcpDocumentTokens.ComponentName ) != -1 )
				{
					// Expects a line like "+Cname=Beam Mnode=3"; Split keeps empty items, so the
					// Mnode item is found only when a single space or tab separates it from the
					// name.
					valueArray = readData.Split( spliters );
					if ( valueArray.Length > 1 )
					{
						//	コンポーネント名を見つけた
						if ( (componentName = ExtractTextData( valueArray[0], EcpDocumentTokens.ComponentName )) != string.Empty )
						{
							//	番号を見つけた
							if ( (machineNodeData = ExtractTextData( valueArray[1], EcpDocumentTokens.MachineNode )) != string.Empty)
							{
								// A node number that is not an integer throws
								// EcpFormatErrorException naming Mnode; a line missing either part
								// is passed over without adding anything.
								nodePointNumber = StringToInteger( EcpDocumentTokens.MachineNode, machineNodeData );
								jointNode.JointInformations.Add( new ComponentJointInfo( componentName, nodePointNumber ) );
								dataCounter++;
							}

						}
					}
				}
					//	次のコンポーネント情報を見つけた
				else if ( readData.IndexOf( EcpDocumentTokens.Component ) != -1 )
				{
					// As in ReadComponentData, the node is stored first and the nested reader then
					// consumes the rest of the stream.
					if ( dataCounter > 0 )
					{
						_dataSet.JointNodes.Add( jointNode );
						dataCounter = 0;
					}
					ReadComponentData( streamReader );
				}
					//	機械接続情報を見つけた
				else if ( readData.IndexOf( EcpDocumentTokens.JointNode ) != -1 )
				{
					if ( dataCounter > 0 )
					{
						_dataSet.JointNodes.Add( jointNode );
						dataCounter = 0;
					}
					ReadJointNodeData( streamReader );
				}
			}

			//	最後に取り込んだデータを記録する
			if ( dataCounter > 0 )
			{
				// Reached when the joint block is the last in the file.
				_dataSet.JointNodes.Add( jointNode );
			}
		}

		/// <summary>
		/// 指定した文字列から指定したキーの項目を取り出します。
		/// </summary>
		/// <param name="textSrc">テキストソース。</param>
		/// <param name="token">取り出す項目を示すトークン。</param>
		/// <returns>取り出された値、存在しなければstring.Empty。</returns>
		private string ExtractTextData( string textSrc, string token )
		{
			//	引数整形
			string text = textSrc.Replace( '\t', ' ' );
			//	記録用変数
			int index = -1;
			// Only the first occurrence of the token counts, and text before it is ignored.
			int tokenPos = -1;

			//	トークンを検出し、そこから"="を検出してテキストを切り出していく
			if ( (index = text.IndexOf( token )) != -1 )
			{
				//	Trimして先頭のトークンを削除
				tokenPos = index + token.Length;
				// For "Device Dname=Gyro A" and token Dname the text after the token is "=Gyro A",
				// which splits into "" and "Gyro A", and the first word Gyro is returned.
				string afterToken = text.Substring( tokenPos );
				//	"="を目印に分割
				string[] nameAndValue = afterToken.Split( '=' );
				//	正しく"="で区切れているかどうか
				//	うまくいっていたら"="が邪魔なので削除
				//	なんかよくわからないけどスペースが2以上残るので
				//	スペースでもう1回わけてから再提供
				if ( nameAndValue.Length == 2 )
				{
					// Exactly one '=' must follow the token; none or several return string.Empty,
					// as does an empty value.
					nameAndValue[1] = nameAndValue[1].Trim();
					string[] valueWords = nameAndValue[1].Split( ' ' );
					valueWords[0] = valueWords[0].Trim();
					return valueWords[0];
				}
			}
			
			//	該当項目がないときは空の文字列を返す
			return string.Empty;
		}

		/// <summary>
		/// ヘッダ情報を書き込みます。
		/// </summary>
		/// <param name="streamWriter">ヘッダデータを書き込むストリーム。</param>
		/// <remarks>
		/// <para>コンポーネントが登録されていない場合は何も行いません。</para>
		/// </remarks>
		private void WriteHeaderData( StreamWriter streamWriter )
		{
			// With no components no header is written, while Open requires Device and Cad lines to
			// be found.
			if ( _dataSet.EcpComponents.Count == 0 ) return;
			//	出力
			streamWriter.WriteLine( "*/ ヘッダー /*" );
			// These forms match ReadHeaderData, which finds the lines by IndexOf and reads the
			// values back through ExtractTextData.
			streamWriter.WriteLine( "Device " + EcpDocumentTokens.DeviceName + "=" + _dataSet.DeviceName );
			streamWriter.WriteLine( "Cad " + EcpDocumentTokens.ProjectionView + "=" + _dataSet.ViewDirectionString );
			streamWriter.WriteLine( string.Empty );
		}

		/// <summary>
		/// コンポーネント情報を書き出す
		/// </summary>
		/// <param name="streamWriter">データ書き込み用ストリーム。</param>
		private void WriteComponentData( StreamWriter streamWriter )
		{
			int boxCount = 0;
			int length = _dataSet.EcpComponents.Count;
			EcpComponent component = null;
			EcpComponentParameter compParam = null;
			string text = string.Empty;
			string param = string.Empty;
			Vector3d minLocation = Vector3d.Zero;
			Vector3d maxLocation = Vector3d.Zero;
			// Components are written in collection order, and the first component's alignment
			// lines are never written, so after a save and reload it has none.
			for ( int counter = 0; counter < length; counter++ )
			{
				//	データ分割
				component = _dataSet.EcpComponents[counter];
				compParam = component.ComponentParameter;
				//	コメント
				streamWriter.WriteLine( "*/ コンポーネント " + ( counter + 1 ).ToString( ) + " /*" );

				//	コンポーネント(初期ブロック)開始
				streamWriter.WriteLine( "Component" );
				//	コンポーネント名
				streamWriter.WriteLine( EcpDocumentTokens.ComponentName
					+ "=" + component.Name );
				//	コンポーネントタイプ
				streamWriter.WriteLine( EcpDocumentTokens.ComponentType
					+ "="
					+ EcpDocument.EcpDocumentTokens.ComponentTypeToToken(
						component.ComponentType ) );
				//	ジオメトリ回転変換方法コード
				streamWriter.WriteLine( EcpDocumentTokens.RotateFlipType
					+ "="
					+ component.RotateFlipCode.ToString() );

				//	初期コンポーネントでなければ
				if ( counter != 0 )
				{
					//	幾何配置情報
					foreach ( ComponentAlignmentInfo alignmentInfo in component.AlignmentInformations )
					{
						// Produces the +Geo_Inf=<Self_Pos=… Base_Comp=… Base_Pos=…> form that
						// ReadGeometryAlignmentInformation parses back.
						streamWriter.WriteLine( EcpDocumentTokens.GeometryAlignInfo
							+ "=<" + EcpDocumentTokens.SelfAlignNumber + "="
							+ alignmentInfo.AlignmentNumber + " "
							+ EcpDocumentTokens.AlignComponentName + "="
							+ alignmentInfo.JointComponentName + " "
							+ EcpDocumentTokens.AlignNumber + "="
							+ alignmentInfo.JointAlignmentNumber+ ">" );
					}
				}

				//	幾何描画情報
				if ( component.CadFileName != string.Empty )
				{
					// The +Geo_Sav line is written only when a CAD file name is set, so the boxes
					// of a component without one are not saved.
					text = EcpDocumentTokens.GeometrySaveData + "=<";
					text += EcpDocumentTokens.CadFileName + "=\"" + component.CadFileName + "\"";

					//	幾何配置情報
					if ( compParam != null )
					{
						// A parameter with no boxes cannot be written in this form and throws,
						// which ends the save with an exception.
						boxCount = compParam.BoundingBoxes.Count;
						if ( boxCount == 0 )
							throw new EcpFormatErrorException( "コンポーネントのボックスデータ情報が壊れているため出力に失敗しました。" );
						foreach ( BoundingBox3d bbItem in compParam.BoundingBoxes )
						{
							if ( !bbItem.IsEmpty )
							{
								//	ジオメトリ情報と寸法情報の格納
								minLocation = (Vector3d)bbItem.MinLocation;
								maxLocation = (Vector3d)bbItem.MaxLocation;
								minLocation = DataStateManager.ConvertFromStateUnit( minLocation, UnitType.Length, _lengthOrder );
								maxLocation = DataStateManager.ConvertFromStateUnit( maxLocation, UnitType.Length, _lengthOrder );
							}
							else
							{
								// Zero corners are what ReadGeometrySaveData turns back into an
								// Empty box.
								minLocation = Vector3d.Zero;
								maxLocation = Vector3d.Zero;
							}
							//	直方体の記録
							text = text + " " + EcpDocumentTokens.BoxPositions + "=\""
								+ minLocation.ToString( "e", ",") + ", "
								+ maxLocation.ToString( "e", ",") + "\"";
						}
					}

					text = text + ">";
					//	出力
					streamWriter.WriteLine( text );
				}

				//	コンポーネントパラメータ
				if ( compParam != null )
				{
					//	パラメータ情報の出力
					param = compParam.ToOrderString( _lengthOrder, _weightOrder, _timeOrder );
					// The ", " separators from ToOrderString become single spaces, and this text
					// after Parameter is what the type's Parse method receives on reading.
					param = param.Replace( ", ", " ");
					streamWriter.WriteLine( "Parameter " + param );
				}
				streamWriter.WriteLine( string.Empty );
			}
			// The extra blank line closes the component section; blank lines are skipped when
			// reading.
			streamWriter.WriteLine( string.Empty );
		}
		
		/// <summary>
		/// 接合点データ情報を書き込みます。
		/// </summary>
		/// <param name="streamWriter">接合点データ情報を書き込むストリーム。</param>
		private void WriteJointNodeData( StreamWriter streamWriter )
		{
			//	ヘッダ情報
			int jointNodeCount = _dataSet.JointNodes.Count;
			ComponentJointNode jointNode = null;
			// The banner starts with '*', so IsComment skips it on reading.
			streamWriter.WriteLine( "*/ 機械接続情報テーブル /*" );

			for ( int counter = 0; counter < jointNodeCount; counter++ )
			{
				jointNode = _dataSet.JointNodes[counter];
				//	機械接続情報
				streamWriter.WriteLine( "Joint" );
				streamWriter.WriteLine( EcpDocumentTokens.JointNodeName + "="
					+ jointNode.Name );
				foreach ( ComponentJointInfo info in jointNode.JointInformations )
				{
					// One line per attachment in the "+Cname=… Mnode=…" form with a single space
					// between, which ReadJointNodeData requires.
					streamWriter.WriteLine( EcpDocumentTokens.ComponentName + "="
						+ info.ComponentName + " " + EcpDocumentTokens.MachineNode
						+ "=" + info.NodePointNumber.ToString() );
				}
				streamWriter.WriteLine( string.Empty );
			}
			streamWriter.WriteLine( string.Empty );
		}


		#endregion


		#region Workers

		/// <summary>
		/// 指定した文字列から指定した変数へ変換を実行します。
		/// </summary>
		/// <param name="name">変数名。</param>
		/// <param name="textValue">変数テキスト。</param>
		/// <returns>変換結果の数値。</returns>
		private static int StringToInteger( string name, string textValue )
		{
			int retIntValue = 0;
			try
			{
				// Any parse failure, including overflow or a null text, is reported as
				// EcpFormatErrorException carrying the field name.
				retIntValue = Int32.Parse( textValue );
			}
			catch
			{
				string text = name + "の記述形式に誤りがあります。";
				throw new EcpFormatErrorException( text );
			}
			return retIntValue;
		}

		/// <summary>
		/// 指定した文字列から指定した変数へ変換を実行します。
		/// </summary>
		/// <param name="name">変数名。</param>
		/// <param name="textValue">変数テキスト。</param>
		/// <returns>変換結果の数値。</returns>
		private static uint StringToNaturalNumber( string name, string textValue )
		{
			uint retIntValue = 0;
			try
			{
				// UInt32.Parse rejects negative values, so a negative code also becomes
				// EcpFormatErrorException.
				retIntValue = UInt32.Parse( textValue );
			}
			catch
			{
				string text = name + "の記述形式に誤りがあります。";
				throw new EcpFormatErrorException( text );
			}
			return retIntValue;
		}
		#endregion


		#region Component's Fields

		/// <summary>
		/// ドキュメントが保持するコンポーネント情報のセット。
		/// </summary>
		private EcpDataSet _dataSet = null;

		#endregion


		#region Component's Properties

		/// <summary>
		/// このインスタンスのロードに使用したファイルのパスを取得します。
		/// </summary>
		public string LoadFilePath
		{
			// Empty until an Open succeeds, and again after Close.
			get { return _loadFileName; }
		}

		/// <summary>
		/// ドキュメント内でのロードしたデータの長さの単位を取得設定します。
		/// </summary>
		public OrderType LengthOrder
		{
			// Used by every read and write path for length conversion; set it before Open or Save,
			// because changing it later does not rescale data already loaded.
			get { return _lengthOrder; }
			set { _lengthOrder = value; }
		}

		/// <summary>
		/// ドキュメント内でのロードしたデータの重さの単位を取得設定します。
		/// </summary>
		public OrderType WeightOrder
		{
			// Used the same way as LengthOrder for weights in parameter parsing and writing.
			get { return _weightOrder; }
			set { _weightOrder = value; }
		}

		/// <summary>
		/// ドキュメント内でのロードしたデータの時間の単位を取得設定します。
		/// </summary>
		public OrderType TimeOrder
		{
			// Used the same way as LengthOrder for times in parameter parsing and writing.
			get { return _timeOrder; }
			set { _timeOrder = value; }
		}

		#endregion


		#region Private Fields

		/// <summary>
		/// Path of the last successful Open; Save() writes back to it.
		/// </summary>
		private string _loadFileName = string.Empty;

		///<summary> ドキュメントが展開された長さの単位を取得設定します。 </summary>
		private OrderType _lengthOrder = OrderType.None;

		///<summary> ドキュメントが展開された重さの単位を取得設定します。 </summary>
		private OrderType _weightOrder = OrderType.None;

		///<summary> ドキュメントが展開された時間の単位を取得設定します。 </summary>
		private OrderType _timeOrder = OrderType.None;

		#endregion
	}
}
