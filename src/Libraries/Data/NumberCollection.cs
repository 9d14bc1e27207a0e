using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Data {
    /// <summary>
    /// Typed list of Int32 over CollectionBase; values are boxed in the inner list, so the indexer
    /// unboxes on read.
    /// </summary>
    public class NumberCollection : CollectionBase {
        /// <summary>
        /// List の末尾に数値を追加します。
        /// </summary>
        /// <param name="number">List の末尾に追加する数値です。</param>
        /// <returns>挿入位置のインデックス</returns>
        public int Add(Int32 number) {
            // Returns the zero-based index at which the number was stored.
            return this.InnerList.Add(number);
        }

        /// <summary>
        /// List の末尾に数値配列の要素を追加します。
        /// </summary>
        /// <param name="numberArray">追加される要素を含む数値配列です。</param>
        public void AddRange(Int32[] numberArray) {
            this.InnerList.AddRange(numberArray);
        }

        /// <summary>
        /// List 内に指定された数値が格納されているかどうかを確認します。
        /// </summary>
        /// <param name="number">リスト内を検索する数値が含まれるオブジェクトです。</param>
        /// <returns>リスト内に数値が見つかった場合は true。それ以外の場合は false。</returns>
        public bool Contains(Int32 number) {
            // Compares by value, because boxed Int32 values are compared with Equals.
            return this.InnerList.Contains(number);
        }

        /// <summary>
        /// 1 次元 Array の特定のインデックスから List のすべての数値配列をコピーします。
        /// </summary>
        /// <param name="array">List から要素をコピーする先の 1 次元 Array である Array の配置先とする。</param>
        /// <param name="index">コピー開始位置となる、array 内の 0 から始まるインデックス。</param>
        public void CopyTo(Int32[] array, Int32 index) {
            this.InnerList.CopyTo(array, index);
        }

        /// <summary>
        /// 特定の数値を検索します。
        /// </summary>
        /// <param name="number">リスト内の位置を特定するオブジェクトです。</param>
        /// <returns>指定した数値のインデックス。List 内にその数値が存在しない場合は -1。</returns>
        public Int32 IndexOf(Int32 number) {
            return this.InnerList.IndexOf(number);
        }

        /// <summary>
        /// List の指定したインデックスに、数値を挿入します。
        /// </summary>
        /// <param name="index">挿入位置。number を挿入する位置のインデックスとする。</param>
        /// <param name="number">挿入する数値です。</param>
        public void Insert(Int32 index, Int32 number) {
            this.InnerList.Insert(index, number);
        }

        /// <summary>
        /// List から 1 つの特定のオブジェクトの最初に出現するものを削除します。
        /// </summary>
        /// <param name="number">List から削除する数値です。</param>
        public void Remove(Int32 number) {
            this.InnerList.Remove(number);
        }

        /// <summary>
        /// インデックスを指定し、コレクションから特定の要素を取得します。
        /// </summary>
        /// <param name="index">コレクション内の要素の位置を示す、ゼロから始まるインデックス番号。</param>
        /// <returns>指定したインデックスにある要素を返します。</returns>
        /// <exception cref="IndexOutOfRangeException">
        /// index が 0 より小さいか、コレクションの要素数を超えています。
        /// </exception>
        /// <exception cref="IndexOutOfRangeException">
        /// 要素は指定された値に設定された。index が有効ではありません。
        /// </exception>
        /// <remarks>
        /// このプロパティは、位置を指す間接参照なので、どの Item プロパティでも使うことができます。
        /// VB.NET、Visual C#、および Visual C++ では、このプロパティの東インデクサを指定できます。
        /// 使用言語で定義されているように、東インデクサは指定する必要はありません。
        /// Visual C++ と JScript では、パラメータなしで Item プロパティを使用できます。
        /// </remarks>
        public Int32 this[Int32 index] {
            get {
                // An index equal to Count is out of range; this indexer throws
                // IndexOutOfRangeException rather than the ArgumentOutOfRangeException the inner
                // list would throw.
                if (index < 0 || InnerList.Count <= index) {
                    throw new IndexOutOfRangeException();
                }
                return (Int32)this.InnerList[index];
            }
            set {
                // The setter only replaces an existing element; it never appends.
                if (index < 0 || InnerList.Count <= index) {
                    throw new IndexOutOfRangeException();
                }
                this.InnerList[index] = value;
            }
        }
    }
}
