/*
 * Holds the shape collection of a solid-shape data set and offers searches by block count and a
 * reordering of its solids. GetFirstSolidData and GetNextSolidData share _searchIndex, so a scan
 * starts with GetFirstSolidData and continues with GetNextSolidData until it returns null. Clone
 * fills a new set with the same shape objects, while Copy fills it with what each shape's Copy
 * returns.
 */
using System;
using System.Collections;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl
{
	/// <summary>
	/// SolidShape Data Converterで使用するデータセットです。
	/// </summary>
	public sealed class SslDataSet : DataSetBase
	{
		private SslShapeDataCollection _shapes; // 形状データのコレクション
		/// <summary>
		/// Position just after the last match, shared by the two search methods.
		/// </summary>
		private int _searchIndex; // 検索位置

		/// <summary>
		/// 標準のコンストラクタです。空のコレクションで初期化されます。
		/// </summary>
		public SslDataSet()
		{
			_shapes = new SslShapeDataCollection();
		}
		public SslDataSet(string dataSetName)
			: base(dataSetName)
		{
			_shapes = new SslShapeDataCollection();
		}

		/// <summary>
		/// 派生クラスにより実装されます。派生クラスのコピーを返します。
		/// </summary>
		/// <returns>返されるオブジェクトは新インスタンスです。</returns>
		public override DataSetBase Clone()
		{
			SslDataSet newInstance = new SslDataSet();

			foreach (SslShapeData shapeData in _shapes)
			{
				newInstance.Shapes.Add(shapeData);
			}

			return newInstance;
		}

		/// <summary>
		/// 派生クラスにより実装されます。派生クラスのコピーを返します。
		/// </summary>
		/// <returns>返されるオブジェクトは新インスタンスです。</returns>
		public override DataSetBase Copy()
		{
			SslDataSet newInstance = new SslDataSet();

			foreach (SslShapeData shapeData in _shapes)
			{
				newInstance.Shapes.Add(shapeData.Copy());
			}

			return newInstance;
		}

		/// <summary>
		/// コレクションから最初のSslSolidDataを取得します。
		/// </summary>
		/// <param name="numberOfBlock">ブロック数</param>
		/// <returns>SslSolidDataクラスのインスタンスを返します。</returns>
		public SslSolidData GetFirstSolidData(int numberOfBlock)
		{
			// Reset even when nothing matches, so a following GetNextSolidData then scans from the
			// start.
			_searchIndex = 0;

			// 見つかった場合はその次の位置をsearchIndexに保持するので、
			// 次にGetNextSolidDataを呼び出すときには、最初に見つかった番目以降となる。

			SslSolidData findShapeData = null;

			for (int index = 0; index < _shapes.Count; index++)
			{
				SslShapeData shapeData = _shapes[index];

				if (shapeData is SslSolidData)
				{
					SslSolidData solidData = (SslSolidData) shapeData;
					if (solidData.NumberOfBlocks == numberOfBlock)
					{
						findShapeData = solidData;
						_searchIndex = index + 1;
						break;
					}
				}
			}

			return findShapeData;
		}

		/// <summary>
		/// GetFirstSolidDataで開始した見つけた位置以降を引き続き検索し、次のSslSolidDataを取得します。
		/// </summary>
		/// <param name="numberOfBlock">ブロック数</param>
		/// <returns>対象となるブロック数が一致することを条件に次にみつかったSslSolidDataクラスのインスタンスを返します。</returns>
		public SslSolidData GetNextSolidData(int numberOfBlock)
		{
			SslSolidData findShapeData = null;

			// With no further match, null is returned and _searchIndex keeps its value, so
			// repeated calls on an unchanged collection keep returning null.
			for (int index = _searchIndex; index < _shapes.Count; index++)
			{
				SslShapeData shapeData = _shapes[index];

				if (shapeData is SslSolidData)
				{
					SslSolidData solidData = (SslSolidData) shapeData;
					if (solidData.NumberOfBlocks == numberOfBlock)
					{
						findShapeData = solidData;
						_searchIndex = index + 1;
						break;
					}
				}
			}

			return findShapeData;
		}

		/// <summary>
		/// 立体構造をモデルの中心に向かうように並び変えます。
		/// </summary>
		public void SortSolidData()
		{
			SslSolidData solidData = null;

			BoundingBox3d box, modelBox = BoundingBox3d.Empty;
			BoxLocationDataComparer.BoxLocationData data;
			int index = 0;
			ArrayList locationBoxList = new ArrayList(_shapes.Count); // 並び替えるための配列
			// The two lists stay parallel: entry i here is the _shapes slot of the i-th solid
			// found, and the sorted solids are written back into those slots.
			ArrayList solidIndexList = new ArrayList(_shapes.Count); // 直方体が置かれている位置

			// SSL形状データに含まれる直方体をリストにします。
			foreach (SslShapeData shapeData in _shapes)
			{
				solidData = shapeData as SslSolidData;
				if (solidData != null)
				{
					box = shapeData.Bounds;
					// The index counts every shape, so it is the position in _shapes.
					data = new BoxLocationDataComparer.BoxLocationData(index, box);
					modelBox.Union(box);
					locationBoxList.Add(data);
					solidIndexList.Add(index);
				}
				index++;
			}

			// 直方体リストをモデルの中心に向かうように並び替えます。
			{
				Point3d modelPosition = modelBox.CenterPosition;
				modelPosition.Z = 0.0;
				IComparer comparer = new BoxLocationDataComparer(modelPosition);
				locationBoxList.Sort(comparer);

				// リストの並びを反映します。
				SslShapeData tmpData = null;
				int orderFirst = 0;
				// All sorted solids are read before any write, because writing during the first
				// loop could overwrite a slot that is still to be read. Non-solid shapes keep
				// their slots: with [S0, L, S1] and the sorted order S1, S0, the result is [S1, L,
				// S0].
				SslShapeData[] sortedShapes = new SslShapeData[locationBoxList.Count];
				foreach (BoxLocationDataComparer.BoxLocationData locBoxData in locationBoxList)
				{
					// The solids are first gathered in sorted order, then written back into the
					// positions the solids occupied.
					tmpData = _shapes[locBoxData.DataIndex];
					sortedShapes[orderFirst] = tmpData;
					orderFirst++;
				}
				for (int i = 0; i < sortedShapes.Length; i++)
				{
					_shapes[(int) solidIndexList[i]] = sortedShapes[i];
				}
			}
		}

		/// <summary>
		/// SslShapeDataCollection型の Shapes プロパティを取得します。
		/// </summary>
		/// <value>
		/// <para>SslShapeDataCollectionオブジェクト</para>
		/// </value>
		public SslShapeDataCollection Shapes
		{
			get { return _shapes; }
		}
	}
}
