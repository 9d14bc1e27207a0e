/*
 * Keeps an ordered list of distinct, non-null components and turns their notifications into a
 * single Changed event of the collection. Add, AddRange, Insert and the indexer setter subscribe
 * OnChangedChild to a component's Changed and ChangedParameter events. Remove and the indexer
 * setter unsubscribe the component that leaves, so it stops reporting through this collection.
 * Structural changes raise Changed with fresh EventArgs through OnChanged.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// EcpComponentクラスを要素とするコレクションです。
	/// </summary>
	/// <remarks>
	/// EcpComponentCollectionはユーザーが派生構築することはできません。
	/// 標準のコンストラクタは個別アクセスレベルで規定されています。
	/// </remarks>
	public class EcpComponentCollection : CollectionBase
	{
		/// <summary>
		/// Holds the subscribers of Changed; the event accessors below change it under a lock.
		/// </summary>
		private EventHandler _changed = null;

		/// <summary>
		/// 標準のコンストラクタです。
		/// </summary>
		internal EcpComponentCollection() { }

		/// <summary>
		/// コレクションにEcpComponentを追加します。
		/// </summary>
		/// <param name="ecpComponent">追加するEcpComponent</param>
		/// <returns>追加したインデックスを返します。</returns>
		public int Add(EcpComponent ecpComponent)
		{
			if (ecpComponent == null)
				throw new ArgumentNullException();
			// Duplicates are refused, so each component is subscribed once and one change in it
			// raises Changed once.
			if (this.InnerList.Contains(ecpComponent))
				throw new ArgumentException();

			int index = this.InnerList.Add(ecpComponent);
			if (index != -1)
			{
				ecpComponent.Changed += OnChangedChild;
				ecpComponent.ChangedParameter += OnChangedChild;
				OnChanged();
			}

			return index;
		}

		/// <summary>
		/// コレクションにEcpComponentを追加します。
		/// </summary>
		/// <param name="ecpComponentArray">コレクションに追加するEcpComponentの配列</param>
		public void AddRange(EcpComponent[] ecpComponentArray)
		{
			EcpComponent cmp = null;
			int count = ecpComponentArray.Length;

			// Each element is checked against the list as it has grown so far, so [a, a] throws on
			// the second a. Elements added before a failing one stay in the list and stay
			// subscribed. Changed is raised once, after the loop.
			for (int i = 0; i < count; i++)
			{
				cmp = ecpComponentArray[i];

				if (cmp == null)
					throw new ArgumentNullException();
				if (this.InnerList.Contains(cmp))
					throw new ArgumentException();

				int index = this.InnerList.Add(cmp);
				if (index != -1)
				{
					cmp.Changed += OnChangedChild;
					cmp.ChangedParameter += OnChangedChild;
				}
			}
			OnChanged();
		}

		/// <summary>
		/// 指定したEcpComponentが存在するかどうかを判断します。
		/// </summary>
		/// <param name="ecpComponent">検索するためのEcpComponent</param>
		/// <returns>指定したEcpComponentが存在する場合はture、存在しない場合はfalse</returns>
		public bool Contains(EcpComponent ecpComponent)
		{
			return this.InnerList.Contains(ecpComponent);
		}

		/// <summary>
		/// インスタンスを1次元配列にコピーします。
		/// </summary>
		/// <param name="ecpComponentArray">Array型のインスタンス</param>
		/// <param name="index">ecpComponentArrayに格納を開始するインデックス</param>
		public void CopyTo(EcpComponent[] ecpComponentArray, int index)
		{
			this.InnerList.CopyTo(ecpComponentArray, index);
		}

		/// <summary>
		/// 指定したEcpComponentが出現する最初のインデックスを取得します。
		/// </summary>
		/// <param name="ecpComponent">検索するためのEcpComponent</param>
		/// <returns>見つからない場合は-1を返します。</returns>
		public int IndexOf(EcpComponent ecpComponent)
		{
			return this.InnerList.IndexOf(ecpComponent);
		}

		/// <summary>
		/// コレクションのインデックスで指定した位置に、EcpComponentを挿入します。
		/// </summary>
		/// <param name="index">EcpComponentの挿入位置</param>
		/// <param name="ecpComponent">挿入するEcpComponent</param>
		public void Insert(int index, EcpComponent ecpComponent)
		{
			if (ecpComponent == null)
				throw new ArgumentNullException();
			if (this.InnerList.Contains(ecpComponent))
				throw new ArgumentException();

			this.InnerList.Insert(index, ecpComponent);

			ecpComponent.Changed += OnChangedChild;
			ecpComponent.ChangedParameter += OnChangedChild;
			OnChanged();
		}

		/// <summary>
		/// 指定したEcpComponentをコレクションから削除します。
		/// </summary>
		/// <param name="ecpComponent">コレクションから削除するためのEcpComponent</param>
		public void Remove(EcpComponent ecpComponent)
		{
			if (ecpComponent == null)
				throw new ArgumentNullException();
			// List.Remove calls the CollectionBase hooks, so OnRemoveComplete detaches the
			// handlers and raises Changed.
			if (this.InnerList.Contains(ecpComponent))
				this.List.Remove(ecpComponent);
		}

		/// <summary>
		/// Runs after CollectionBase removes an item through List, as Remove and RemoveAt do, so
		/// handlers are detached here and not in Remove itself.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			EcpComponent cmp = value as EcpComponent;

			if (cmp != null)
			{
				cmp.Changed -= OnChangedChild;
				cmp.ChangedParameter -= OnChangedChild;
			}
			base.OnRemoveComplete(index, value);
			OnChanged();
		}

		/// <summary>
		/// 指定したインデックスにあるEcpComponentを取得または設定します。
		/// </summary>
		/// <param name="index">取得または設定するEcpComponentの添字</param>
		public EcpComponent this[int index]
		{
			get
			{
				if (index < 0 || index >= InnerList.Count)
					throw new IndexOutOfRangeException();

				return (EcpComponent) InnerList[index];
			}
			set
			{
				if (index < 0 || index >= InnerList.Count)
					throw new IndexOutOfRangeException();

				// The old occupant is unsubscribed before its slot is overwritten, so it no longer
				// raises this collection's Changed.
				EcpComponent cmp = InnerList[index] as EcpComponent;

				if (cmp != null)
				{
					cmp.Changed -= OnChangedChild;
					cmp.ChangedParameter -= OnChangedChild;
				}

				InnerList[index] = value;
				value.Changed += OnChangedChild;
				value.ChangedParameter += OnChangedChild;

				OnChanged();
			}
		}

		/// <summary>
		/// EcpComponentクラスの内容に変化があった時に発生します。
		/// </summary>
		public event EventHandler Changed
		{
			// Synchronized locks the accessor on the collection instance, so concurrent subscribe
			// and unsubscribe calls cannot lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				_changed += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				_changed -= value;
			}
		}

		private void OnChanged()
		{
			if (_changed != null)
				_changed(this, new EventArgs());
		}

		/// <summary>
		/// Forwards a child's event with the collection as sender but keeps the child's own
		/// EventArgs.
		/// </summary>
		private void OnChangedChild(object sender, EventArgs e)
		{
			if (_changed != null)
				_changed(this, e);
		}
	}
}
