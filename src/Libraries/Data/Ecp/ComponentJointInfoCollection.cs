using System;
using System.Collections;
using Obmenix.Mems.Libraries.Geometry;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// コンポーネント接続情報の配列データを格納するコレクションクラスです。
    /// </summary>
    public class ComponentJointInfoCollection : CollectionBase
    {
        /// <summary>
        /// 指定された<see cref="ComponentJointInfo"/>オブジェクトをコレクションの終端に追加し、
        /// 追加された<see cref="ComponentJointInfo"/>オブジェクトのインデックスを返します。
        /// </summary>
        /// <param name="componentJointInfo">
        /// コレクションに追加する<see cref="ComponentJointInfo"/>オブジェクト
        /// </param>
        /// <returns>追加された<see cref="ComponentJointInfo"/>オブジェクトのインデックス</returns>
        public int Add(ComponentJointInfo componentJointInfo)
        {
            // The value is not type-checked beyond the parameter signature, and null entries are
            // accepted by the underlying list.
            return this.InnerList.Add(componentJointInfo);
        }

        /// <summary>
        /// 指定された<see cref="ComponentJointInfo"/>オブジェクトの配列をコレクションの終端に複製して追加します。
        /// </summary>
        /// <param name="componentJointInfoArray">
        /// コレクションに追加する<see cref="ComponentJointInfo"/>オブジェクトの配列
        /// </param>
        public void AddRange(ComponentJointInfo[] componentJointInfoArray)
        {
            // Only the array's references are appended, not copies of the elements, and a null
            // array throws from the underlying list.
            this.InnerList.AddRange(componentJointInfoArray);
            return;
        }

        /// <summary>
        /// 指定された<see cref="ComponentJointInfo"/>オブジェクトが
        /// コレクション内に含まれているかどうかを判定します。
        /// </summary>
        /// <param name="componentJointInfo">
        /// 出現が調べられる<see cref="ComponentJointInfo"/>オブジェクト
        /// </param>
        /// <returns>
        /// 指定された<see cref="ComponentJointInfo"/>オブジェクトが含まれているとき、true
        /// そうでないとき、false
        /// </returns>
        public bool Contains(ComponentJointInfo componentJointInfo)
        {
            // Membership uses the element's Equals, so an equal but distinct instance also counts
            // as contained.
            return this.InnerList.Contains(componentJointInfo);
        }

        /// <summary>
        /// 指定された配列内の指定されたインデックスからコレクションの全要素をコピーします。
        /// </summary>
        /// <param name="array">
        /// コレクションからコピーした要素の宛先である1次元配列
        /// </param>
        /// <param name="index">コピーの開始位置となる0から始まるインデックス</param>
        public void CopyTo(ComponentJointInfo[] array, int index)
        {
            // The destination array must have room from index onward, otherwise the underlying
            // list throws.
            this.InnerList.CopyTo(array, index);
            return;
        }

        /// <summary>
        /// 指定された<see cref="ComponentJointInfo"/>オブジェクトに一致する
        /// コレクション内で最初に出現する位置のインデックスを返します。
        /// </summary>
        /// <param name="componentJointInfo">
        /// 位置が調べられる<see cref="ComponentJointInfo"/>オブジェクト
        /// </param>
        /// <returns>
        /// <paramref name="componentJointInfo"/>に一致する、
        /// コレクション内で最初に出現する位置のインデックス
        /// </returns>
        public int IndexOf(ComponentJointInfo componentJointInfo)
        {
            // Matching uses Equals, and the result is -1 when no element matches.
            return this.InnerList.IndexOf(componentJointInfo);
        }

        /// <summary>
        /// コレクション内にある指定した位置に、<see cref="ComponentJointInfo"/>オブジェクトの要素を挿入します。
        /// </summary>
        /// <param name="index">挿入位置の0から始まるインデックス番号</param>
        /// <param name="componentJointInfo">
        /// 挿入する<see cref="ComponentJointInfo"/>オブジェクト
        /// </param>
        public void Insert(int index, ComponentJointInfo componentJointInfo)
        {
            // An index equal to Count is allowed and appends to the end.
            this.InnerList.Insert(index, componentJointInfo);
            return;
        }

        /// <summary>
        /// 指定した<see cref="ComponentJointInfo"/>オブジェクトの最初のインスタンスをコレクションから削除します。
        /// </summary>
        /// <param name="componentJointInfo">
        /// 削除する<see cref="ComponentJointInfo"/>オブジェクト
        /// </param>
        public void Remove(ComponentJointInfo componentJointInfo)
        {
            // Only the first equal element is removed; nothing happens if there is no match.
            this.InnerList.Remove(componentJointInfo);
            return;
        }

        /// <summary>
        /// 指定されたインデックスの<see cref="ComponentJointInfo"/>オブジェクトを取得または設定します。
        /// </summary>
        public ComponentJointInfo this[int index]
        {
            get
            {
                // Out-of-range indices throw IndexOutOfRangeException here, rather than the
                // ArgumentOutOfRangeException the underlying list would throw.
                if (index < 0 || index >= this.InnerList.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return (ComponentJointInfo)this.InnerList[index];
            }
            set
            {
                // The setter replaces an existing slot only and never grows the collection.
                if (index < 0 || index >= this.InnerList.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                this.InnerList[index] = value;
            }
        }
    }
}
