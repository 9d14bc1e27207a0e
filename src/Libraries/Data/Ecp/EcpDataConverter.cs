/*
 * Turns SSL solid data into a single ECP component and back again. ConvertFrom walks the solids of
 * an SslDataSet. For each candidate it clears and refills _boundingBoxes through GetBoundingBoxes,
 * then lets the subclass's AnalyzeSslSolidData and GetComponentParameter read the shape, and it
 * stops at the first candidate that yields a parameter. ConvertTo hands an EcpDataSet to
 * SslDataConverter. For that direction, subclasses build solids from stroke tables, which are
 * lists of axis-aligned moves that AnalyzeStrokeData extrudes into a prism.
 * GetDataConverterFromType picks the subclass for a component type.
 */
using System;
using System.Collections;

using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	///*************************************************************************************************
	/// <summary>
	///   ＥＣＰ部品とＳＳＬデータとの変換過程を制御する基底クラス
	/// </summary>
	///*************************************************************************************************
	public abstract class EcpDataConverter : IDataConverter
	{

		//==============================================================================================
		// [インスタンス変数]
		//==============================================================================================
		private readonly EcpComponentType	_type;
		/// <summary>
		/// Set at the start of ConvertFrom's SslDataSet branch and set back to null before that
		/// method returns its result.
		/// </summary>
		protected DataSetBase				_dataSet;
		/// <summary>
		/// When null, the debug dumps in ConvertFrom, SnapBoundingBoxes and the subclasses are
		/// skipped.
		/// </summary>
		protected DebuggingSupporter		_debuggingSupporter;
		/// <summary>
		/// Per-candidate boxes: ConvertFrom clears this list before each GetBoundingBoxes call, and
		/// subclasses read it afterwards in AnalyzeSslSolidData and GetComponentParameter, so its
		/// contents belong to the solid currently being tested.
		/// </summary>
		protected BoundingBox3dCollection	_boundingBoxes;

		//==============================================================================================
		// [コンストラクタ]
		//==============================================================================================
		protected EcpDataConverter(EcpComponentType componentType)
		{
			_type			= componentType;
			_boundingBoxes	= new BoundingBox3dCollection();
		}

		//==============================================================================================
		// [抽象メソッド]
		//==============================================================================================
		// 解析対象となるＳＳＬソリッド・データを作成し，それを返す．
		internal abstract SslSolidData CreateSolidData(EcpComponentParameter parameter);

		// 解析結果から部品のパラメータを作成し，それを返す．
		protected abstract EcpComponentParameter GetComponentParameter(SslSolidData sslSolidData);

		//==============================================================================================
		// [インスタンスメソッド]
		//==============================================================================================
		// ストローク・テーブルを開始位置から押し出し，ＳＳＬソリッド・データを作成します．
		internal virtual SslSolidData AnalyzeStrokeData(EcpDataConverter.StrokeDataCollection strokeRows, Vector3d startLocation, double depth)
		{
			// Negative depth is refused, while zero depth is accepted and puts the top and bottom
			// layers at the same height.
			if(strokeRows == null || depth < 0)
				return null;

			// locations[0] traces the top outline at startLocation.Z and locations[1] the bottom
			// one at Z - depth; each is moved in place as the rows are applied.
			Vector3d[]			locations	= new Vector3d[]
			{
				startLocation,
				new Vector3d(startLocation.X, startLocation.Y, startLocation.Z - depth)
			};
			// Vertices are numbered from 1, matching the one-based numbers that loops and blocks
			// use.
			int					vertexCount	= 0;
			NumberCollection	lastNumbers	= new NumberCollection();
			SslSolidData		solidData	= new SslSolidData();

			//
			// 上面と下面の頂点を作成．
			//
			for(int layer = 0; layer < 2; layer++)
			{
				// Each row adds the current point first and then moves by Length along its
				// Direction, so a table of n rows lays down n + 1 points per layer; a Direction
				// other than the four axis flags adds a point without moving.
				foreach(EcpDataConverter.StrokeData row in strokeRows)
				{
					vertexCount++;
					solidData.Vertices.Add(locations[layer]);

					switch(row.Direction)
					{
						case DirectionFlag.PlusX:
							locations[layer].X	+= row.Length;
							break;
						case DirectionFlag.PlusY:
							locations[layer].Y	+= row.Length;
							break;
						case DirectionFlag.MinusX:
							locations[layer].X	-= row.Length;
							break;
						case DirectionFlag.MinusY:
							locations[layer].Y	-= row.Length;
							break;
					}
				}

				// The point reached after the last stroke is kept as a vertex, and the edge from
				// it back to the first vertex is implied, so tables leave out the closing stroke.
				// lastNumbers records the highest vertex number of each layer: with 3 rows, 4 and
				// then 8.
				vertexCount++;
				solidData.Vertices.Add(locations[layer]);
				lastNumbers.Add(vertexCount);
			}

			// The top loop runs 1..n in stroke order and the bottom loop runs from 2n down to n +
			// 1, so the two caps wind in opposite directions; with n = 4 they are 1,2,3,4 and
			// 8,7,6,5.
			SslFaceData		face	= new SslFaceData();
			SslLoopData		loop	= new SslLoopData();

			//
			// 上面．
			//
			for(int i = 1; i <= lastNumbers[0]; i++)
				loop.VertexNumberSet.Add(i);

			face.Loops.Add(loop);
			solidData.Faces.Add(face);

			//
			// 下面．
			//
			face	= new SslFaceData();
			loop	= new SslLoopData();

			for(int i = lastNumbers[1]; i > lastNumbers[0]; i--)
				loop.VertexNumberSet.Add(i);

			face.Loops.Add(loop);
			solidData.Faces.Add(face);

			//
			// 側面．
			//
			for(int i = 1; i <= lastNumbers[0]; i++)
			{
				face	= new SslFaceData();
				loop	= new SslLoopData();

				// Each side face joins top edge i to i + 1 with the matching bottom edge as (i, n
				// + i, n + i + 1, i + 1), and the last one wraps to vertex 1, so with n = 4 the
				// sides are (1,5,6,2), (2,6,7,3), (3,7,8,4) and (4,8,5,1).
				if(i != lastNumbers[0])
				{
					loop.VertexNumberSet.AddRange(new int[]
					{
						i,
						lastNumbers[0] + i,
						lastNumbers[0] + i + 1,
						i + 1
					});
				}
				else
				{
					loop.VertexNumberSet.AddRange(new int[]
					{
						i,
						lastNumbers[0] + lastNumbers[0],
						lastNumbers[0] + 1,
						1
					});
				}

				face.Loops.Add(loop);
				solidData.Faces.Add(face);
			}

			//
			// ブロック．
			//
			SslBlockData	block		= new SslBlockData();
			// The single block takes every face, 2 + n in all, numbered 1 to faceCount in the
			// order they were added.
			int				faceCount	= solidData.Faces.Count;

			for(int i = 1; i <= faceCount; i++)
				block.FaceNumber.Add(i);

			solidData.Blocks.Add(block);

			return solidData;
		}

		// 立体の解析に使用する立体を形成するようなストローク・テーブルを作成し，それを返します．
		internal virtual EcpDataConverter.StrokeDataCollection GetInnerStrokeTable(EcpComponentParameter parameter)
		{
			// The base builds no table; subclasses that create solids override this and
			// GetOuterStrokeTable.
			return null;
		}

		// 立体の解析に使用する外形を形成するようなストローク・テーブルを作成し，それを返します．
		internal virtual EcpDataConverter.StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter)
		{
			return null;
		}

		protected virtual bool AnalyzeSslSolidData(SslSolidData solidData)
		{
			// By default any solid is accepted; subclasses override this to check the shape and
			// store the measurements that GetComponentParameter later uses.
			return true;
		}

		// 各ブロックの外形の境界ボックスを取得します．
		protected virtual bool GetBoundingBoxes(SslSolidData solidData)
		{
			// Boxes are appended, one per block in block order, and nothing is removed here;
			// ConvertFrom clears _boundingBoxes beforehand.
			if(MatchNumberOfBlocks(solidData) == false)
				return false;

			int				count	= solidData.NumberOfBlocks;
			BoundingBox3d	bbox;

			for(int i = 0; i < count; i++)
			{
				bbox	= solidData.GetBlockOuterBounds(i);
				_boundingBoxes.Add(bbox);
			}

			return true;
		}

		// 立体形状を調べ，最上面のインデックスを返します．
		protected virtual int[] GetTopFaceIndex(SslSolidData sslSolidData)
		{
			// The base finds no face; subclasses override this with their own search.
			return null;
		}

		// 指定された角の頂点から始まるように頂点番号を並べ替え，０始まりのインデックスとして返します．
		protected NumberCollection SortIndices(NumberCollection numberSet, Vector3dCollection vertices, CornerAlignment startPoint)
		{
			// Returns the loop's vertex numbers rotated so the chosen corner comes first,
			// converted to zero-based indices. Example: numbers 5,6,7,8 at (1,0),(1,1),(0,1),(0,0)
			// with LeftLower give 7,4,5,6.
			if(numberSet == null || vertices == null)
				return null;

			NumberCollection	sorted		= new NumberCollection();
			double				dx			= 0;
			double				dy			= 0;
			Vector3d			v			= Vector3d.Zero;
			// The scan starts from the first vertex and replaces the corner only when a point lies
			// beyond it by more than DataStateManager.Tolerance in X, or matches it in X within
			// tolerance and lies beyond it in Y; on ties the earliest point wins.
			Vector3d			corner		= vertices[numberSet[0] - 1];
			int					count		= numberSet.Count;
			int					startIndex	= 0;

			// LeftLower prefers the smallest X, then the smallest Y; LeftUpper the smallest X,
			// then the largest Y; RightLower the largest X, then the smallest Y; RightUpper the
			// largest X, then the largest Y.
			if(startPoint == CornerAlignment.LeftLower)
			{
				for(int i = 0; i < count; i++)
				{
					v	= vertices[numberSet[i] - 1];
					dx	= corner.X - v.X;
					if(dx > DataStateManager.Tolerance)
					{
						corner		= v;
						startIndex	= i;
					}
					else if(Math.Abs(dx) <= DataStateManager.Tolerance)
					{
						dy	= corner.Y - v.Y;
						if(dy > DataStateManager.Tolerance)
						{
							corner		= v;
							startIndex	= i;
						}
					}
				}
			}
			else if(startPoint == CornerAlignment.LeftUpper)
			{
				for(int i = 0; i < count; i++)
				{
					v	= vertices[numberSet[i] - 1];
					dx	= corner.X - v.X;
					if(dx > DataStateManager.Tolerance)
					{
						corner		= v;
						startIndex	= i;
					}
					else if(Math.Abs(dx) <= DataStateManager.Tolerance)
					{
						dy	= v.Y - corner.Y;
						if(dy > DataStateManager.Tolerance)
						{
							corner		= v;
							startIndex	= i;
						}
					}
				}
			}
			else if(startPoint == CornerAlignment.RightLower)
			{
				for(int i = 0; i < count; i++)
				{
					v	= vertices[numberSet[i] - 1];
					dx	= v.X - corner.X;
					if(dx > DataStateManager.Tolerance)
					{
						corner		= v;
						startIndex	= i;
					}
					else if(Math.Abs(dx) <= DataStateManager.Tolerance)
					{
						dy	= corner.Y - v.Y;
						if(dy > DataStateManager.Tolerance)
						{
							corner		= v;
							startIndex	= i;
						}
					}
				}
			}
			else if(startPoint == CornerAlignment.RightUpper)
			{
				for(int i = 0; i < count; i++)
				{
					v	= vertices[numberSet[i] - 1];
					dx	= v.X - corner.X;
					if(dx > DataStateManager.Tolerance)
					{
						corner		= v;
						startIndex	= i;
					}
					else if(Math.Abs(dx) <= DataStateManager.Tolerance)
					{
						dy	= v.Y - corner.Y;
						if(dy > DataStateManager.Tolerance)
						{
							corner		= v;
							startIndex	= i;
						}
					}
				}
			}

			// The rotation puts the tail from startIndex first and then the head; any other
			// startPoint value leaves startIndex at 0, so the numbers are only shifted to
			// zero-based.
			for(int i = startIndex; i < count; i++)
				sorted.Add(numberSet[i] - 1);

			for(int i = 0; i < startIndex; i++)
				sorted.Add(numberSet[i] - 1);

			return sorted;
		}

		public virtual bool CanConvertFrom(Type sourceType)
		{
			// Both directions are declared only for SslDataSet, compared by exact Type equality.
			if(sourceType == typeof(SslDataSet))
				return true;

			return false;
		}

		public virtual bool CanConvertTo(Type destinationType)
		{
			if(destinationType == typeof(SslDataSet))
				return true;

			return false;
		}

		// ＳＳＬデータ・セットを解析し，ＥＣＰデータ・セットに変換します．
		public virtual DataSetBase ConvertFrom(DataSetBase dataSet)
		{
			if(dataSet == null)
				return null;

			DataSetBase		result	= null;

			if(dataSet is SslDataSet)
			{
				_dataSet	= dataSet;

				EcpDataSet				ecpDataSet		= null;
				SslDataSet				sslDataSet		= dataSet as SslDataSet;
				EcpComponent			component		= null;
				EcpComponentParameter	parameter		= null;
				// With a block-count list, candidates come from GetFirstSolidData and
				// GetNextSolidData, trying each count in list order. With null, every SslSolidData
				// in Shapes is tried in order, and nextShape marks where the scan resumes.
				int[]					blockNumbers	= ConvertibleNumberOfSslBlocks;
				int						foundNumber		= 0;
				SslSolidData			solidData		= null;
				int						shapeCount		= sslDataSet.Shapes.Count;
				int						nextShape		= 0;

				if(blockNumbers != null)
				{
					foreach(int number in blockNumbers)
					{
						solidData	= sslDataSet.GetFirstSolidData(number);
						if(solidData != null)
						{
							foundNumber	= number;
							break;
						}
					}

					// No solid has any of the listed block counts, so there is nothing to convert.
					if(foundNumber == 0)
						return null;
				}
				else
				{
					for(int i = 0; i < shapeCount; i++)
					{
						solidData	= sslDataSet.Shapes[i] as SslSolidData;
						if(solidData != null)
						{
							nextShape	= i + 1;
							break;
						}
					}
				}

				string	res	= string.Empty;
				// Each pass tests one candidate, computing the bounding boxes first because the
				// later steps read _boundingBoxes. The loop ends at the first candidate that gives
				// a non-null parameter, or when no further solid is found.
				while(solidData != null)
				{
					_boundingBoxes.Clear();

					if(GetBoundingBoxes(solidData))
					{
						if(_debuggingSupporter != null)
						{
							res	 = "##############################\n";
							res	+= "# " + EcpComponent.ComponentTypeToString(ConvertibleType);
							res	+= "\n##############################\n";
							_debuggingSupporter.DumpString(res);
							SnapBoundingBoxes();
						}

						if(AnalyzeSslSolidData(solidData))
						{
							// A new EcpDataSet is made for each candidate that passes analysis. If
							// the parameter comes back null, that empty set stays in ecpDataSet
							// and is returned when no later candidate succeeds.
							ecpDataSet	= new EcpDataSet();
							parameter	= GetComponentParameter(solidData);
							if(parameter != null)
							{
								component						= new EcpComponent();
								component.ComponentParameter	= parameter;
								ecpDataSet.EcpComponents.Add(component);
								break;
							}
						}
					}

					// Moves to the next candidate, again trying the block counts in list order.
					if(blockNumbers != null)
					{
						foreach(int number in blockNumbers)
						{
							solidData	= sslDataSet.GetNextSolidData(number);
							if(solidData != null)
							{
								foundNumber	= number;
								break;
							}
						}

						if(foundNumber == 0)
							return null;
					}
					else
					{
						// Cleared first so that the loop ends when no SslSolidData remains after
						// nextShape.
						solidData	= null;
						for(int i = nextShape; i < shapeCount; i++)
						{
							solidData	= sslDataSet.Shapes[i] as SslSolidData;
							if(solidData != null)
							{
								nextShape	= i + 1;
								break;
							}
						}
					}
				}

				// Null when the set held no solid or no candidate passed analysis.
				result	= ecpDataSet;
			}

			_dataSet	= null;

			return result;
		}

		// ＥＣＰデータ・セットを指定された型のデータ・セットに変換します．
		public virtual DataSetBase ConvertTo(DataSetBase dataSet, Type destinationType)
		{
			// Only SslDataSet is a valid target, and the input must be an EcpDataSet; the SSL data
			// itself is built by SslDataConverter.
			if(dataSet == null || CanConvertTo(destinationType) == false)
				return null;

			EcpDataSet	ecpDataSet	= dataSet as EcpDataSet;
			if(ecpDataSet == null)
				return null;

			DataSetBase	result	= null;

			if(destinationType == typeof(SslDataSet))
			{
				SslDataConverter	converter	= new SslDataConverter();
				result	= converter.ConvertFrom(ecpDataSet);
			}

			return result;
		}

		// ソリッド・データのブロック数が変換可能な数かどうかを調べます．
		public virtual bool MatchNumberOfBlocks(SslSolidData solidData)
		{
			if(solidData == null)
				return false;

			bool	matched			= false;
			int[]	blockNumbers	= ConvertibleNumberOfSslBlocks;

			// A null list means any block count is accepted.
			if(blockNumbers == null)
				return true;

			foreach(int number in blockNumbers)
			{
				if(solidData.NumberOfBlocks == number)
				{
					matched	= true;
					break;
				}
			}

			return matched;
		}

		// 境界ボックスの情報をデバッグ出力します．
		public virtual void SnapBoundingBoxes()
		{
			if(_debuggingSupporter == null)
				return;

			int				count	= _boundingBoxes.Count;
			BoundingBox3d	bbox;
			string			res		= string.Empty;

			// Boxes are labelled from 1 in the dump.
			for(int i = 1; i <= count; i++)
			{
				bbox	= _boundingBoxes[i - 1];
				res		 = "##### 境界ボックス (" + i.ToString() + ") #####\n";
				res		+= "最小位置(x, y, z) : \n    " + bbox.MinLocation.ToString("e", ",") + "\n";
				res		+= "最大位置(x, y, z) : \n    " + bbox.MaxLocation.ToString("e", ",") + "\n";
				_debuggingSupporter.DumpString(res);
			}
		}

		//==============================================================================================
		// [クラスメソッド]
		//==============================================================================================
		// 部品のタイプに対応する変換器を作成し，それを返します．
		public static EcpDataConverter GetDataConverterFromType(EcpComponentType componentType)
		{
			// Factory for the concrete converters; a type without a converter gives null.
			switch(componentType)
			{
				case EcpComponentType.TwoTerminalComb:
					return new EcpTwoTerminalCombDataConverter();
				case EcpComponentType.Anchor:
					return new EcpAnchorDataConverter();
				case EcpComponentType.BeamSpring:
					return new EcpBeamSpringDataConverter();
				case EcpComponentType.OTypeSpring:
					return new EcpOTypeSpringDataConverter();
				case EcpComponentType.DoubleFoldedSpring1:
					return new EcpDoubleFoldedSpring1DataConverter();
				case EcpComponentType.DoubleFoldedSpring2:
					return new EcpDoubleFoldedSpring2DataConverter();
				case EcpComponentType.RigidBodyPlate:
					return new EcpRigidBodyPlateDataConverter();
				case EcpComponentType.RigidBodyFrame:
					return new EcpRigidBodyFrameDataConverter();
				case EcpComponentType.ElectrostaticParallelMonotony:
					return new EcpElectrostaticParallelMonotonyDataConverter();
				case EcpComponentType.PiezoelectricDrivingBeam:
					return new EcpPiezoelectricDrivingBeamDataConverter();
				case EcpComponentType.MagneticDrivingBeam:
					return new EcpMagneticDrivingBeamDataConverter();
				case EcpComponentType.AcousticActuator:
					return new EcpAcousticActuatorDataConverter();
				case EcpComponentType.AcousticChannel:
					return new EcpAcousticChannelDataConverter();
				case EcpComponentType.AcousticContainer:
					return new EcpAcousticContainerDataConverter();
				case EcpComponentType.AcousticPipe:
					return new EcpAcousticPipeDataConverter();
				default:
					return null;
			}
		}

		//==============================================================================================
		// [インスタンスプロパティ]
		//==============================================================================================
		public abstract int[] ConvertibleNumberOfSslBlocks
		{
			// Block counts a subclass can convert. Null lets any count through MatchNumberOfBlocks
			// and makes ConvertFrom try every solid in Shapes.
			get;
		}

		public EcpComponentType ConvertibleType
		{
			get
			{
				return _type;
			}
		}

		public DebuggingSupporter DebuggingSupporter
		{
			get
			{
				return _debuggingSupporter;
			}
			set
			{
				_debuggingSupporter	= value;
			}
		}

		//==============================================================================================
		// [内部クラス]
		//==============================================================================================
		// ストローク・テーブルの行のコレクション．
		internal class StrokeDataCollection : CollectionBase
		{
			public StrokeDataCollection()
			{
			}

			public int Add(EcpDataConverter.StrokeData strokeTableRow)
			{
				// Typed wrapper over CollectionBase's InnerList for stroke rows.
				return InnerList.Add(strokeTableRow);
			}

			public void AddRange(EcpDataConverter.StrokeData[] strokeTableRowArray)
			{
				InnerList.AddRange(strokeTableRowArray);
			}

			public bool Contains(EcpDataConverter.StrokeData strokeTableRow)
			{
				return InnerList.Contains(strokeTableRow);
			}

			public void CopyTo(EcpDataConverter.StrokeData[] array, int index)
			{
				InnerList.CopyTo(array, index);
			}

			public int IndexOf(EcpDataConverter.StrokeData strokeTableRow)
			{
				return InnerList.IndexOf(strokeTableRow);
			}

			public void Insert(int index, EcpDataConverter.StrokeData strokeTableRow)
			{
				InnerList.Insert(index, strokeTableRow);
			}

			public void Remove(EcpDataConverter.StrokeData strokeTableRow)
			{
				InnerList.Remove(strokeTableRow);
			}

			public EcpDataConverter.StrokeData this[int index]
			{
				get
				{
					// Out-of-range indexes throw IndexOutOfRangeException from this check.
					if(index < 0 || index >= InnerList.Count)
						throw new IndexOutOfRangeException();

					return (EcpDataConverter.StrokeData)InnerList[index];
				}
				set
				{
					if(index < 0 || index >= InnerList.Count)
						throw new IndexOutOfRangeException();

					InnerList[index]	= value;
				}
			}
		}

		// ストローク・テーブルの行．
		internal struct StrokeData
		{
			/// <summary>
			/// AnalyzeStrokeData reads only Direction and Length; in the O-type tables
			/// IndexOfVertex equals the row's position.
			/// </summary>
			public int				IndexOfVertex;
			public DirectionFlag	Direction;
			public double			Length;

			public StrokeData(int indexOfVertex, DirectionFlag direction, double length)
			{
				IndexOfVertex	= indexOfVertex;
				Direction		= direction;
				Length			= length;
			}
		}
	}
}
