using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// ComponentJointNodeクラスを要素とするコレクションです。
	/// </summary>
	/// <remarks>
	/// このコレクションでは、要素の挿入、削除前後においてもオブジェクトの同一性は保たれます。
	/// </remarks>
	public class ComponentJointNodeCollection : CollectionBase
	{
		/// <summary>
		/// コレクションにComponentJointNodeを追加します。
		/// </summary>
		/// <param name="componentJointNode">追加するComponentJointNode</param>
		/// <returns>追加した位置のインデックスを返します。</returns>
		/// <remarks>要素の最後に追加されます。</remarks>
		public int Add(ComponentJointNode componentJointNode)
		{
			return this.InnerList.Add(componentJointNode);
		}

		/// <summary>
		/// コレクションにComponentJointNodeの配列を追加します。
		/// </summary>
		/// <param name="componentJointNodeArray">コレクションに追加するComponentJointNodeの配列</param>
		public void AddRange(ComponentJointNode[] componentJointNodeArray)
		{
			// The range goes straight into InnerList, so the CollectionBase hooks do not run; a
			// null array throws.
			this.InnerList.AddRange(componentJointNodeArray);
		}

		/// <summary>
		/// 指定したComponentJointNodeが存在するかを判断します。
		/// </summary>
		/// <param name="componentJointNode">検索するComponentJointNode</param>
		/// <returns>指定したComponentJointNodeを検索できた場合はtrue、できなかった場合はfalseを返します。</returns>
		public bool Contains(ComponentJointNode componentJointNode)
		{
			return this.InnerList.Contains(componentJointNode);
		}

		/// <summary>
		/// インスタンスを1次元配列にコピーします。
		/// </summary>
		/// <param name="array">Array型のインスタンス</param>
		/// <param name="index">arrayに格納を開始するインデックス</param>
		public void CopyTo(ComponentJointNode[] array, int index)
		{
			this.InnerList.CopyTo(array, index);
		}

		/// <summary>
		/// 指定したComponentJointNodeが出現する最初のインデックスを取得します。
		/// </summary>
		/// <param name="componentJointNode">検査するComponentJointNode</param>
		/// <returns>見つからない場合は-1を返します。</returns>
		public int IndexOf(ComponentJointNode componentJointNode)
		{
			return this.InnerList.IndexOf(componentJointNode);
		}

		/// <summary>
		/// コレクションのインデックスで指定した位置に、ComponentJointNodeを挿入します。
		/// </summary>
		/// <param name="index">ComponentJointNodeの挿入位置</param>
		/// <param name="componentJointNode">挿入するComponentJointNode</param>
		public void Insert(int index, ComponentJointNode componentJointNode)
		{
			this.InnerList.Insert(index, componentJointNode);
		}

		/// <summary>
		/// 指定したComponentJointNodeをコレクションから削除します。
		/// </summary>
		/// <param name="componentJointNode">コレクションから削除するComponentJointNode</param>
		public void Remove(ComponentJointNode componentJointNode)
		{
			// Removing an element that is not present does nothing and does not throw.
			this.InnerList.Remove(componentJointNode);
		}

		/// <summary>
		/// 指定したインデックスにあるComponentJointNodeを取得または設定します。
		/// </summary>
		/// <param name="index">取得または設定するComponentJointNodeの添え字。</param>
		public ComponentJointNode this[int index]
		{
			get
			{
				if (index < 0 || index >= InnerList.Count)
					throw new IndexOutOfRangeException();

				return ((ComponentJointNode) InnerList[index]);
			}
			set
			{
				if (index < 0 || index >= InnerList.Count)
					throw new IndexOutOfRangeException();

				// The setter writes straight into InnerList and does not go through the
				// CollectionBase hooks.
				InnerList[index] = value;
			}
		}
	}
}
