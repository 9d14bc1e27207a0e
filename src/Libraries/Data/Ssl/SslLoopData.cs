namespace Obmenix.Mems.Libraries.Data.Ssl
{
	/// <summary>
	/// <para>SslLoop</para>
	/// <para>OBMENIX-MEMS Studio内でのssl構造型に対応するclass型</para>
	/// </summary>
	public class SslLoopData
	{
		#region 内部変数
		/// <summary>Loopを構成するトラス合成</summary>
		protected NumberCollection _vertexNumberSet;
		#endregion

		/// <summary>
		/// デフォルトの値でインスタンスを初期化します。
		/// </summary>
		public SslLoopData()
		{ _vertexNumberSet = new NumberCollection(); }

		/// <summary>
		/// <para>現在のオブジェクトと同じ値を持つ新しいオブジェクトのインスタンスを作成して返します。</para>
		/// <para>Make and return an instance of a new object with same value with this object.</para>
		/// </summary>
		/// <returns>コピーしたインスタンス</returns>
		public virtual SslLoopData Copy()
		{
			// 新しいインスタンスを作成
			SslLoopData retval = new SslLoopData();

			// データのコピー
			foreach (int number in this._vertexNumberSet)
			{
				// Vertex numbers are ints, so the copy's collection holds independent values in
				// the same order.
				retval.VertexNumberSet.Add(number);
			}

			// 結果を返す
			return retval;
		}

		#region プロパティ
		/// <summary>
		/// Loop作成時に指定したVertexNumberSetを取得します。
		/// </summary>
		public NumberCollection VertexNumberSet
		{
			get { return _vertexNumberSet; }
		}
		#endregion
	}
}
