/*
 * Stores Vector2d values boxed in CollectionBase's inner ArrayList, with typed add, search,
 * insert, remove and index access. Contains, IndexOf and Remove match vectors by exact equality of
 * X and Y.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	public class Vector2dCollection : CollectionBase
	{
		public int Add(Vector2d vector)
		{
			return InnerList.Add(vector);
		}

		public void AddRange(Vector2d[] vectorArray)
		{
			InnerList.AddRange(vectorArray);
		}

		public bool Contains(Vector2d vector)
		{
			// The boxed comparison goes through Vector2d.Equals(object), which requires the same
			// type, so only Vector2d entries can match.
			return InnerList.Contains(vector);
		}

		public void CopyTo(Vector2d[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		public int IndexOf(Vector2d vector)
		{
			return InnerList.IndexOf(vector);
		}

		public void Insert(int index , Vector2d vector)
		{
			InnerList.Insert(index , vector);
		}

		public void Remove(Vector2d vector)
		{
			InnerList.Remove(vector);
		}

		public Vector2d this[int index]
		{
			get
			{
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				// Returns a copy; changing its fields leaves the stored vector unchanged until it
				// is written back through the setter.
				return (Vector2d)InnerList[index];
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
