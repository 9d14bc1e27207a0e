/*
 * Typed list of SslPolyData built on CollectionBase. Every member calls InnerList directly, so
 * CollectionBase's OnInsert, OnRemove, OnSet and OnValidate hooks are not invoked and null entries
 * are accepted.
 */
using System.Collections;

namespace Obmenix.Mems.Libraries.Data.Ssl
{
    public class SslPolyDataCollection : CollectionBase
    {
        #region インスタンスメソッド
        /// <summary>
        /// Returns the index at which the item was stored.
        /// </summary>
        public int Add(SslPolyData sslPolyData)
        {
            return InnerList.Add(sslPolyData);
        }

        public void AddRange(SslPolyData[] sslPolyDataArray)
        {
            InnerList.AddRange(sslPolyDataArray);
        }

        public bool Contains(SslPolyData sslPolyData)
        {
            return InnerList.Contains(sslPolyData);
        }

        public void CopyTo(SslPolyData[] array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        public int IndexOf(SslPolyData sslPolyData)
        {
            return InnerList.IndexOf(sslPolyData);
        }

        public void Insert(int index, SslPolyData sslPolyData)
        {
            InnerList.Insert(index, sslPolyData);
        }

        /// <summary>
        /// An item not in the list is ignored without error. Matching uses the item's Equals, as
        /// ArrayList does.
        /// </summary>
        public void Remove(SslPolyData sslPolyData)
        {
            InnerList.Remove(sslPolyData);
        }
        #endregion

        #region インスタンスプロパティ
        /// <summary>
        /// Checks bounds itself and throws IndexOutOfRangeException instead of the
        /// ArgumentOutOfRangeException that InnerList would raise.
        /// </summary>
        public SslPolyData this[int index]
        {
            get
            {
                if (index < 0 || index >= InnerList.Count)
                {
                    throw new System.IndexOutOfRangeException();
                }
                return (SslPolyData)InnerList[index];
            }
            set
            {
                if (index < 0 || index >= InnerList.Count)
                {
                    throw new System.IndexOutOfRangeException();
                }
                InnerList[index] = value;
            }
        }
        #endregion
    }
}
