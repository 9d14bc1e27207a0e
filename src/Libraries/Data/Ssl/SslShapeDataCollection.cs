using System;
using System.Collections;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl {
    /// <summary>
    /// Typed list of SslShapeData over CollectionBase; items are stored by reference and cast back
    /// on read.
    /// </summary>
    public class SslShapeDataCollection : CollectionBase {
        /// <summary>
        /// List の末尾に SslShapeData を追加します。
        /// </summary>
        /// <param name="sslShapeData">List の末尾に追加する SslShapeData です。</param>
        /// <returns>挿入位置のインデックス</returns>
        public int Add(SslShapeData sslShapeData) {
            // Returns the zero-based index at which the item was stored.
            return this.InnerList.Add(sslShapeData);
        }

        /// <summary>
        /// List の末尾に SslShapeData 配列の要素を追加します。
        /// </summary>
        /// <param name="sslShapeDataArray">追加される要素を含む SslShapeData 配列です。</param>
        public void AddRange(SslShapeData[] sslShapeDataArray) {
            this.InnerList.AddRange(sslShapeDataArray);
        }

        /// <summary>
        /// List 内に指定された SslShapeData が格納されているかどうかを確認します。
        /// </summary>
        /// <param name="sslShapeData">リスト内を検索する SslShapeData が含まれるオブジェクトです。</param>
        /// <returns>リスト内に SslShapeData が見つかった場合は true。それ以外の場合は false。</returns>
        public bool Contains(SslShapeData sslShapeData) {
            // Membership and search use the items' Equals through the inner list.
            return this.InnerList.Contains(sslShapeData);
        }

        /// <summary>
        /// 1 次元 Array の特定のインデックスから List のすべての SslShapeData 配列をコピーします。
        /// </summary>
        /// <param name="array">List から要素をコピーする先の 1 次元 Array である Array の配置先とする。</param>
        /// <param name="index">コピー開始位置となる、array 内の 0 から始まるインデックス。</param>
        public void CopyTo(SslShapeData[] array, Int32 index) {
            this.InnerList.CopyTo(array, index);
        }

        /// <summary>
        /// 特定の SslShapeData を検索します。
        /// </summary>
        /// <param name="sslShapeData">リスト内の位置を特定するオブジェクトです。</param>
        /// <returns>指定した SslShapeData のインデックス。List 内にその SslShapeData が存在しない場合は -1。</returns>
        public Int32 IndexOf(SslShapeData sslShapeData) {
            return this.InnerList.IndexOf(sslShapeData);
        }

        /// <summary>
        /// List の指定したインデックスに、SslShapeData を挿入します。
        /// </summary>
        /// <param name="index">挿入位置。sslShapeData を挿入する位置のインデックスとする。</param>
        /// <param name="sslShapeData">挿入する SslShapeData です。</param>
        public void Insert(Int32 index, SslShapeData sslShapeData) {
            this.InnerList.Insert(index, sslShapeData);
        }

        /// <summary>
        /// List から 1 つの特定のオブジェクトの最初に出現するものを削除します。
        /// </summary>
        /// <param name="sslShapeData">List から削除する SslShapeData です。</param>
        public void Remove(SslShapeData sslShapeData) {
            this.InnerList.Remove(sslShapeData);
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
        public SslShapeData this[Int32 index] {
            get {
                // An index equal to Count is out of range; this throws IndexOutOfRangeException
                // instead of the inner list's exception.
                if (index < 0 || InnerList.Count <= index) {
                    throw new IndexOutOfRangeException();
                }
                return (SslShapeData)this.InnerList[index];
            }
            set {
                // The setter replaces an existing element only; it cannot be used to append.
                if (index < 0 || InnerList.Count <= index) {
                    throw new IndexOutOfRangeException();
                }
                this.InnerList[index] = value;
            }
        }
    }
}
