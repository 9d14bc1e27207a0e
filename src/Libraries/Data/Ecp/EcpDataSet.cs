/*
 * Places a set of mechanical components against each other from their edge geometry and rotation,
 * and derives which component nodes are joined. CreateGeometryArrangementInformation turns each
 * component's boxes into a flat edge table, pairs each edge with the closest parallel edges of
 * earlier components, and records the winners as alignment infos. CorrectOrder makes those links
 * two-way, levels and sorts the components, keeps one direction per link and then calls
 * UpdateConfigurations. That method rebuilds the edge table and moves each component's bounds so
 * its linked edge meets its partner's. UpdateJointNodes reads the alignment infos of components
 * from index 1 onward and groups shared component/node pairs into named joint nodes. Component
 * changes reach ComponentsChanged directly, or as one deferred event when ValidateChangedEvents
 * has been false.
 */
using System;
using System.Collections;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// EcpDataSet の型名前空間情報
	/// </summary>
	public sealed class EcpDataSet : DataSetBase
	{
	//=-=-=-=- フィールド変数 =-=-=-=-
		[NonSerialized()] private string	_deviceName = string.Empty;		//!< デバイス名
		/// <summary>
		/// Set directly or through ViewDirectionString, and carried over by Clone and Copy.
		/// </summary>
		[NonSerialized()] private ViewDirection	_viewDirection;			//!< デバイスの向いている方向
		/// <summary>
		/// Component order matters: edge matching compares each component only with those before
		/// it, and the offset pass needs each partner's row to come earlier.
		/// </summary>
		[NonSerialized()] private EcpComponentCollection	_components;		//!< EcpComponent の配列
		/// <summary>
		/// Flat edge table in which each component's rows are contiguous and follow component
		/// order; both CreateGeometryArrangementInformation and UpdateConfigurations clear and
		/// refill it.
		/// </summary>
		[NonSerialized()] private GeometryArrangementTableRowCollection	_geoTableRows;	//!< 幾何判定ボックスの配列
		/// <summary>
		/// Filled only by UpdateJointNodes, which clears it first.
		/// </summary>
		[NonSerialized()] private ComponentJointNodeCollection	_jointNodes;		//!< ジョイント情報を保持する配列
		/// <summary>
		/// When false, component changes set _wasChanged instead of raising ComponentsChanged.
		/// </summary>
		[NonSerialized()] private bool	_validateChangedEvents = true;	//!< 変更済みイベントを通知可能かどうか(true で通知可能, false で通知不可)
		/// <summary>
		/// Pending flag that the ValidateChangedEvents setter turns into a single event when
		/// notifications are switched back on.
		/// </summary>
		[NonSerialized()] private bool	_wasChanged;				//!< フラグが変更されたかどうか(true で変更された, false で未変更)
		/// <summary>
		/// Backing delegate for the ComponentsChanged event, whose accessors add and remove
		/// handlers here.
		/// </summary>
		[NonSerialized()] private EventHandler	OnComponentsChangedEvent;				//!< 変更

	//<- ########################	### 内部的構造体の定義
		internal struct InternalJointItem
		{
			/// <summary>
			/// GetJointTableInformations gives both items of a pair the same name, for example
			/// "joint001", and UpdateJointNodes groups on it.
			/// </summary>
			public string	JointName;
			public ComponentJointInfo	JointInfo;
			/// <summary>
			/// Set on an item that repeats an earlier item's JointInfo, so that UpdateJointNodes
			/// leaves it out.
			/// </summary>
			public bool	DeleteFlag;
			/// <summary>
			/// Builds the JointInfo from the component name and node number and starts the item as
			/// not deleted.
			/// </summary>
			public InternalJointItem(string jointName, string componentName, int nodeNumber)
			{
				JointName = jointName;
				JointInfo = new ComponentJointInfo(componentName, nodeNumber);
				DeleteFlag = false;
			}
			/// <summary>
			/// Runs the three-argument constructor first, then overrides DeleteFlag, so that a
			/// rebuilt item can keep or set its deletion mark.
			/// </summary>
			public InternalJointItem(string jointName, string componentName, int nodeNumber, bool isDelete) : this (jointName, componentName, nodeNumber) { DeleteFlag = isDelete; }
			/// <summary>
			/// Orders by joint name, then component name, then node number, giving -1, 0 or 1.
			/// Example: ("joint002","A",3) against ("joint002","A",5) has equal names, and sub is
			/// -2, so the result is -1.
			/// </summary>
			public int CompareTo(InternalJointItem jointItem)
			{
				int ret = JointName.CompareTo(jointItem.JointName);
				if (ret != 0) { return ret; }
				ret = JointInfo.ComponentName.CompareTo(jointItem.JointInfo.ComponentName);
				if (ret != 0) { return ret; }
				int sub = JointInfo.NodePointNumber - jointItem.JointInfo.NodePointNumber;
				if (sub > 0) { ret =  1;}
				else if (sub < 0) { ret = -1; }
				else { ret = 0; }
				return ret;
			}
		}
		// 補正データテーブル
		internal sealed class CorrectiveTableRow
		{
			/// <summary>
			/// Name used to match this row against the JointComponentName of alignment infos.
			/// </summary>
			private string _componentName;
			/// <summary>
			/// A value of 0 means the level pass in CorrectOrder has not reached this row yet;
			/// assigned levels start at 1.
			/// </summary>
			private uint _level;
			/// <summary>
			/// Working copy of the component's links. CorrectOrder adds mirrored entries and
			/// removes others here before writing the result back to the component.
			/// </summary>
			private ComponentAlignmentInfoCollection _alignInformations;
			public CorrectiveTableRow(string componentName)
			{
				_componentName = componentName;
				_level = 0;
				_alignInformations = new ComponentAlignmentInfoCollection();
			}
			/// <summary>
			/// Returns the live collection, so callers add and remove entries in place.
			/// </summary>
			public ComponentAlignmentInfoCollection AlignmentInformations { get { return _alignInformations; } }
			public string ComponentName { get { return _componentName; } }
			/// <summary>
			/// Read and written by SetCorrectiveTableLevel and CorrectOrder, and used as the sort
			/// key by CorrectiveTableRowComparer.
			/// </summary>
			public uint Level
			{
				get { return _level; }
				set { _level = value; }
			}
		}
		// 機械接続情報設定テーブル高速ソート用
		internal sealed class InternalJointItemComparer : System.Collections.Generic.IComparer<InternalJointItem>
		{
			#region IComparer メンバ

			/// <summary>
			/// Hands the ordering to InternalJointItem.CompareTo and returns its sign, so List.Sort
			/// places items sharing a joint name next to each other.
			/// </summary>
			int System.Collections.Generic.IComparer<InternalJointItem>.Compare(InternalJointItem x, InternalJointItem y)
			{
				if (x.GetType() != typeof(InternalJointItem) || y.GetType() != typeof(InternalJointItem))
				{
					throw new ArgumentException();					
				}

				InternalJointItem jointItemA = (InternalJointItem)x;
				InternalJointItem jointItemB = (InternalJointItem)y;
				// CompareTo may be evaluated twice per call; the result is still normalised to 1,
				// -1 or 0.
				if (jointItemA.CompareTo(jointItemB) > 0) 
				{
					return 1; 
				}
				else if (jointItemA.CompareTo(jointItemB) < 0) 
				{ 
					return -1; 
				}
				return 0;
			}
			#endregion

		}

		// 補正データテーブル高速ソート用
		internal sealed class CorrectiveTableRowComparer : System.Collections.Generic.IComparer<CorrectiveTableRow>
		{
			#region IComparer メンバ

			/// <summary>
			/// Orders rows by Level in ascending order only. List.Sort is not stable, so rows with
			/// equal levels can come out in any relative order.
			/// </summary>
			int System.Collections.Generic.IComparer<CorrectiveTableRow>.Compare(CorrectiveTableRow x, CorrectiveTableRow y)
			{
				if (x.GetType() != typeof(CorrectiveTableRow) || y.GetType() != typeof(CorrectiveTableRow))
				{
					throw new ArgumentException();					
				}

				CorrectiveTableRow rowA = (CorrectiveTableRow)x;
				CorrectiveTableRow rowB = (CorrectiveTableRow)y;

				if (rowA == null || rowB == null)
				{
					throw new ArgumentException();					
				}

				// Equal levels return 0, which lets the sort place such rows in any order.
				if (rowA.Level > rowB.Level) 
				{
					return 1;
				}
				else if (rowA.Level< rowB.Level) 
				{
					return -1;
				}

				return 0;
			}
			#endregion

		}

	//<- ########################	### コンストラクタ ###
		/// <summary>
		/// EcpDataSet メンバ変数のクリア
		/// </summary>
		public EcpDataSet() : base ()
		{
			// Both constructors create empty collections and subscribe to the components' Changed
			// event, so that edits made through EcpComponents reach OnComponentsChanged.
			_components = new EcpComponentCollection();
			_geoTableRows = new GeometryArrangementTableRowCollection();
			_jointNodes = new ComponentJointNodeCollection();
			_components.Changed += new EventHandler(this.OnComponentsChanged);
		}
		/// <summary>
		/// EcpDataSet メンバ変数 dataSetName を初期化
		/// </summary>
		/// <param name="dataSetName">データ名</param>
		public EcpDataSet(string dataSetName) : base (dataSetName)
		{
			// Same set-up as the parameterless constructor, after the base class has received the
			// name.
			_components = new EcpComponentCollection();
			_geoTableRows = new GeometryArrangementTableRowCollection();
			_jointNodes = new ComponentJointNodeCollection();
			_components.Changed += new EventHandler(this.OnComponentsChanged);
		}

	//<- ########################	### メンバ関数 ###
		/// <summary>
		/// 幾何判定ボックスデータの生成
		/// </summary>
		/// <param name="componentParameter">幾何判定ボックスデータ生成の前提条件となる幾何形状情報</param>
		/// <param name="eRotateFlipType">コンポーネントの回転設定</param>
		/// <returns>成功(GeometryArrangementTableData 配列)/失敗(null)</returns>
		private GeometryArrangementTableRow[] CreateGeometryArrangementTableRow(EcpComponentParameter componentParameter, GeometricRotateFlipType eRotateFlipType)
		{
			// Returns null when there is no parameter, no alignment data or no bounding box; every
			// caller treats null as failure.
			if (componentParameter == null) { return null; }

			// Each alignment data entry yields one edge row, and a box supplies four edges, so
			// entries are read in groups of four per box.
			GeometryAlignmentTableData[] tableDataArray = componentParameter.AlignmentData;
			int tableDataCount = tableDataArray.Length;
			if (tableDataCount == 0) { return null; }

			// 返り値用内部変数
			GeometryArrangementTableRow[] gTableRows = new GeometryArrangementTableRow[tableDataCount];

			// 内部変数
			BoundingBox3dCollection bBoxes = componentParameter.BoundingBoxes;

			Vector3d vStart = Vector3d.Zero;
			Vector3d vEnd = Vector3d.Zero;

			// A component without boxes cannot supply edges, so it is treated as a failure.
			int boundsCount = bBoxes.Count;
			if (boundsCount == 0) { return null; }

			// 幾何判定ボックス生成用配列
			if(boundsCount != tableDataCount / 4)
			{
				// When the box count does not match the entries in groups of four, the single
				// overall Bounds box stands in for all of them. Example: 8 entries and 3 boxes
				// gives 8/4 = 2, which is not 3, so all eight edges come from one box through the
				// modulo below.
				bBoxes = new BoundingBox3dCollection();
				bBoxes.Add(componentParameter.Bounds);
				boundsCount = 1;
			}
			// dX and dY hold the extent of each edge along each axis and decide its direction.
			double dX = 0;
			double dY = 0;
			// 幾何判定ボックス生成用配列
			Vector3d[,] vectorArrayBounds = new Vector3d[boundsCount, 4];
			for (int i = 0; i < boundsCount; i++)
			{
				BoundingBox3d bBox = bBoxes[i];

				vStart = (Vector3d)bBox.MinLocation;
				vEnd = (Vector3d)bBoxes[i].MaxLocation;

				vectorArrayBounds[i, 0] = Vector3d.RotateFlip(new Vector3d(vStart.X, vStart.Y, 0), eRotateFlipType, false);
				vectorArrayBounds[i, 1] = Vector3d.RotateFlip(new Vector3d(vStart.X, vEnd.Y, 0), eRotateFlipType, false);
				vectorArrayBounds[i, 2] = Vector3d.RotateFlip(new Vector3d(vEnd.X, vEnd.Y, 0), eRotateFlipType, false);
				vectorArrayBounds[i, 3] = Vector3d.RotateFlip(new Vector3d(vEnd.X, vStart.Y, 0), eRotateFlipType, false);

			}
			for (int i = 0; i < tableDataCount; i++)
			{
				// Each row keeps its alignment table data, so its AlignmentNumber and NodeNumber
				// can be read later when rows are matched.
				gTableRows[i] = new GeometryArrangementTableRow(tableDataArray[i]);
				// Edge i runs from corner (i+3)%4 to corner i%4 of box (i/4) modulo the box count.
				// For i=0 that is corner 3 to corner 0 (the bottom edge), and for i=5 it is corner 0
				// to corner 1 of the second box. The alignment data must list edges in this same order.
				gTableRows[i].StartPosition = vectorArrayBounds[(i / 4) % boundsCount, (i + 3) % 4];
				gTableRows[i].EndPosition = vectorArrayBounds[(i / 4) % boundsCount, i % 4];
				// An edge that is longer in X is ParallelX and one longer in Y is ParallelY. Equal
				// extents, including a zero-length edge, give Unknown. Example: corners 3 to 0 of
				// an unrotated box have dY=0, so the edge is ParallelX; after a 90-degree rotation
				// the same edge becomes ParallelY.
				dX = System.Math.Abs(gTableRows[i].EndPosition.X - gTableRows[i].StartPosition.X);
				dY = System.Math.Abs(gTableRows[i].EndPosition.Y - gTableRows[i].StartPosition.Y);
				if (dX > dY)
				{
					gTableRows[i].Direction = DirectionFlag.ParallelX;
				}
				else if (dX < dY)
				{
					gTableRows[i].Direction = DirectionFlag.ParallelY;
				}
				else
				{
					gTableRows[i].Direction = DirectionFlag.Unknown;
				}
				// The midpoint at z=0; the centre-to-centre distance between two rows' midpoints
				// serves as the secondary tie-breaking distance during matching.
				gTableRows[i].CenterPosition = new Vector3d(
					(gTableRows[i].StartPosition.X + gTableRows[i].EndPosition.X) / 2,
					(gTableRows[i].StartPosition.Y + gTableRows[i].EndPosition.Y) / 2, 0);
			}
			return gTableRows;
		}

		/// <summary>
		/// For each component from index 1 onward, emits two items per alignment info with the same
		/// generated name: first the component's own node, then the partner's node. Pairs therefore
		/// sit at indices 2k and 2k+1, and UpdateJointNodes relies on that. Component 0's infos are
		/// not read. Returns null with fewer than two components.
		/// </summary>
		private System.Collections.Generic.List<InternalJointItem> GetJointTableInformations()
		{
			int cCount = _components.Count;
			if (cCount < 2) { return null; }

			// Only the initial capacity; the list grows if components have more links.
			int itemCount = 2 * (cCount - 1);

			System.Collections.Generic.List<InternalJointItem> jointItems = new System.Collections.Generic.List<InternalJointItem>(itemCount);
			if (jointItems == null) { return null; }

			int jointNumber = 1;
			string strName = string.Empty;
			EcpComponent c1 = null;
			for (int i = 1; i < cCount; i++)
			{
				c1 = _components[i];
				foreach (ComponentAlignmentInfo jointInfo in c1.AlignmentInformations)
				{
					// The number is zero-padded to three digits: 7 gives "joint007", 42 gives
					// "joint042" and 123 gives "joint123".
					if (jointNumber < 10)
					{
						strName = "joint00";
					}
					else if (jointNumber < 100)
					{
						strName = "joint0";
					}
					else
					{
						strName = "joint";
					}
					strName += jointNumber;

					// The own-node item comes first (even index) and the partner-node item second
					// (odd index).
					jointItems.Add(new InternalJointItem(strName, c1.Name, jointInfo.NodeNumber));
					jointItems.Add(new InternalJointItem(strName, jointInfo.JointComponentName, jointInfo.JointNodeNumber));
					// Numbering runs on across all components, so every link gets a distinct name
					// before duplicates are merged.
					jointNumber++;
				}
			}

			return jointItems;
		}

		/// <summary>
		/// Adds data to row as a nearest-neighbour candidate and returns true, unless an existing
		/// entry for the same component is at least as good, in which case it returns false and
		/// adds nothing. Example: existing distance 2.0 and new 1.5 give diff 0.5 &gt; 0, so the
		/// old entry is removed and the new one added. Existing 1.0 and new 1.5 give -0.5, so the
		/// result is false.
		/// </summary>
		private bool RegisterNearestNeighborData(GeometryArrangementTableRow row, GeometryArrangementTableRow.NearestNeighborData data)
		{
			int cCount = row.NearestNeighborDataCount;
			string componentName = string.Empty;
			double distance = 0.0;
			double diff = 0.0;
			for (int j = 0; j < cCount; j++)
			{
				componentName = row.GetNearestNeighborComponentName(j);
				if (componentName == data.ComponentName)
				{
					distance = row.GetNearestNeighborDistance(j);
					diff =  distance - data.Distance;
					// When both edge distances are equal within tolerance, the secondary centre
					// distance decides. The existing entry is replaced only if its secondary
					// distance is strictly larger; an exact tie keeps the old entry.
					if (System.Math.Abs(diff) < DataStateManager.Tolerance)
					{
						distance = row.GetSecondaryNeighborDistance(j);
						diff = distance - data.SecondaryDistance;
						if (diff > 0.0)
						{
							row.RemoveNearestNeighborData(j);
						}
						else
						{
							return false;
						}
					}
					else if (diff > 0.0)
					{
						row.RemoveNearestNeighborData(j);
					}
					else
					{
						return false;
					}
				}
			}
			// Reached only when no entry for the same component blocked the new data.
			row.AddNearestNeighborData(data.ComponentName, data.Distance, data.SecondaryDistance, data.RowNumber);
			return true;
		}

		/// <summary>
		/// 補正テーブルLevel設定部分再帰コードルーチン
		/// </summary>
		private uint SetCorrectiveTableLevel(System.Collections.Generic.List<int> indexSuperiorLevels, System.Collections.Generic.List<CorrectiveTableRow> tableRow)
		{
			// Breadth-first level assignment. Every row still at Level 0 that is named as a joint
			// partner of a row in indexSuperiorLevels gets that row's Level + 1, and those rows
			// become the next frontier. Returns the level of the deepest non-empty frontier.
			// Example: A at 1 links B and C, which get 2, and C links D, which gets 3, so the
			// result is 3.
			if (indexSuperiorLevels == null || tableRow == null) { return 0; }

			int count = tableRow.Count;
			if (indexSuperiorLevels.Count == 0 || count == 0) { return 0; }

			// All rows in a frontier share one level: seeds are set together by CorrectOrder, and
			// each recursion sets level + 1 from a single-level frontier. The first index
			// therefore stands for the whole frontier.
			uint retSuperiorLevel = tableRow[indexSuperiorLevels[0]].Level;

			CorrectiveTableRow tableRowTarget = null;
			CorrectiveTableRow tableRowTemp = null;
			System.Collections.Generic.List<int> indexArray = new System.Collections.Generic.List<int>();
			int counting;
			foreach (int index in indexSuperiorLevels)
			{
				tableRowTarget = tableRow[index];
				foreach (ComponentAlignmentInfo itemDataComponentAlign in tableRowTarget.AlignmentInformations)
				{
					for (counting = 0; counting < count; counting++)
					{
						tableRowTemp = tableRow[counting];
						// Only rows still at 0 are taken. Each row joins at most one frontier,
						// which ends the recursion after at most as many levels as there are rows.
						if (tableRowTemp.Level == 0 && tableRowTemp.ComponentName == itemDataComponentAlign.JointComponentName)
						{
							tableRowTemp.Level = tableRowTarget.Level + 1;
							indexArray.Add(counting);
						}
					}
				}
			}

			// With no newly reached rows, the current frontier's level is the deepest one and is
			// returned unchanged.
			if (indexArray.Count > 0)
			{
				retSuperiorLevel = SetCorrectiveTableLevel(indexArray, tableRow);
			}

			return retSuperiorLevel;
		}
		/// <summary>
		/// コンポーネントを適切な順序に並び替える
		/// </summary>
		/// <returns>成功(true)/失敗(false)</returns>
		public bool CorrectOrder()
		{
			// Reorders _components so that linked partners come before the components that attach
			// to them, using five passes over a working table (Tab1 to Tab5). It then rebuilds
			// placement with UpdateConfigurations and returns that result. An empty collection
			// returns false.
			int cCount = _components.Count;
			if (cCount == 0) { return false; }

			System.Collections.Generic.List<CorrectiveTableRow> tempTable = new System.Collections.Generic.List<CorrectiveTableRow>(cCount);

			// Tab1 コンポーネントから補正テーブルを設定する処理
			CorrectiveTableRow cTableRow = null;
			// Tab1: one working row per component, with its alignment infos copied into the row's
			// own collection so that later edits start from the component's current links.
			foreach (EcpComponent component_ in _components)
			{
				cTableRow = new CorrectiveTableRow(component_.Name);
				foreach (ComponentAlignmentInfo info in component_.AlignmentInformations) { cTableRow.AlignmentInformations.Add(info); }
				tempTable.Add(cTableRow);
			}

			#region デバッグ用コード

			// Diagnostic output only; each dump block below writes the working table and leaves
			// the result unchanged.
			if (_debuggingSupporter != null)
			{
				_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
				_debuggingSupporter.DumpString("補正テーブル(初期状態 : Tab1)");
				_debuggingSupporter.DumpString("	コンポーネント名	相手組の数	幾何配置情報");
				_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);

				string strDump = string.Empty;
				foreach (CorrectiveTableRow tempResult in tempTable)
				{
					foreach (ComponentAlignmentInfo componentAlignment in tempResult.AlignmentInformations)
					{
						strDump += componentAlignment.ToString() + "\t";
					}

					_debuggingSupporter.DumpString("\t" + tempResult.ComponentName + "\t" + tempResult.AlignmentInformations.Count.ToString() + "\t" + strDump);
					strDump = string.Empty;
				}
			}
			#endregion

			// Tab2 片方向にしか設定されていない補正情報(コンポーネントから補正テーブルを作成するときに発生)を双方向に強制変換する処理
			bool isFine = false;
			// Tab2 makes every link two-way. For a link A to B, if B's row has no entry naming A,
			// a mirrored entry is added with the own and joint numbers swapped. Example: A holds
			// (align 2, node 5, "B", align 1, node 3), so B gains (1, 3, "A", 2, 5).
			int alignmentInfoCount = 0;
			string jointComponentName = string.Empty;
			CorrectiveTableRow tableRowTarget = null;
			{
				CorrectiveTableRow tableRow = null;
				CorrectiveTableRow eachtableRow = null;
				for (int i = 0; i < cCount; i++)
				{
					tableRow = tempTable[i];
					foreach (ComponentAlignmentInfo alignmentInfo in tableRow.AlignmentInformations)
					{
						jointComponentName = alignmentInfo.JointComponentName;
						for (int j = 0; j < cCount; j++)
						{
							eachtableRow = tempTable[j];
							if (eachtableRow.ComponentName == jointComponentName)
							{
								// Reset for each matching partner row, so every row with that name
								// is checked separately.
								isFine = false;
								alignmentInfoCount = eachtableRow.AlignmentInformations.Count;
								for (int k = 0; k < alignmentInfoCount; k++)
								{
									if (eachtableRow.AlignmentInformations[k].JointComponentName == tableRow.ComponentName)
									{
										isFine = true;
										break;
									}
								}

								if (!isFine)
								{
									// The arguments follow the order AlignmentNumber, NodeNumber,
									// JointComponentName, JointAlignmentNumber, JointNodeNumber,
									// as seen from the partner's side.
									eachtableRow.AlignmentInformations.Add(new ComponentAlignmentInfo(
										alignmentInfo.JointAlignmentNumber,
										alignmentInfo.JointNodeNumber,
										tableRow.ComponentName,
										alignmentInfo.AlignmentNumber,
										alignmentInfo.NodeNumber));
								}
							}
						}
					}
				}

				#region デバッグ用コード

				if (_debuggingSupporter != null)
				{
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					_debuggingSupporter.DumpString("補正テーブル(双方向テーブル : Tab2)");
					_debuggingSupporter.DumpString("	コンポーネント名	相手組の数	幾何配置情報");
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					string strDump = string.Empty;
					foreach (CorrectiveTableRow tempResult in tempTable)
					{
						foreach (ComponentAlignmentInfo componentAlignment in tempResult.AlignmentInformations)
						{
							strDump += componentAlignment.ToString() + "\t";
						}

						_debuggingSupporter.DumpString("\t" + tempResult.ComponentName + "\t" + tempResult.AlignmentInformations.Count.ToString() + "\t" + strDump);
						strDump = string.Empty;
					}
				}
				#endregion
			}

			// Tab3 Level フィールドへの階層情報を設定する処理
			{
				// Tab3: the rows with the most links after Tab2 become level-1 roots. Example:
				// link counts 3, 1, 2 and 3 put rows 0 and 3 at level 1. When no row has links,
				// the maximum is 0 and every row becomes a root.
				int level = 0;
				int maximumAlignmentInfo = 0;
				int eachCount = tempTable.Count;
				System.Collections.Generic.List<int> indexArray = new System.Collections.Generic.List<int>();

				foreach (CorrectiveTableRow eachRow in tempTable)
				{
					level = eachRow.AlignmentInformations.Count;
					if (level > maximumAlignmentInfo) { maximumAlignmentInfo = level; }
				}

				for (int i = 0; i < eachCount; i++)
				{
					cTableRow = tempTable[i];
					level = cTableRow.AlignmentInformations.Count;
					if (level == maximumAlignmentInfo)
					{
						indexArray.Add(i);
						cTableRow.Level = 1u;
					}
				}

				// Spreads levels outward from the roots, and supremeLevel receives the deepest
				// level reached.
				uint supremeLevel = SetCorrectiveTableLevel(indexArray, tempTable);

				bool isFineThis = false;
				// Rows not connected to any root are still at 0. Each pass gives all of them
				// supremeLevel + 1 at once, then spreads from that batch, and repeats until no row
				// is left at 0.
				while (!isFineThis)
				{
					isFineThis = true;
					indexArray.Clear();
					for (int i = 0; i < eachCount; i++)
					{
						cTableRow = tempTable[i];
						if (cTableRow.Level == 0)
						{
							// All rows of this batch get the same level before spreading, so rows
							// linked to each other inside the batch are not pushed one level
							// further apart.
							cTableRow.Level = supremeLevel + 1;
							indexArray.Add(i);
						}
					}

					if (indexArray.Count > 0)
					{
						supremeLevel = SetCorrectiveTableLevel(indexArray, tempTable);
						isFineThis = false;
					}
				}

				#region デバッグ用コード

				if (_debuggingSupporter != null)
				{
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					_debuggingSupporter.DumpString("補正テーブル(レベル設定 : Tab3)");
					_debuggingSupporter.DumpString("	コンポーネント名	レベル	相手組の数	幾何配置情報");
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					string strDump = string.Empty;
					foreach (CorrectiveTableRow tempResult in tempTable)
					{
						foreach (ComponentAlignmentInfo componentAlignment in tempResult.AlignmentInformations)
						{
							strDump += componentAlignment.ToString() + "\t";
						}

						_debuggingSupporter.DumpString("\t" + tempResult.ComponentName + "\t" + tempResult.Level.ToString() + "\t" +
							tempResult.AlignmentInformations.Count.ToString() + "\t" + strDump);
						strDump = string.Empty;
					}
				}
				#endregion
			}

			// Tab4 Level からソート済み配列を生成する処理
			{
				// Tab4: sorting by ascending level puts roots first and more distant rows later.
				// Rows on the same level may change their relative order.
				System.Collections.Generic.IComparer<CorrectiveTableRow> rowComparer = new CorrectiveTableRowComparer();
				tempTable.Sort(rowComparer);
				#region デバッグ用コード

				if (_debuggingSupporter != null)
				{
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					_debuggingSupporter.DumpString("補正テーブル(レベルソート : Tab4)");
					_debuggingSupporter.DumpString("	コンポーネント名	レベル	相手組の数	幾何配置情報");
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					string strDump = string.Empty;
					foreach (CorrectiveTableRow tempResult in tempTable)
					{
						foreach (ComponentAlignmentInfo componentAlignment in tempResult.AlignmentInformations)
						{
							strDump += componentAlignment.ToString() + "\t";
						}

						_debuggingSupporter.DumpString("\t" + tempResult.ComponentName + "\t" + tempResult.Level.ToString() + "\t" +
							tempResult.AlignmentInformations.Count.ToString() + "\t" + strDump);
						strDump = string.Empty;
					}
				}
				#endregion
			}

			// Tab5 ソートされた配列から Componet のコレクションを作成する処理
			{
				// Tab5: for each row, removes links whose partner appears later in the sorted
				// table. A link thus stays only on the later row and points back to an earlier
				// one. Example: sorted A(1), B(2) drops A's link to B and keeps B's link to A.
				isFine = false;

				CorrectiveTableRow tableRowThis = null;

				int index = 0;
				for (int i = 0; i < cCount; i++)
				{
					tableRowThis = tempTable[i];
					alignmentInfoCount = tableRowThis.AlignmentInformations.Count;
					for (int j = 0; j < alignmentInfoCount; j++)
					{
						isFine = false;

						#region 補正データ削除
				
						ComponentAlignmentInfo existInfo = tableRowThis.AlignmentInformations[j];
						for (index = (i + 1); index < cCount; index++)
						{
							tableRowTarget = tempTable[index];
							if (tableRowTarget.ComponentName == existInfo.JointComponentName) { isFine = true; break; }
						}
				
						if (isFine)
						{
							// Stepping j and the count back makes the loop re-examine the entry
							// that moved into slot j.
							tableRowThis.AlignmentInformations.RemoveAt(j);
							j--;
							alignmentInfoCount--;
						}

						#endregion
					}
				}

				#region デバッグ用コード

				if (_debuggingSupporter != null)
				{
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					_debuggingSupporter.DumpString("補正テーブル(終了状態 : Tab5)");
					_debuggingSupporter.DumpString("	コンポーネント名	レベル	相手組の数	幾何配置情報");
					_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					string strDump = string.Empty;
					foreach (CorrectiveTableRow tempResult in tempTable)
					{
						foreach (ComponentAlignmentInfo componentAlignment in tempResult.AlignmentInformations)
						{
							strDump += componentAlignment.ToString() + "\t";
						}

						_debuggingSupporter.DumpString("\t" + tempResult.ComponentName + "\t" + tempResult.Level.ToString() + "\t" +
							tempResult.AlignmentInformations.Count.ToString() + "\t" + strDump);
						strDump = string.Empty;
					}
				}
				#endregion

				#region 補正テーブルからコンポーネントデータを作成する処理
				{
					// Reuses the component objects found by name and replaces their links with the
					// pruned ones, adding them in sorted order.
					EcpComponentCollection newComponents = new EcpComponentCollection();
					EcpComponent component_ = null;

					foreach (CorrectiveTableRow tempResult in tempTable)
					{
						component_ = GetComponentFromName(tempResult.ComponentName);
						if (component_ != null)
						{
							component_.AlignmentInformations.Clear();
							foreach (ComponentAlignmentInfo componentAlignment in tempResult.AlignmentInformations)
							{
								component_.AlignmentInformations.Add(new ComponentAlignmentInfo(
									componentAlignment.AlignmentNumber,
									componentAlignment.NodeNumber,
									componentAlignment.JointComponentName,
									componentAlignment.JointAlignmentNumber,
									componentAlignment.JointNodeNumber));
							}
							newComponents.Add(component_);
						}
					}
					#endregion

					// Notifications are suspended around the rebuild, and only if they were on
					// when this method started. Clear, the Adds and UpdateConfigurations then
					// produce at most one deferred event, which is raised when the flag is
					// restored.
					bool isResult = false;
					bool isValidated = false;
					if (ValidateChangedEvents)
					{
						ValidateChangedEvents = false;
						isValidated = true;
					}
					_components.Clear();
					foreach (EcpComponent eachComponent in newComponents)
					{
						_components.Add(eachComponent);
					}
					// Placement is recomputed from the new order and links, and its success
					// becomes this method's result.
					isResult = UpdateConfigurations();
					if (isValidated)
					{
						ValidateChangedEvents = true;
					}
					return isResult;
				}
			}
		}
		/// <summary>
		/// 幾何配置情報の作成
		/// </summary>
		/// <param name="startIndex">コンポーネントコレクションの作成開始位置(先頭は 0)</param>
		/// <returns>成功(true)/失敗(false)</returns>
		public bool CreateGeometryArrangementInformation(int startIndex)
		{
			// Processes from startIndex to the end of the collection. A startIndex beyond Count
			// makes the count zero or negative, so the overload returns false.
			return this.CreateGeometryArrangementInformation(startIndex, _components.Count - startIndex);
		}
		/// <summary>
		/// 幾何配置情報の作成
		/// </summary>
		/// <param name="startIndex">コンポーネントコレクションの作成開始位置(先頭は 0)</param>
		/// <param name="numberCreation">作成要素数</param>
		/// <returns>成功(true)/失敗(false)</returns>
		public bool CreateGeometryArrangementInformation(int startIndex, int numberCreation)
		{
			// Matches edges of components 0 to endIndex and rebuilds the alignment infos of
			// components startIndex to endIndex from the closest edge pairs. Example: with Count
			// 5, start 2 and number 3, endIndex is 4 and the call is valid; number 4 gives
			// endIndex 5, which is out of range, so the result is false.
			if (startIndex < 0 || numberCreation <= 0)
			{
				return false;
			}

			int cCount = _components.Count;
			int endIndex = startIndex + numberCreation - 1;
			// At least two components are needed, because matching pairs each component with
			// earlier ones.
			if (cCount < 2 || endIndex < startIndex || endIndex >= cCount) { return false; }
			
			// 返り値を求めるための内部変数
			int oldRowCount = 0;
			int newRowCount = 0;
			int nearestNeighborDataCount = 0;			
			double[] distance = new double[2];
			double minDistance = double.MaxValue;
			double minDistanceComponent= double.MaxValue;
			int minCount = 0;
			EcpComponent ecpComponent = null;
			GeometryAlignmentTableData tableDataA = default(GeometryAlignmentTableData);
			GeometryAlignmentTableData tableDataB = default(GeometryAlignmentTableData);
			GeometryArrangementTableRow tableRowA = null;
			GeometryArrangementTableRow tableRowB = null;

			// Entry k-1 holds component k's smallest matched edge distance. It is filled once per
			// component from index 1 and holds double.MaxValue when the component found no match.
			System.Collections.Generic.List<double> minimumDistanceArray = new System.Collections.Generic.List<double>(endIndex + 1);
			// The number of edge rows per component, used to map a flat row index back to the
			// component that owns it.
			int[] componentHashCount = new int[endIndex + 1];
			int i = 0;
			int counting = 0;

			_geoTableRows.Clear();
			Vector3d vectorDebugLocationStart1 = Vector3d.Zero;
			Vector3d vectorDebugLocationStart2 = Vector3d.Zero;
			Vector3d vectorDebugLocationEnd1 = Vector3d.Zero;
			Vector3d vectorDebugLocationEnd2 = Vector3d.Zero;
			Vector3d vectorDebugVectorCenter = Vector3d.Zero;
			GeometryArrangementTableRow[] gTableRows = null;
			string strOutput = string.Empty;
			string strComponentName = string.Empty;
			// Phase 1 processes every component from index 0, including those before startIndex,
			// because each component is matched only against rows of components before it in the
			// table.
			for (i = 0; i <= endIndex; i++)
			{
				ecpComponent = _components[i];
				gTableRows = this.CreateGeometryArrangementTableRow(ecpComponent.ComponentParameter, ecpComponent.RotateFlipType);
				// A component without usable geometry stops the loop. The check after the loop
				// rejects the call if that happens before startIndex.
				if (gTableRows == null) { break; }
				componentHashCount[i] = gTableRows.Length;
				oldRowCount = _geoTableRows.Count;
				_geoTableRows.AddRange(gTableRows);

				// Component 0 has no earlier rows to match against, so it only adds its rows, and
				// its rows never get candidates.
				if (i == 0)
				{
					if (_debuggingSupporter != null)
					{
						_debuggingSupporter.DumpString("############ 幾何判定ボックステーブル ############");
						strOutput = "コンポーネント名 :\n";
						strOutput += "	" + ecpComponent.ComponentTypeString;
						_debuggingSupporter.DumpString(strOutput);
						_debuggingSupporter.DumpString("	" + DebuggingSupporter.FirstParagraphString);
						_debuggingSupporter.DumpString("	領域BOX番号	境界線番号	境界線始点(x, y, z)	境界線終点(x, y, z)	幾何配置番号	境界線中点(x, y, z)	最近接距離	最近接相手番号	");
						_debuggingSupporter.DumpString("	" + DebuggingSupporter.FirstParagraphString);

						foreach (GeometryArrangementTableRow row in _geoTableRows)
						{
							_debuggingSupporter.DumpString("	" + row.ToString("	"));
						}
						_debuggingSupporter.DumpString("");
					}
				}
				else
				{
					newRowCount = _geoTableRows.Count;
					minDistanceComponent = double.MaxValue;

					if (_debuggingSupporter != null)
					{
						_debuggingSupporter.DumpString(DebuggingSupporter.SecondParagraphString);
						strOutput = "コンポーネント名 :\n";
						strOutput += "\t\t" + ecpComponent.ComponentTypeString;
						_debuggingSupporter.DumpString(strOutput);
						_debuggingSupporter.DumpString("	" + DebuggingSupporter.SecondParagraphString);
						_debuggingSupporter.DumpString("	領域BOX番号	境界線番号	境界線始点(x, y, z)	境界線終点(x, y, z)	幾何配置番号	境界線中点(x, y, z)	最近接距離	最近接相手番号");
						_debuggingSupporter.DumpString("	" + DebuggingSupporter.SecondParagraphString);
					}

					// Every row that component i has just added is matched against all rows added
					// before it.
					for (int eachRow = oldRowCount; eachRow < newRowCount; eachRow++)
					{
						minDistance = double.MaxValue;
						minCount = 0;
						counting = 0;
						tableRowA = _geoTableRows[eachRow];
						tableDataA = tableRowA.TableData;
						if (tableDataA.AlignmentNumber == 0) { continue; } // 背景色が黒限定
						// counting and minCount track which earlier component owns row j. Example:
						// with row counts [4, 8, ...], rows 0 to 3 belong to component 0 and rows
						// 4 to 11 to component 1.
						for (int j = 0; j < oldRowCount; j++)
						{
							tableRowB = _geoTableRows[j];
							tableDataB = tableRowB.TableData;
							counting++;
							// 背景色が黒限定、かつ位置情報の方向性が一致のみ
							if (tableDataB.AlignmentNumber != 0 && tableRowA.Direction == tableRowB.Direction)
							{
								vectorDebugLocationStart1 = tableRowB.StartPosition;
								vectorDebugLocationEnd1 = tableRowB.EndPosition;
								vectorDebugLocationStart2 = tableRowA.StartPosition;
								vectorDebugLocationEnd2 = tableRowA.EndPosition;
								vectorDebugVectorCenter = tableRowA.CenterPosition - tableRowB.CenterPosition;
								// Centre-to-centre distance, kept as the secondary distance that
								// breaks ties between equal edge gaps.
								distance[1] = vectorDebugVectorCenter.Length;
								strComponentName = _components[minCount].Name;

								if (tableRowA.Direction == DirectionFlag.ParallelX)
								{
									// Parallel-X edges must overlap in X. Their gap is the mean of
									// the Y differences at the matching endpoints. Example: B from
									// (0,0) to (4,0) and A from (1,2) to (3,2) overlap, so the gap
									// is (2+2)/2 = 2 and the centre distance is 2.
									if (IsOverlappedBounds(
										vectorDebugLocationStart1.X, vectorDebugLocationEnd1.X,
										vectorDebugLocationStart2.X, vectorDebugLocationEnd2.X))
									{
										distance[0] = (
											System.Math.Abs(vectorDebugLocationStart2.Y - vectorDebugLocationStart1.Y) +
											System.Math.Abs(vectorDebugLocationEnd2.Y - vectorDebugLocationEnd1.Y)) / 2;
										// j + 1 is stored as a one-based row number; later reads
										// subtract 1 before indexing _geoTableRows.
										if (RegisterNearestNeighborData(tableRowA, new GeometryArrangementTableRow.NearestNeighborData(
											strComponentName, distance[0], distance[1], j + 1)))
										{
											// The row minimum changes only when the candidate was
											// actually registered.
											if (distance[0] < minDistance)
											{
												minDistance = distance[0];
											}
										}
									}
								}
								else if (tableRowA.Direction == DirectionFlag.ParallelY)
								{
									if (IsOverlappedBounds(
										vectorDebugLocationStart1.Y, vectorDebugLocationEnd1.Y,
										vectorDebugLocationStart2.Y, vectorDebugLocationEnd2.Y))
									{
										// The same rule for parallel-Y edges, with the roles of X
										// and Y swapped.
										distance[0] = (
											System.Math.Abs(vectorDebugLocationStart2.X - vectorDebugLocationStart1.X) +
											System.Math.Abs(vectorDebugLocationEnd2.X - vectorDebugLocationEnd1.X)) / 2;
										if (RegisterNearestNeighborData(tableRowA, new GeometryArrangementTableRow.NearestNeighborData(
											strComponentName, distance[0], distance[1], j + 1)))
										{
											if (distance[0] < minDistance)
											{
												minDistance = distance[0];
											}
										}
									}
								}
							}
							// After the last row of the current owner, ownership moves on to the
							// next component.
							if (counting == componentHashCount[minCount])
							{
								minCount++;
								counting = 0;
							}
						}
						// When any candidate was registered, entries that are not within tolerance
						// of the row's minimum are removed, leaving only the nearest ones,
						// possibly several tied ones from different components.
						if (minDistance != double.MaxValue)
						{
							nearestNeighborDataCount = tableRowA.NearestNeighborDataCount;
							for (int tables = 0; tables < nearestNeighborDataCount; tables++)
							{
								distance[0] = tableRowA.GetNearestNeighborDistance(tables);
								if (System.Math.Abs(distance[0] - minDistance) > DataStateManager.Tolerance)
								{
									// The post-decrement removes entry tables, then steps back so
									// that the entry shifted into that slot is checked too.
									tableRowA.RemoveNearestNeighborData(tables--);
									nearestNeighborDataCount--;
								}
							}
							// Tracks the smallest gap over all rows of the component; only edges
							// at that gap can create links in phase 2.
							if (minDistanceComponent > minDistance)
							{
								minDistanceComponent = minDistance;
							}

							if (_debuggingSupporter != null)
							{
								_debuggingSupporter.DumpString(tableRowA.ToString("	"));
							}
						}
					}
					// Added even without a match (double.MaxValue), so index k-1 stays aligned
					// with component k.
					minimumDistanceArray.Add(minDistanceComponent);
				}
			}

			// i is where the loop stopped; a stop before startIndex, or no rows at all, counts as
			// failure.
			if (i < startIndex || _geoTableRows.Count == 0)
			{
				return false;
			}
			
			#region 機械接続情報生成

			string componentName = string.Empty;
			int beforeTableRow = 0;
			int alignmentInformationIndex = 0;
			for (i = 0; i < startIndex; i++)
			{
				// Sums the edge rows of the components before startIndex; there is one row per
				// AlignmentData entry, so this is the first flat row of startIndex.
				alignmentInformationIndex += ((EcpComponentParameter)_components[i].ComponentParameter).AlignmentData.Length;
			}

			// Only the requested range loses its old links; components before startIndex keep
			// theirs.
			for (i = startIndex; i <= endIndex; i++)
			{
				_components[i].AlignmentInformations.Clear();
			}

			int readSignalInExpected = 0;
			minCount = startIndex;
			counting = 0;
			// newRowCount is the row total taken while processing the last component. When
			// endIndex is 0 it stays 0 and no links are created.
			for (i = alignmentInformationIndex; i < newRowCount; i++)
			{
				tableRowA = (GeometryArrangementTableRow)_geoTableRows[i];
				tableDataA = tableRowA.TableData;
				counting++;
				nearestNeighborDataCount = tableRowA.NearestNeighborDataCount;
				// Rows of component 0 never have candidates, so minCount - 1 is never negative
				// when the array is read below.
				if (minCount >= startIndex && nearestNeighborDataCount > 0 && tableDataA.AlignmentNumber != 0)
				{
					ecpComponent = _components[minCount];
					// The component-wide minimum gap: a candidate is linked only if its gap
					// matches it within tolerance, so only the component's closest edge pair or
					// pairs produce links.
					minDistance = (double)minimumDistanceArray[minCount - 1];
					// Single yields at most one link per row; Multi links every candidate at the
					// minimum gap. Other types add nothing.
					switch (tableDataA.ConfigNumberType)
					{
						case ConfigurationNumberType.Single:
							// With several candidates, the one with the smallest centre distance
							// is picked, and it is linked only if its edge gap equals the
							// component minimum.
							if (nearestNeighborDataCount > 1)
							{
								readSignalInExpected = 0;
								minDistance = double.MaxValue;
								for (int eachData = 0; eachData < nearestNeighborDataCount; eachData++)
								{
									distance[0] = tableRowA.GetSecondaryNeighborDistance(eachData);
									if (distance[0] < minDistance)
									{
										minDistance = distance[0];
										readSignalInExpected = eachData;
									}
								}

								beforeTableRow = tableRowA.GetNearestNeighborRowNumber(readSignalInExpected);
								// The stored row number is one-based, hence the - 1 when indexing.
								tableDataB = ((GeometryArrangementTableRow)_geoTableRows[beforeTableRow - 1]).TableData;
								if (tableDataB.AlignmentNumber != 0 && System.Math.Abs(tableRowA.GetNearestNeighborDistance(readSignalInExpected) - (double)minimumDistanceArray[minCount - 1]) <= DataStateManager.Tolerance)
								{
									strComponentName = ecpComponent.Name;
									componentName = tableRowA.GetNearestNeighborComponentName(readSignalInExpected);

									// Arguments are own AlignmentNumber, own NodeNumber, partner
									// name, partner AlignmentNumber and partner NodeNumber, the
									// order CorrectOrder and UpdateConfigurations read back.
									ecpComponent.AlignmentInformations.Add(new ComponentAlignmentInfo(
										tableDataA.AlignmentNumber,
										tableDataA.NodeNumber,
										componentName,
										tableDataB.AlignmentNumber,
										tableDataB.NodeNumber));
								}
							}
							else
							{
								// A single candidate is linked only when its gap equals the
								// component minimum within tolerance.
								distance[0] = tableRowA.GetNearestNeighborDistance(0);
								if (System.Math.Abs(distance[0] - minDistance) <= DataStateManager.Tolerance)
								{
									beforeTableRow = tableRowA.GetNearestNeighborRowNumber(0);
									tableDataB = ((GeometryArrangementTableRow)_geoTableRows[beforeTableRow - 1]).TableData;
									if (tableDataB.AlignmentNumber != 0)
									{
										strComponentName = ecpComponent.Name;
										componentName = tableRowA.GetNearestNeighborComponentName(0);

										ecpComponent.AlignmentInformations.Add(new ComponentAlignmentInfo(
											tableDataA.AlignmentNumber,
											tableDataA.NodeNumber,
											componentName,
											tableDataB.AlignmentNumber,
											tableDataB.NodeNumber));
									}
								}
							}
							break;
						case ConfigurationNumberType.Multi:			
							// Every tied candidate at the minimum whose partner row has a nonzero
							// AlignmentNumber becomes a separate link.
							for (int j = 0; j < nearestNeighborDataCount; j++)
							{
								distance[0] = tableRowA.GetNearestNeighborDistance(j);
								if (System.Math.Abs(distance[0] - minDistance) <= DataStateManager.Tolerance)
								{
									beforeTableRow = tableRowA.GetNearestNeighborRowNumber(j);
									tableDataB = ((GeometryArrangementTableRow)_geoTableRows[beforeTableRow - 1]).TableData;
									if (tableDataB.AlignmentNumber != 0)
									{
										strComponentName = ecpComponent.Name;
										componentName = tableRowA.GetNearestNeighborComponentName(j);

										ecpComponent.AlignmentInformations.Add(new ComponentAlignmentInfo(
											tableDataA.AlignmentNumber,
											tableDataA.NodeNumber,
											componentName,
											tableDataB.AlignmentNumber,
											tableDataB.NodeNumber));
									}
								}
							}
							break;
						default:
							break;
					}
				}

				// Same row-to-component tracking as in phase 1, now starting at startIndex.
				if (counting == componentHashCount[minCount])
				{
					minCount++;
					counting = 0;
				}
			}

			// Diagnostic listing of the links created; it does not affect the result.
			if (_debuggingSupporter != null)
			{
				_debuggingSupporter.DumpString("################## 幾何配置情報 ##################");
				_debuggingSupporter.DumpString("	コンポーネント名	自己幾何配置番号	自己機械節点番号	相手コンポーネント	相手幾何配置番号	相手機械節点番号	");
				_debuggingSupporter.DumpString(DebuggingSupporter.SecondParagraphString);
				for (i = 1; i < numberCreation; i++)
				{
					ecpComponent = _components[i];
					foreach (ComponentAlignmentInfo data in ecpComponent.AlignmentInformations)
					{
						_debuggingSupporter.DumpString(ecpComponent.Name + "	" + data.ToString("	"));
					}
				}
			}

			#endregion
			// True even when no link was found, as long as the edge table was built.
			return true;
		}

		/// <summary>
		/// コンポーネントの名称からコンポーネントを取得する
		/// </summary>
		/// <param name="name">コンポーネントの名称(Type名がセットされる ex. Wheel, Belt, ...)</param>
		/// <returns>成功(条件に一致のコンポーネント)/失敗(null)</returns>
		public EcpComponent GetComponentFromName(string name)
		{
			// Linear search with ordinal string equality; returns the first component whose Name
			// matches, or null.
			int cCount = _components.Count;
			string strTypeOfThis = string.Empty;
			for (int i = 0; i < cCount; i++)
			{
				strTypeOfThis = _components[i].Name;
				if (strTypeOfThis == name)
				{
					return _components[i];
				}
			}
			return null;
		}
		/// <summary>
		/// コンポーネントリストのインデックスを取得
		/// </summary>
		/// <param name="name">コンポーネントの名称(Type名がセットされる ex. Wheel, Belt, ...)</param>
		/// <returns>成功(名称の存在するインデックス値)/失敗(-1)</returns>
		public int IndexOf(string name)
		{
			// Same search as GetComponentFromName, returning the position or -1.
			int cCount = _components.Count;
			string strTypeOfThis = string.Empty;
			for (int i = 0; i < cCount; i++)
			{
				strTypeOfThis = _components[i].Name;
				if (strTypeOfThis == name)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// 一次元で見たときにオーバーラップしているかどうか判定
		/// </summary>
		/// <param name="start1">オブジェクト1の始点</param>
		/// <param name="end1">オブジェクト1の終点</param>
		/// <param name="start2">オブジェクト2の始点</param>
		/// <param name="end2">オブジェクト2の終点</param>
		/// <returns>オーバーラップしている(true)/していない(false)</returns>
		public bool IsOverlappedBounds(double start1, double end1, double start2, double end2)
		{
			// Tests whether two 1-D segments overlap, whatever order their endpoints are given in.
			// The shorter segment becomes range1 and the longer range2; then either end of the
			// shorter must lie inside the longer.
			double[] range = new double[2];
			double sub = 0.0;
			double minRange1 = 0.0;
			double maxRange1 = 0.0;
			double minRange2 = 0.0;
			double maxRange2 = 0.0;
			range[0] = System.Math.Abs(end1 - start1);
			range[1] = System.Math.Abs(end2 - start2);

			// The swap is needed because a longer range1 containing the whole of range2 would fail
			// both tests. Example: range1 [0,4] against range2 [1,3] gives false, so [1,3] must be
			// tested against [0,4], which gives 0 <= 1 < 4, true.
			sub = (range[1] - range[0]);
			if (System.Math.Abs(sub) > DataStateManager.Tolerance)
			{
				if (sub > 0)
				{
					minRange1 = System.Math.Min(start1, end1);
					maxRange1 = System.Math.Max(start1, end1);

					minRange2 = System.Math.Min(start2, end2);
					maxRange2 = System.Math.Max(start2, end2);
				}
				else
				{
					minRange1 = System.Math.Min(start2, end2);
					maxRange1 = System.Math.Max(start2, end2);
					
					minRange2 = System.Math.Min(start1, end1);
					maxRange2 = System.Math.Max(start1, end1);
				}
			}
			else
			{
				minRange1 = System.Math.Min(start1, end1);
				maxRange1 = System.Math.Max(start1, end1);
				
				minRange2 = System.Math.Min(start2, end2);
				maxRange2 = System.Math.Max(start2, end2);
			}

			// && binds tighter than ||. Touching endpoints do not count: [0,2] against [2,5] is
			// false, while identical segments [0,2] and [0,2] give 0 <= 0 < 2, true.
			return (minRange2 <= minRange1 && minRange1 < maxRange2 || minRange2 < maxRange1 && maxRange1 <= maxRange2);
		}
		/// <summary>
		/// 文字列から「ViewDirection」へ変換
		/// </summary>
		/// <param name="textViewDirection">View Direction の文字列表現("XY", "YZ", "XZ")</param>
		/// <returns>ViewDirection</returns>
		public static ViewDirection StringToViewDirection(string textViewDirection)
		{
			// Exact, case-sensitive match. Any other string, including null, falls through to XY.
			switch (textViewDirection)
			{
				case "XY":
					return ViewDirection.XY;
				case "YZ":
					return ViewDirection.YZ;
				case "XZ":
					return ViewDirection.XZ;
			}
			return ViewDirection.XY;
		}
		/// <summary>
		/// コンポーネントの配置情報から境界ボックスの生成
		/// </summary>
		/// <returns>成功(true)/失敗(false)</returns>
		/// 
		/// 新回転方式による再生成コードの作成
		public bool UpdateConfigurations()
		{
			// Rebuilds placement from the current links. It resets each component's bounds and
			// builds the edge table, then builds an offset table of linked edge pairs and
			// accumulates offsets down that table. Each component then receives the average of its
			// offsets. Returns false when a component lacks parameters or geometry, or a linked
			// edge or partner cannot be resolved.
			int cCount = _components.Count;
			if (cCount == 0) { return false; }

			// 返り値作成用内部変数
			int i = 0;
			int index = 0;
			int componentHashCount = 0;
			EcpComponent component = null;
			EcpComponentParameter componentParameter = null;
			GeometricRotateFlipType eRotateFlipType = GeometricRotateFlipType.RotateNoneFlipNone;
			GeometryArrangementTableRow[] gTableRows = null;
			// parameterHashCount[k] is the first edge row of component k, and the extra last slot
			// holds the total, so component k's rows are [p[k], p[k+1]).
			int[] parameterHashCount =  new int[cCount + 1];

			BoundingBox3d oldBounds = BoundingBox3d.Empty;

			Vector3d vectorReversal = Vector3d.Zero;
			Vector3dCollection reversalOffset = new Vector3dCollection();

			_geoTableRows.Clear();
			for (i = 0; i < cCount; i++)
			{
				component = _components[i];
				componentParameter = component.ComponentParameter;
				if (componentParameter == null) { return false; }
				// Every component first gets Point3d.Zero as its location, so offsets from an
				// earlier run do not enter the edge rows built here.
				componentParameter.UpdateBounds(Point3d.Zero);
				eRotateFlipType = component.RotateFlipType;

				// For a rotated component, the negated minimum corner of its rotated first box is
				// mapped back through the inverse rotation and used as its location. The shift is
				// stored so it can be added again when the final offset is applied.
				if (eRotateFlipType != GeometricRotateFlipType.RotateNoneFlipNone)
				{
					oldBounds = componentParameter.BoundingBoxes[0];
					oldBounds.RotateFlip(eRotateFlipType, false);
					vectorReversal = -(Vector3d)oldBounds.MinLocation;
					vectorReversal.RotateFlip(eRotateFlipType, true);
					// One entry per rotated component, in component order; the offset-applying
					// loop reads them back in the same order through z.
					reversalOffset.Add(vectorReversal);
					componentParameter.UpdateBounds((Point3d)vectorReversal);
				}

				// Rows are built in the rotated frame, so the directions and positions match what
				// is drawn.
				if ((gTableRows = this.CreateGeometryArrangementTableRow(componentParameter, component.RotateFlipType)) == null)
				{
					return false;
				}

				parameterHashCount[i] = _geoTableRows.Count;
				_geoTableRows.AddRange(gTableRows);
			}
			// Sentinel that closes the last component's row range.
			parameterHashCount[i] = _geoTableRows.Count;

			#region デバッグ用コード
			// Diagnostic listing of each component's rotated bounds before offsets are applied.
			if (_debuggingSupporter != null)
			{
				BoundingBox3d eachBounds = BoundingBox3d.Empty;

				_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
				_debuggingSupporter.DumpString("オフセット前のコンポーネントの境界ボックス座標");
				_debuggingSupporter.DumpString("コンポーネント名\t境界ボックス[最小位置 : 最大位置]");
				_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
				foreach (EcpComponent component_ in _components)
				{
					componentParameter = component_.ComponentParameter;
					if (componentParameter != null)
					{
						eachBounds = componentParameter.Bounds;
						eachBounds.RotateFlip(component_.RotateFlipType, false);
						_debuggingSupporter.DumpString(component_.Name + "\t[" + eachBounds.MinLocation.ToString() + " : " + eachBounds.MaxLocation.ToString() + "]");
					}
				}
			}
			#endregion

			#region オフセットテーブルの構築と補正
			int[] parameters = new int[2];
			int[] parametee = new int[2];
			index = 0;
			GeometryArrangementTableRow myTableRow = null;
			GeometryArrangementTableRow othTableRow = null;
			GeometryArrangementTableRow tmpTableRow =null;
			Vector3d[] geometryVectors = new Vector3d[2] { Vector3d.Zero, Vector3d.Zero };
			Vector3d[] offsetVectors = new Vector3d[2] { Vector3d.Zero, Vector3d.Zero };
			{
				int alignmentNumber = 0;
				// オフセットテーブルの構築
				{
					// 配列はメモリ効率や描写速度などが優れているので Table は配列で
					System.Collections.Generic.List<EcpOffsetTableRow> offsetTable = new System.Collections.Generic.List<EcpOffsetTableRow>();

					int counting = 0;
					ComponentAlignmentInfo alignmentData = default(ComponentAlignmentInfo);
					foreach (EcpComponent myComponent in _components)
					{
						// parameters[0] and parametee[0] become the start and end of this
						// component's own row range.
						parameters [0] = parameterHashCount[counting++];
						parametee[0] = parameterHashCount[counting];
						// A component without links gets a placeholder row with an empty partner
						// name, which the offset pass skips.
						if (myComponent.AlignmentInformations.Count == 0)
						{
							offsetTable.Add(new EcpOffsetTableRow(new EcpOffsetTableData(myComponent.Name, 0, Vector3d.Zero, Vector3d.Zero),new EcpOffsetTableData("", 0, Vector3d.Zero, Vector3d.Zero), DirectionFlag.Unknown));
						}
						else
						{
							// Only links that share the first link's AlignmentNumber are used, so
							// a component is anchored through one of its own edges. Example: links
							// on edges 2, 2 and 5 give two rows from edge 2, and edge 5 is
							// ignored.
							componentHashCount = myComponent.AlignmentInformations.Count;
							alignmentData = myComponent.AlignmentInformations[0];
							alignmentNumber = alignmentData.AlignmentNumber;
							for (i = 0; i < componentHashCount; i++)
							{
								alignmentData = myComponent.AlignmentInformations[i];
								if (alignmentData.AlignmentNumber == alignmentNumber)
								{
									myTableRow = null;
									// Finds the component's own edge row by AlignmentNumber and
									// refreshes NodeNumber from it. No matching row makes the
									// whole update fail.
									for (index = parameters[0]; index < parametee[0]; index++)
									{
										tmpTableRow = (GeometryArrangementTableRow)_geoTableRows[index];
										if (alignmentData.AlignmentNumber == tmpTableRow.TableData.AlignmentNumber)
										{
											alignmentData.NodeNumber = tmpTableRow.TableData.NodeNumber;
											myTableRow = tmpTableRow;
											break;
										}
									}

									if (myTableRow == null)
									{
										return false;
									}

									geometryVectors[0] = myTableRow.StartPosition;
									offsetVectors[0] = myTableRow.EndPosition;

									// Here the roles flip: parametee[1] is the partner's first row
									// and parameters[1] is its end.
									index = IndexOf(alignmentData.JointComponentName);
									if (index == -1) { return false; }
									parametee[1] = parameterHashCount[index];
									parameters[1] = parameterHashCount[index + 1];
									othTableRow = null;
									for (index = parametee[1]; index < parameters[1]; index++)
									{
										tmpTableRow = (GeometryArrangementTableRow)_geoTableRows[index];
										if (alignmentData.JointAlignmentNumber == tmpTableRow.TableData.AlignmentNumber)
										{
											alignmentData.JointNodeNumber = tmpTableRow.TableData.NodeNumber;
											othTableRow = tmpTableRow;
											break;
										}
									}
									// Writing back stores the refreshed own and partner node
									// numbers in the component's link list.
									myComponent.AlignmentInformations[i] = alignmentData;

									// The partner edge must exist and run in the same direction,
									// or no offset along a single axis can be formed.
									if (othTableRow == null || myTableRow.Direction != othTableRow.Direction)
									{
										return false;
									}

									geometryVectors[1] = othTableRow.StartPosition;
									offsetVectors[1] = othTableRow.EndPosition;

									// Each row records both edges and their shared direction; rows
									// of one component stay consecutive and follow component
									// order.
									offsetTable.Add(new EcpOffsetTableRow(
										new EcpOffsetTableData(myComponent.Name, alignmentData.AlignmentNumber, geometryVectors[0], offsetVectors[0]),
										new EcpOffsetTableData(alignmentData.JointComponentName, alignmentData.JointAlignmentNumber, geometryVectors[1], offsetVectors[1]),
										myTableRow.Direction));
								}
							}
						}
					}

					// Diagnostic dump of the offset table as built, before overlap counts.
					if (_debuggingSupporter != null)
					{
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						_debuggingSupporter.DumpString("オフセットテーブル(初期状態)");
						_debuggingSupporter.DumpString("	コンポーネント名	自己幾何配置番号	自己境界線始点	自己境界線終点	相手コンポーネント名	相手幾何配置番号	相手境界線始点	相手境界線終点	相手境界線重複数	相手境界線重複index	オフセット量");
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						foreach (EcpOffsetTableRow offsetTableRow in offsetTable)
						{
							_debuggingSupporter.DumpString("	" + 
								offsetTableRow.SelfComponentName + "	" +
								offsetTableRow.SelfAlignmentNumber.ToString() + "	" +
								offsetTableRow.SelfEdgeStartLocation + "	" +
								offsetTableRow.SelfEdgeEndLocation + "	" +
								offsetTableRow.OtherComponentName + "	" +
								offsetTableRow.OtherAlignmentNumber.ToString() + "	" +
								offsetTableRow.OtherEdgeStartLocation + "	" +
								offsetTableRow.OtherEdgeEndLocation + "	" + 
								"0" + "	" + "0" + "	" + Vector3d.Zero);
						}
					}

					// 補正データの構築
					EcpOffsetTableRow row = null;
					EcpOffsetTableRow rowOld = null;
					EcpOffsetTableRow rowBaby = null;

					#region 重複カウントアップ処理
					// Row 0 never takes part in grouping; it gets count 0 and index 0.
					rowOld = offsetTable[0];
					rowOld.OverlappedCount = 0;
					rowOld.OverlappedIndex = 0;

					parameters[0] = offsetTable.Count;
					// 重複カウントアップ処理
					for (index = 1; index < parameters[0]; index++)
					{
						rowOld = offsetTable[index];
						if (rowOld.OverlappedIndex == 1)
						{
							for (int j = index + 1; j < parameters[0]; j++)
							{
								rowBaby = offsetTable[j];
								if (rowOld.OtherComponentName == rowBaby.OtherComponentName &&
									rowOld.OtherAlignmentNumber == rowBaby.OtherAlignmentNumber)
								{
									rowOld.OverlappedCount = rowOld.OverlappedCount + 1;
									rowBaby.OverlappedIndex = rowOld.OverlappedCount;
								}
							}
						}
					}

					// Copies each group's count forward, so that all rows attached to one partner
					// edge share the same OverlappedCount.
					for (i = 1; i < parameters[0]; i++)
					{
						rowOld = offsetTable[i];
						for (index = (i + 1); index < parameters[0]; index++)
						{
							rowBaby = offsetTable[index];
							if (rowOld.OtherComponentName == rowBaby.OtherComponentName &&
								rowOld.OtherAlignmentNumber == rowBaby.OtherAlignmentNumber)
							{
								rowBaby.OverlappedCount = rowOld.OverlappedCount;
							}
						}
					}

					#endregion

					// Diagnostic dump after overlap counting.
					if (_debuggingSupporter != null)
					{
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						_debuggingSupporter.DumpString("オフセットテーブル(中間状態)");
						_debuggingSupporter.DumpString("	コンポーネント名	自己幾何配置番号	自己境界線始点	自己境界線終点	相手コンポーネント名	相手幾何配置番号	相手境界線始点	相手境界線終点	相手境界線重複数	相手境界線重複index	オフセット量");
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						foreach (EcpOffsetTableRow offsetTableRow in offsetTable)
						{
							_debuggingSupporter.DumpString("	" +
								offsetTableRow.SelfComponentName + "	" +
								offsetTableRow.SelfAlignmentNumber.ToString() + "	" +
								offsetTableRow.SelfEdgeStartLocation + "	" +
								offsetTableRow.SelfEdgeEndLocation + "	" +
								offsetTableRow.OtherComponentName + "	" +
								offsetTableRow.OtherAlignmentNumber.ToString() + "	" +
								offsetTableRow.OtherEdgeStartLocation + "	" +
								offsetTableRow.OtherEdgeEndLocation + "	" +
								offsetTableRow.OverlappedCount + "	" +
								offsetTableRow.OverlappedIndex + "	" +
								Vector3d.Zero);
						}
					}

					Vector3d eachOffsetMyPosition = Vector3d.Zero;
					Vector3d eachOffsetOtherPosition = Vector3d.Zero;
					double eachHashDistance = 0.0;
					Vector3d startPosition = Vector3d.Zero;
					Vector3d endPosition = Vector3d.Zero;

					if (_debuggingSupporter != null)
					{
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						_debuggingSupporter.DumpString("オフセットベクトル情報");
						_debuggingSupporter.DumpString("\tコンポーネント名\t相手コンポーネント名\tオフセットベクトル = 相手接続位置ベクトル - 自己接続位置ベクトル + 相手オフセットベクトル");
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
					}

					// Row 0 is skipped: its Offset is never computed here and acts as the base
					// that later offsets build on.
					for (i = 1; i < parameters[0]; i++)
					{
						row = offsetTable[i];

						if (row.OtherComponentName != string.Empty)
						{
							// The own anchor is the midpoint of the component's own linked edge.
							eachOffsetMyPosition = (row.SelfEdgeStartLocation + row.SelfEdgeEndLocation);
							eachOffsetMyPosition /= 2;
							
							startPosition = row.OtherEdgeStartLocation;
							endPosition = row.OtherEdgeEndLocation;

							eachOffsetOtherPosition = row.OtherEdgeEndLocation;
							// The fraction along the partner edge at which this row attaches; the
							// cast avoids integer division. Example: with OverlappedCount 2,
							// indices 1 and 2 give 1/3 and 2/3, spreading components that share
							// one partner edge.
							eachHashDistance = row.OverlappedIndex / ((double)row.OverlappedCount + 1);

							// 補正テーブル情報より補正情報の生成
							switch (row.EdgeDirection)
							{
								// Along the edge axis, the partner point is measured from the
								// lower coordinate; the other coordinates come from the edge's end
								// point. Example: a ParallelX edge from (4,0) to (0,0) at 0.5
								// gives X = 0 + 0.5 * 4 = 2 and Y = 0.
								case DirectionFlag.ParallelX:
									if (startPosition.X < endPosition.X)
									{
										eachOffsetOtherPosition.X = startPosition.X;
										eachOffsetOtherPosition.X += eachHashDistance * (endPosition.X - startPosition.X);
									}
									else
									{
										eachOffsetOtherPosition.X = endPosition.X;
										eachOffsetOtherPosition.X += eachHashDistance * (startPosition.X - endPosition.X);
									}
									break;
								case DirectionFlag.ParallelY:
									if (startPosition.Y < endPosition.Y)
									{
										eachOffsetOtherPosition.Y = startPosition.Y;
										eachOffsetOtherPosition.Y += eachHashDistance * (endPosition.Y - startPosition.Y);
									}
									else
									{
										eachOffsetOtherPosition.Y = endPosition.Y;
										eachOffsetOtherPosition.Y += eachHashDistance * (startPosition.Y - endPosition.Y);
									}
									break;
								// An edge without a clear direction cannot be positioned, so the
								// update fails.
								default:
									return false;
							}

							rowOld = null;
							// ベクトルのオフセットと差分を生成
							for (index = 0; index < i; index++)
							{
								rowBaby = offsetTable[index];
								if (row.OtherComponentName == rowBaby.SelfComponentName)
								{
									rowOld = rowBaby;
									break;
								}
							}
							if (rowOld == null) { return false; }
							// Offsets accumulate down the chain. Example: own midpoint (2,5),
							// partner point (2,0) and partner offset (10,0) give (2,0) - (2,5) +
							// (10,0) = (10,-5).
							row.Offset = eachOffsetOtherPosition - eachOffsetMyPosition + rowOld.Offset;

							if (_debuggingSupporter != null)
							{
								_debuggingSupporter.DumpString(
									"	" + row.SelfComponentName + "	" + row.OtherComponentName + "	V_offset(" + row.Offset.ToString() + ") = " +
									"V_other(" + eachOffsetOtherPosition.ToString() + ") - " +
									"V_self(" + eachOffsetMyPosition.ToString() + ") + " +
									"V_other_offset(" + rowOld.Offset.ToString() + ")");
							}
						}
					}

					// Diagnostic dump of the offset table with its computed offsets.
					if (_debuggingSupporter != null)
					{
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						_debuggingSupporter.DumpString("オフセットテーブル(最終状態)");
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						_debuggingSupporter.DumpString("	コンポーネント名	自己幾何配置番号	自己境界線始点	自己境界線終点	相手コンポーネント名	相手幾何配置番号	相手境界線始点	相手境界線終点	相手境界線重複数	相手境界線重複index	オフセット量");
						_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
						foreach (EcpOffsetTableRow offsetTableRow in offsetTable)
						{
							_debuggingSupporter.DumpString("	" +
								offsetTableRow.SelfComponentName + "	" +
								offsetTableRow.SelfAlignmentNumber.ToString() + "	" +
								offsetTableRow.SelfEdgeStartLocation + "	" +
								offsetTableRow.SelfEdgeEndLocation + "	" +
								offsetTableRow.OtherComponentName + "	" +
								offsetTableRow.OtherAlignmentNumber.ToString() + "	" +
								offsetTableRow.OtherEdgeStartLocation + "	" +
								offsetTableRow.OtherEdgeEndLocation + "	" +
								offsetTableRow.OverlappedCount + "	" +
								offsetTableRow.OverlappedIndex + "	" +
								offsetTableRow.Offset);
						}
					}

					#region オフセットの編集
					string strComponentName = string.Empty;
					string strAnotherName = string.Empty;
					int eachManyAlign = 1;
					int z = 0;
					Vector3d eachAdd = Vector3d.Zero;
					// Rows arrive grouped by component. When the self name changes, the previous
					// component is finished, and eachAdd restarts from the new row's Offset.
					foreach (EcpOffsetTableRow offsetTableRow in offsetTable)
					{
						strAnotherName = offsetTableRow.SelfComponentName;
						if (strComponentName != string.Empty)
						{
							if (strAnotherName != strComponentName)
							{
								component = GetComponentFromName(strComponentName);
								if (component == null) { return false; }
								componentParameter = component.ComponentParameter;
								if (componentParameter == null) { return false; }

								if (eachManyAlign > 1)
								{
									// Averages the summed offsets over the component's row count.
									// Example: rows (2,0) and (4,2) give (3,1).
									eachAdd /= eachManyAlign;
									eachManyAlign = 1;
								}
								// For a rotated component, the offset is mapped back through the
								// inverse rotation and the stored shift from the reset step is
								// added, consumed in the same component order.
								if (component.RotateFlipType != GeometricRotateFlipType.RotateNoneFlipNone)
								{
									eachAdd.RotateFlip(component.RotateFlipType, true);
									eachAdd += reversalOffset[z++];
								}
								componentParameter.UpdateBounds((Point3d)eachAdd);
								eachAdd = offsetTableRow.Offset;
							}
							else
							{
								eachAdd += offsetTableRow.Offset;
								eachManyAlign++;
							}
						}

						strComponentName = strAnotherName;
					}
					// The loop finishes a component only when the name changes, so the last
					// component is applied here.
					component = GetComponentFromName(strComponentName);
					if (component == null) { return false; }
					componentParameter = component.ComponentParameter;
					if (componentParameter == null) { return false; }
					if (eachManyAlign > 1)
					{
						eachAdd /= eachManyAlign;
					}
					if (component.RotateFlipType != GeometricRotateFlipType.RotateNoneFlipNone)
					{
						eachAdd.RotateFlip(component.RotateFlipType, true);
						eachAdd += reversalOffset[z];
					}
					componentParameter.UpdateBounds((Point3d)eachAdd);
					#endregion
				}
			}
			#endregion

			#region デバッグ用コード
			// Diagnostic listing of each component's bounds after the offsets.
			if (_debuggingSupporter != null)
			{
				BoundingBox3d eachBounds = BoundingBox3d.Empty;

				_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
				_debuggingSupporter.DumpString("オフセット後のコンポーネントの境界ボックス座標");
				_debuggingSupporter.DumpString("コンポーネント名\t境界ボックス[最小位置 : 最大位置]");
				_debuggingSupporter.DumpString(DebuggingSupporter.FirstParagraphString);
				foreach (EcpComponent component_ in _components)
				{
					componentParameter = component_.ComponentParameter;
					if (componentParameter != null)
					{
						eachBounds = componentParameter.Bounds;
						eachBounds.RotateFlip(component_.RotateFlipType, false);
						_debuggingSupporter.DumpString(component_.Name + "\t[" + eachBounds.MinLocation.ToString() + " : " + eachBounds.MaxLocation.ToString() + "]");
					}
				}
			}

			#endregion
			return true;
		}
		
		/// <summary>
		/// 機械接続ノードの生成
		/// </summary>
		/// <returns>成功(true)/失敗(false)</returns>
		public bool UpdateJointNodes()
		{
			// Builds _jointNodes from the link pairs. When an item repeats an earlier item's
			// JointInfo, it is dropped and its pair partner takes the earlier item's joint name,
			// so that all three nodes end up in one joint. The kept items are then sorted and
			// grouped by name. Returns false when there are fewer than two components or no links.
			System.Collections.Generic.List<InternalJointItem> jointItems = GetJointTableInformations();
			if (jointItems == null) { return false; }
			int jCount = jointItems.Count;
			if (jCount <= 0) { return false; }

			if (_debuggingSupporter != null)
			{
				string strDump = DebuggingSupporter.FirstParagraphString;
				strDump += "\n" + "# 機械接続情報設定テーブル(重複項目削除前)";
				strDump += "\n" + DebuggingSupporter.FirstParagraphString;
				_debuggingSupporter.DumpString(strDump);
				strDump = "\n" + "	" + DebuggingSupporter.SecondParagraphString;
				strDump += "\n" + "	" + "joint 名	コンポーネント名	機械節点番号	削除フラグ";
				strDump += "\n" + "	" + DebuggingSupporter.SecondParagraphString;
				_debuggingSupporter.DumpString(strDump);
			
				foreach (InternalJointItem item in jointItems)
				{
					strDump = "	" + item.JointName + "	" + item.JointInfo.ComponentName + "	" + item.JointInfo.NodePointNumber.ToString() + "	" + ((item.DeleteFlag) ? " 1" : " 0");
					_debuggingSupporter.DumpString(strDump);
				}
				_debuggingSupporter.DumpString("	" + DebuggingSupporter.SecondParagraphString + "\n");
			}
			
			#region 機械接続情報テーブルより接続ポイントを生成
			int index = 0;
			{
				// 重複削除
				{
					index = 0;
					InternalJointItem ownItem = default(InternalJointItem);
					InternalJointItem temporaryItem = default(InternalJointItem);
					System.Collections.Generic.List<InternalJointItem> invalidator = new System.Collections.Generic.List<InternalJointItem>(jointItems.Count);
					// i stops before the last item because the inner loop looks ahead; the last
					// item is handled after the loop.
					for (int i = 0; i < jCount - 1; i++)
					{
						ownItem = jointItems[i];
						if (!ownItem.DeleteFlag)
						{
							for (int j = i + 1; j < jCount; j++)
							{
								temporaryItem = jointItems[j];
								// Items are merged when their JointInfo values compare equal with
								// ==.
								if (!temporaryItem.DeleteFlag && ownItem.JointInfo == temporaryItem.JointInfo)
								{
									// Pairs occupy indices 2k and 2k+1, so an odd j has its
									// partner at j - 1 and an even j at j + 1. Example: j=3 gives
									// 2 and j=4 gives 5. Because j > i, the partner index is at
									// least i, and a renamed partner is read later with its new
									// name.
									if ((j + 1) % 2 == 0)
									{
										index = j - 1;
									}
									else
									{
										index = j + 1;
									}
									InternalJointItem eachItem = jointItems[index];
									// List items are value copies, so the partner is replaced
									// whole, with the new joint name and its own node and deletion
									// flag.
									jointItems[index] = new InternalJointItem(ownItem.JointName, eachItem.JointInfo.ComponentName, eachItem.JointInfo.NodePointNumber, eachItem.DeleteFlag);
									jointItems[j] = new InternalJointItem(temporaryItem.JointName, temporaryItem.JointInfo.ComponentName, temporaryItem.JointInfo.NodePointNumber, true);
								}
							}
							// The surviving item is kept with the name it has at this point.
							invalidator.Add(ownItem);
						}
					}
					// The last item is never visited as ownItem, so it is kept here if no earlier
					// item marked it.
					ownItem = jointItems[jCount - 1];
					if (!ownItem.DeleteFlag) { invalidator.Add(ownItem); }

					if (_debuggingSupporter != null)
					{
						string strDump1 = DebuggingSupporter.FirstParagraphString;
						strDump1 += "\n" + "# 機械接続情報設定テーブル(重複項目削除後)";
						strDump1 += "\n" + DebuggingSupporter.FirstParagraphString;
						_debuggingSupporter.DumpString(strDump1);
						strDump1 = "\n" + "	" + DebuggingSupporter.SecondParagraphString;
						strDump1 += "\n" + "	" + "joint 名	コンポーネント名	機械節点番号	削除フラグ";
						strDump1 += "\n" + "	" + DebuggingSupporter.SecondParagraphString;
						_debuggingSupporter.DumpString(strDump1);
			
						foreach (InternalJointItem item in invalidator)
						{
							strDump1 = "	" + item.JointName + "	" + item.JointInfo.ComponentName + "	" + item.JointInfo.NodePointNumber.ToString() + "	" + ((item.DeleteFlag) ? " 1" : " 0");
							_debuggingSupporter.DumpString(strDump1);
						}
						_debuggingSupporter.DumpString("	" + DebuggingSupporter.SecondParagraphString + "\n");
					}
					
					// 配列の整列
					{
						System.Collections.Generic.IComparer<InternalJointItem> jointItemComparer = new InternalJointItemComparer();
						// Sorting puts items with the same joint name next to each other, which
						// the grouping loop below needs, since it starts a new node whenever the
						// name changes.
						invalidator.Sort(jointItemComparer);

						if (_debuggingSupporter != null)
						{
							string strDump1 = DebuggingSupporter.FirstParagraphString;
							strDump1 += "\n" + "# 機械接続情報設定テーブル(重複項目ソート後)";
							strDump1 += "\n" + DebuggingSupporter.FirstParagraphString;
							_debuggingSupporter.DumpString(strDump1);
							strDump1 = "\n" + "	" + DebuggingSupporter.SecondParagraphString;
							strDump1 += "\n" + "	" + "joint 名	コンポーネント名	機械節点番号	削除フラグ";
							strDump1 += "\n" + "	" + DebuggingSupporter.SecondParagraphString;
							_debuggingSupporter.DumpString(strDump1);

							foreach (InternalJointItem item in invalidator)
							{
								strDump1 = "	" + item.JointName + "	" + item.JointInfo.ComponentName + "	" + item.JointInfo.NodePointNumber.ToString() + "	" + ((item.DeleteFlag) ? " 1" : " 0");
								_debuggingSupporter.DumpString(strDump1);
							}
							_debuggingSupporter.DumpString("	" + DebuggingSupporter.SecondParagraphString + "\n");
						}
						#region joint 成型
						{
							_jointNodes.Clear();

							// Index 0 is never marked deleted, because only later items are, so
							// invalidator always has a first entry.
							string jointName = invalidator[0].JointName;
							ComponentJointNode eachNode = new ComponentJointNode(jointName);
							foreach (InternalJointItem item in invalidator)
							{
								if (item.JointName != jointName)
								{
									_jointNodes.Add(eachNode);
									jointName = item.JointName;
									eachNode = new ComponentJointNode(jointName);
									eachNode.JointInformations.Add(item.JointInfo);
								}
								else
								{
									eachNode.JointInformations.Add(item.JointInfo);
								}
							}
							// The loop adds a node only when the next name begins, so the final
							// group is added here.
							if (eachNode.JointInformations.Count > 0)
							{
								_jointNodes.Add(eachNode);
							}

							#region デバッグ用
							if (_debuggingSupporter != null)
							{
								string strDump = DebuggingSupporter.FirstParagraphString;
								strDump += "\n" + "# 機械接続ノード情報テーブル";
								strDump += "\n" + DebuggingSupporter.FirstParagraphString + "\n";
								_debuggingSupporter.DumpString(strDump);
								foreach (ComponentJointNode node in _jointNodes)
								{
									strDump = "接続ノード名 : " + "\n	" + node.Name + "\n";
									strDump += "	" + DebuggingSupporter.SecondParagraphString;
									strDump += "\n" + "	" + "コンポーネント名 / 機械節点番号" + "\n";
									strDump += "	" + DebuggingSupporter.SecondParagraphString;
									_debuggingSupporter.DumpString(strDump);
									foreach (ComponentJointInfo info in node.JointInformations)
									{
										_debuggingSupporter.DumpString("	" + info.ComponentName + " / " + info.NodePointNumber.ToString());
									}
									_debuggingSupporter.DumpString("	" + DebuggingSupporter.SecondParagraphString + "\n");
								}
							}
							return true;
							#endregion
						}
						#endregion
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// 「ViewDirection」から文字列へ変換
		/// </summary>
		/// <param name="viewDirection">ViewDirection</param>
		/// <returns>View Direction の文字列表現("XY", "YZ", "XZ")</returns>
		public static string ViewDirectionToString(ViewDirection viewDirection)
		{
			// ViewDirection values not listed map to "XY", just as StringToViewDirection does with
			// unknown text.
			switch (viewDirection)
			{
				case ViewDirection.XY:
					return "XY";
				case ViewDirection.YZ:
					return "YZ";
				case ViewDirection.XZ:
					return "XZ";
			}
			return "XY";
		}
		/// <summary>
		/// 複製
		/// </summary>
		/// <returns>成功(DataSetBase)/失敗(null)</returns>
		public override DataSetBase Clone()
		{
			// The new set is built with the parameterless constructor, and the existing component
			// and node instances themselves are passed to Add. The edge table starts empty in the
			// new set.
			EcpDataSet ecpDataSet = new EcpDataSet();
			ecpDataSet._deviceName = this._deviceName;
			ecpDataSet._viewDirection = this._viewDirection;
			foreach (EcpComponent component in _components)
			{
				ecpDataSet.EcpComponents.Add(component);
			}
			foreach (ComponentJointNode node in _jointNodes)
			{
				ecpDataSet.JointNodes.Add(node);
			}
			return ecpDataSet;
		}
		/// <summary>
		/// クローン
		/// </summary>
		/// <returns>成功(DataSetBase)/失敗(null)</returns>
		public override DataSetBase Copy()
		{
			// Same as Clone, except that Copy() results of each component and joint node are added
			// instead of the instances themselves.
			EcpDataSet ecpDataSet = new EcpDataSet();
			ecpDataSet._deviceName = this._deviceName;
			ecpDataSet._viewDirection = this._viewDirection;
			foreach (EcpComponent component in _components)
			{
				ecpDataSet.EcpComponents.Add(component.Copy());
			}
			foreach (ComponentJointNode node in _jointNodes)
			{
				ecpDataSet.JointNodes.Add(node.Copy());
			}
			return ecpDataSet;
		}
	//<- ########################	### プロパティ ###
		/// <summary>
		/// GeometryTableRows プロパティ
		/// </summary>
		internal GeometryArrangementTableRowCollection GeometryTableRows
		{
			// The live edge table, whose content reflects the last call to
			// CreateGeometryArrangementInformation or UpdateConfigurations.
			get{ return _geoTableRows; }
		}
		/// <summary>
		/// DeviceName プロパティ # 
		/// </summary>
		public string DeviceName
		{
			set { _deviceName = value; }
			get{ return _deviceName; }
		}
		/// <summary>
		/// ecpComponentsDataList プロパティ # 
		/// </summary>
		public EcpComponentCollection EcpComponents
		{
			// The live collection; adding or removing through it raises Changed, which
			// OnComponentsChanged forwards or defers.
			get{ return _components; }
		}
		/// <summary>
		/// JointNodes プロパティ # 
		/// </summary>
		public ComponentJointNodeCollection JointNodes
		{
			// The live collection that UpdateJointNodes clears and refills.
			get{ return _jointNodes; }
		}
		/// <summary>
		/// validateChangedEvents プロパティ # 
		/// </summary>
		public bool ValidateChangedEvents
		{
			// Acts only on an actual change of value. Switching on with a pending change clears
			// the flag and raises one event with _components as sender. Example: switching off,
			// making three edits and switching on gives one event.
			set
			{
				if (value != _validateChangedEvents)
				{
					_validateChangedEvents = value;
					if (value && _wasChanged)
					{
						_wasChanged = false;
						OnComponentsChangedEvent(this._components, new System.EventArgs());
					}
				}
			}
			get{ return _validateChangedEvents; }
		}
		/// <summary>
		/// ViewDirection プロパティ
		/// </summary>
		public ViewDirection ViewDirection
		{
			set { _viewDirection = value; }
			get	{ return _viewDirection;}
		}
		/// <summary>
		/// ViewDirectionString プロパティ
		/// </summary>
		public string ViewDirectionString
		{
			// Routes through the two static converters, so unknown text is stored as XY.
			set { _viewDirection = StringToViewDirection(value); }
			get	{ return ViewDirectionToString (_viewDirection);}
		}

		/// <summary>
		/// ComponentsChanged プロパティ
		/// </summary>
		public event EventHandler ComponentsChanged
		{
			// Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls do
			// not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				OnComponentsChangedEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				OnComponentsChangedEvent -= value;
			}
		}

		/// <summary>
		/// OnComponentsChanged プロパティ
		/// </summary>
		private void OnComponentsChanged(object sender, EventArgs e)
		{
			// With no subscriber nothing is recorded, so a later re-enable raises nothing. With
			// subscribers, a change either goes out at once or is deferred through _wasChanged.
			if (OnComponentsChangedEvent != null) 
			{
				if (_validateChangedEvents) 
				{
					OnComponentsChangedEvent(sender, e);
				} 
				else 
				{
					_wasChanged = true;
				}
			}
		}
	}
}
