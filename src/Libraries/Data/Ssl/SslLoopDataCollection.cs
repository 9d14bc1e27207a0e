/*
 * Wraps CollectionBase's inner list so SslLoopData items can be added, inserted, found and removed
 * without casts. Each member passes straight through to that list, and Add returns the new item's
 * index.
 */
using System;

namespace Obmenix.Mems.Libraries.Data.Ssl {
	public class SslLoopDataCollection : System.Collections.CollectionBase{
		#region Method
		public int Add(SslLoopData sslLoopData){
			return InnerList.Add(sslLoopData);
		}
		public void AddRange(SslLoopData[] sslLoopDataArray){
			InnerList.AddRange(sslLoopDataArray);
		}
		public bool Contains(SslLoopData sslLoopData){
			return InnerList.Contains(sslLoopData);
		}
		public void CopyTo(SslLoopData[] array, int index){
			InnerList.CopyTo(array, index);
		}
		public int IndexOf(SslLoopData sslLoopData){
			return InnerList.IndexOf(sslLoopData);
		}
		public void Insert(int index, SslLoopData sslLoopData){
			InnerList.Insert(index, sslLoopData);
		}
		public void Remove(SslLoopData sslLoopData){
			InnerList.Remove(sslLoopData);
		}
		#endregion
		#region Indexer
		/// <summary>
		/// Both get and set check the index against Count first. An out-of-range index raises
		/// IndexOutOfRangeException here, before the inner list is touched.
		/// </summary>
		public SslLoopData this[int index]{
			get{
				if(index<0 || index>=InnerList.Count){
					throw new IndexOutOfRangeException();
				}
				return (SslLoopData)InnerList[index];
			}
			set{
				if(index<0 || index>=InnerList.Count){
					throw new IndexOutOfRangeException();
				}
				InnerList[index] = value;
			}
		}
		#endregion
	}
}
