/*
 * Stores Point3d values boxed in CollectionBase's inner ArrayList, with typed add, search, insert,
 * remove and index access. Contains, IndexOf and Remove match points by exact equality of all
 * three coordinates.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
	public class Point3dCollection : CollectionBase
	{
		public int Add(Point3d point)
		{
			return InnerList.Add(point);
		}

		public void AddRange(Point3d[] pointArray)
		{
			InnerList.AddRange(pointArray);
		}

		public bool Contains(Point3d point)
		{
			return InnerList.Contains(point);
		}

		public void CopyTo(Point3d[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		public int IndexOf(Point3d point)
		{
			return InnerList.IndexOf(point);
		}

		public void Insert(int index, Point3d point)
		{
			// The index may equal Count to append; larger values make the inner list throw.
			InnerList.Insert(index, point);
		}

		public void Remove(Point3d point)
		{
			InnerList.Remove(point);
		}

		public Point3d this[int index]
		{
			get
			{
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				// Returns a copy; changing its fields leaves the stored point unchanged unless it
				// is written back through the setter.
				return (Point3d)InnerList[index];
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
