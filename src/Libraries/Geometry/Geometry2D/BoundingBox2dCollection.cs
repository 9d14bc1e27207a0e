/*
 * Keeps bounding boxes in CollectionBase's inner ArrayList as boxed values, behind typed add,
 * search, insert, remove and index access. Contains, IndexOf and Remove match through
 * BoundingBox2d.Equals, which compares both corners exactly.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	public class BoundingBox2dCollection : CollectionBase
	{
		public int Add(BoundingBox2d box)
		{
			// Returns the index at which the box was stored.
			return InnerList.Add(box);
		}

		public void AddRange(BoundingBox2d[] boxArray)
		{
			InnerList.AddRange(boxArray);
		}

		public bool Contains(BoundingBox2d box)
		{
			return InnerList.Contains(box);
		}

		public void CopyTo(BoundingBox2d[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		public int IndexOf(BoundingBox2d box)
		{
			return InnerList.IndexOf(box);
		}

		public void Insert(int index , BoundingBox2d box)
		{
			InnerList.Insert(index , box);
		}

		/// <summary>
		/// Remove BoundingBox
		/// </summary>
		public void Remove(BoundingBox2d box)
		{
			// Removes only the first equal box; nothing happens when none matches.
			InnerList.Remove(box);
		}

		/// <summary>
		/// Get | Set BoundingBox in index Position
		/// </summary>
		public BoundingBox2d this[int index]
		{
			get
			{
				// Throws IndexOutOfRangeException for a bad index before the inner list is
				// reached.
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				// Returns a copy; changing it does not change the stored box, so write it back
				// through the setter.
				return (BoundingBox2d)InnerList[index];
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
