/*
 * Keeps BoundingBox3d values in CollectionBase's inner ArrayList behind typed add, search, insert,
 * remove and index access. Matching in Contains, IndexOf and Remove uses BoundingBox3d's own
 * Equals.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
	public class BoundingBox3dCollection : CollectionBase
	{
		public int Add(BoundingBox3d box)
		{
			return InnerList.Add(box);
		}

		public void AddRange(BoundingBox3d[] boxArray)
		{
			// A null array makes the inner list throw ArgumentNullException.
			InnerList.AddRange(boxArray);
		}

		public bool Contains(BoundingBox3d box)
		{
			return InnerList.Contains(box);
		}

		public void CopyTo(BoundingBox3d[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		public int IndexOf(BoundingBox3d box)
		{
			return InnerList.IndexOf(box);
		}

		public void Insert(int index , BoundingBox3d box)
		{
			InnerList.Insert(index , box);
		}

		public void Remove(BoundingBox3d box)
		{
			InnerList.Remove(box);
		}

		public BoundingBox3d this[int index]
		{
			get
			{
				// Rejects indexes outside 0 to Count − 1 with IndexOutOfRangeException before the
				// inner list is touched.
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				// Cast back from the object the inner list holds.
				return (BoundingBox3d) InnerList[index];
			}

			set
			{
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				InnerList[index] = value;
			}
		}
	}
}
