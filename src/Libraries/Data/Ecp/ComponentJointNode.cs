namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// <para>ECPデータのコンポーネントの接続情報を保持するクラス。</para>
	/// <para>Class holding the connection information of a component in ECP data.</para>
	/// </summary>
	public class ComponentJointNode
	{
		#region private変数定義

		// コンポーネントの情報を保持しているコレクション。
		// 格納順は「ジョイント→ジョイントで接続されているコンポーネント」の順。
		/// <summary>コンポーネントの情報を保持しているコレクション</summary>
		protected ComponentJointInfoCollection _jointInformations;

		// ジョイントの名称。
		/// <summary>ジョイントの名称</summary>
		protected string _name = string.Empty;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <para>デフォルトの値でインスタンスを初期化します。</para>
		/// <para>Initialize instance by default value.</para>
		/// </summary>
		public ComponentJointNode()
		{ _jointInformations = new ComponentJointInfoCollection(); }
		/// <summary>
		/// <para>指定したパラメータでインスタンスを初期化します。</para>
		/// <para>Initialize instances with specified parameter.</para>
		/// </summary>
		/// <param name="name">ジョイントの名称</param>
		public ComponentJointNode(string name)
		{
			// The name is stored as given, so a null name is kept.
			_name = name;
			_jointInformations = new ComponentJointInfoCollection();
		}

		#endregion

		/// <summary>
		/// <para>現在のオブジェクトと同じ値を持つ新しいオブジェクトのインスタンスを作成して返します。</para>
		/// <para>Make and return an instance of a new object with same value with this object.</para>
		/// </summary>
		/// <returns>コピーしたインスタンス</returns>
		public virtual ComponentJointNode Copy()
		{
			// 新しいオブジェクトを作成してデータをコピー
			ComponentJointNode retval = new ComponentJointNode(_name);
			foreach (ComponentJointInfo jointInfo in _jointInformations)
			{
				// The copy gets its own collection, but the ComponentJointInfo entries are added
				// as the same references, so changes made through an entry's members are seen by
				// both nodes.
				retval._jointInformations.Add(jointInfo);
			}

			// 結果を返す
			return retval;
		}

		#region プロパティ

		/// <summary>
		/// <para>コンポーネントの情報を保持しているコレクションを取得します。</para>
		/// <para>Get the collection which holds information of component.</para>
		/// </summary>
		public ComponentJointInfoCollection JointInformations { get { return _jointInformations; } }

		/// <summary>
		/// <para>ジョイントの名称を取得、もしくは設定します。</para>
		/// <para>Gets or sets the name of joint.</para>
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		#endregion
	}
}
