/*
 * Typed wrapper over CollectionBase's list of boxed Vector3d values, with a bounds-checked
 * indexer.
 */
using System;
using System.Collections;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
	/// <summary>
	/// Vectors are boxed into CollectionBase's ArrayList, as in Point3dCollection.
	/// </summary>
	public class Vector3dCollection : CollectionBase
	{
		public int Add(Vector3d vector)
		{
			return InnerList.Add(vector);
		}

		public void AddRange(Vector3d[] vectorArray)
		{
			InnerList.AddRange(vectorArray);
		}

		/// <summary>
		/// Get returns an unboxed copy, so to change a stored vector, assign the changed copy back
		/// through set. Out-of-range indices throw IndexOutOfRangeException.
		/// </summary>
		public Vector3d this[int index]
		{
			get
			{
				if (index < 0 || index >= InnerList.Count)
				{
					throw new IndexOutOfRangeException();
				}

				return (Vector3d)InnerList[index];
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
