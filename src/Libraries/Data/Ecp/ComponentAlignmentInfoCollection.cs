using System;
using System.Collections;
using Obmenix.Mems.Libraries.Geometry;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// コンポーネント位置決め情報の配列データを格納するコレクションクラスです。
    /// </summary>
    public class ComponentAlignmentInfoCollection : CollectionBase
    {
        /// <summary>
        /// 指定された<see cref="ComponentAlignmentInfo"/>オブジェクトをコレクションの終端に追加し、
        /// 追加された<see cref="ComponentAlignmentInfo"/>オブジェクトのインデックスを返します。
        /// </summary>
        /// <param name="componentAlignmentInfo">
        /// コレクションに追加する<see cref="ComponentAlignmentInfo"/>オブジェクト
        /// </param>
        /// <returns>追加された<see cref="ComponentAlignmentInfo"/>オブジェクトのインデックス</returns>
        public int Add(ComponentAlignmentInfo componentAlignmentInfo)
        {
            // Null entries are accepted, and the return value is the new element's zero-based
            // position.
            return this.InnerList.Add(componentAlignmentInfo);
        }

        /// <summary>
        /// 指定された<see cref="ComponentAlignmentInfo"/>オブジェクトの配列をコレクションの終端に複製して追加します。
        /// </summary>
        /// <param name="componentAlignmentInfoArray">
        /// コレクションに追加する<see cref="ComponentAlignmentInfo"/>オブジェクトの配列
        /// </param>
        public void AddRange(ComponentAlignmentInfo[] componentAlignmentInfoArray)
        {
            // The array's references are appended in order, with no element copies, and a null
            // array throws.
            this.InnerList.AddRange(componentAlignmentInfoArray);
            return;
        }

        /// <summary>
        /// 指定された<see cref="ComponentAlignmentInfo"/>オブジェクトが
        /// コレクション内に含まれているかどうかを判定します。
        /// </summary>
        /// <param name="componentAlignmentInfo">
        /// 出現が調べられる<see cref="ComponentAlignmentInfo"/>オブジェクト
        /// </param>
        /// <returns>
        /// 指定された<see cref="ComponentAlignmentInfo"/>オブジェクトが含まれているとき、true
        /// そうでないとき、false
        /// </returns>
        public bool Contains(ComponentAlignmentInfo componentAlignmentInfo)
        {
            // Membership is decided by the element's Equals, not by reference identity.
            return this.InnerList.Contains(componentAlignmentInfo);
        }

        /// <summary>
        /// 指定された配列内の指定されたインデックスからコレクションの全要素をコピーします。
        /// </summary>
        /// <param name="array">
        /// コレクションからコピーした要素の宛先である1次元配列
        /// </param>
        /// <param name="index">コピーの開始位置となる0から始まるインデックス</param>
        public void CopyTo(ComponentAlignmentInfo[] array, int index)
        {
            // The destination array needs free space from index onward for all elements.
            this.InnerList.CopyTo(array, index);
            return;
        }

        /// <summary>
        /// 指定された<see cref="ComponentAlignmentInfo"/>オブジェクトに一致する
        /// コレクション内で最初に出現する位置のインデックスを返します。
        /// </summary>
        /// <param name="componentAlignmentInfo">
        /// 位置が調べられる<see cref="ComponentAlignmentInfo"/>オブジェクト
        /// </param>
        /// <returns>
        /// <paramref name="componentAlignmentInfo"/>に一致する、
        /// コレクション内で最初に出現する位置のインデックス
        /// </returns>
        public int IndexOf(ComponentAlignmentInfo componentAlignmentInfo)
        {
            // Matching uses Equals, and the result is -1 when no element matches.
            return this.InnerList.IndexOf(componentAlignmentInfo);
        }

        /// <summary>
        /// コレクション内にある指定した位置に、<see cref="ComponentAlignmentInfo"/>オブジェクトの要素を挿入します。
        /// </summary>
        /// <param name="index">挿入位置の0から始まるインデックス番号</param>
        /// <param name="componentAlignmentInfo">
        /// 挿入する<see cref="ComponentAlignmentInfo"/>オブジェクト
        /// </param>
        public void Insert(int index, ComponentAlignmentInfo componentAlignmentInfo)
        {
            // An index equal to Count is allowed and appends to the end.
            this.InnerList.Insert(index, componentAlignmentInfo);
            return;
        }

        /// <summary>
        /// 指定した<see cref="ComponentAlignmentInfo"/>オブジェクトの最初のインスタンスをコレクションから削除します。
        /// </summary>
        /// <param name="componentAlignmentInfo">
        /// 削除する<see cref="ComponentAlignmentInfo"/>オブジェクト
        /// </param>
        public void Remove(ComponentAlignmentInfo componentAlignmentInfo)
        {
            // Only the first equal element is removed; a missing element is ignored.
            this.InnerList.Remove(componentAlignmentInfo);
            return;
        }

        /// <summary>
        /// 指定されたインデックスの<see cref="ComponentAlignmentInfo"/>オブジェクトを取得または設定します。
        /// </summary>
        public ComponentAlignmentInfo this[int index]
        {
            get
            {
                // Out-of-range indices throw IndexOutOfRangeException for consistency with the
                // setter.
                if (index < 0 || index >= this.InnerList.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return (ComponentAlignmentInfo)this.InnerList[index];
            }
            set
            {
                // Assignment only replaces an existing element; it cannot append.
                if (index < 0 || index >= this.InnerList.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                this.InnerList[index] = value;
            }
        }
    }
}
