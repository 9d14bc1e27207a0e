/*
 * Stores Point2d values boxed in CollectionBase's inner ArrayList and exposes typed add, search,
 * insert, remove and index access. Search and removal go through Point2d's own Equals.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	public class Point2dCollection : CollectionBase
	{
		public int Add(Point2d point)
		{
			return InnerList.Add(point);
		}

		public void AddRange(Point2d[] pointArray)
		{
			// Appends the array's elements in order after the existing ones.
			InnerList.AddRange(pointArray);
		}

		public bool Contains(Point2d point)
		{
			return InnerList.Contains(point);
		}

		/// <summary>
		/// Copy point to array in index
		/// </summary>
		public void CopyTo(Point2d[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		/// <summary>
		/// Return index of point
		/// </summary>
		public int IndexOf(Point2d point)
		{
			return InnerList.IndexOf(point);
		}

		public void Insert(int index , Point2d point)
		{
			// The index may equal Count to append; beyond that the inner list throws.
			InnerList.Insert(index , point);
		}

		public void Remove(Point2d point)
		{
			// Removes only the first equal point; a missing point is ignored.
			InnerList.Remove(point);
		}

		public Point2d this[int index]
		{
			get
			{
				// Bad indexes throw IndexOutOfRangeException here instead of the inner list's
				// ArgumentOutOfRangeException.
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				// Returns a copy of the stored value.
				return (Point2d)InnerList[index];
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
