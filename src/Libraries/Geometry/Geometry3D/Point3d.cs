/*
 * A mutable 3D point with public X, Y and Z fields. Subtracting two points gives a Vector3d, while
 * adding or subtracting a vector gives a point. Explicit casts drop Z to make a Point2d or copy
 * the coordinates into a Vector3d. Equality is exact on all three coordinates, and Parse reads up
 * to three comma-separated numbers.
 */
using System;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
	public struct Point3d
	{
		public double X;
		public double Y;
		public double Z;

		public Point3d(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Point3d Add(Point3d point, Vector3d vector)
		{
			// Same result as the + operator.
			return point + vector;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Point3d))
			{
				return false;
			}

			return this == (Point3d)obj;
		}

		public bool Equals(Point3d point)
		{
			return this == point;
		}

		public static bool Equals(Point3d left, Point3d right)
		{
			return left == right;
		}

		public override int GetHashCode()
		{
			// XOR of all three hashes, so permutations such as (1,2,3) and (3,2,1) hash alike
			// while comparing unequal.
			return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
		}

		public void Offset(double offsetX, double offsetY, double offsetZ)
		{
			// Shifts in place; called on a copy, it leaves the original unchanged.
			X += offsetX;
			Y += offsetY;
			Z += offsetZ;
		}

		public static Point3d Parse(string source)
		{
			string[] str;
			double[] values;
			int num, i;

			str = source.Split(new char[] { ',' });
			values = new double[3];

			try
			{
				num = str.Length;
				// Only the first three fields are read; missing ones stay 0 and extra ones are
				// ignored, so "1, 2" gives (1, 2, 0).
				num = (num < 3) ? num : 3;
				for (i = 0; i < num; i++)
				{
					str[i] = str[i].Trim();
					values[i] = double.Parse(str[i]);
				}
			}
			catch
			{
				// Any failure inside the loop, such as non-numeric text, becomes
				// InvalidOperationException; a null source throws from Split before the try.
				throw new InvalidOperationException();
			}

			return new Point3d(values[0], values[1], values[2]);
		}

		public static Vector3d Subtract(Point3d left, Point3d right)
		{
			return left - right;
		}

		public static Point3d Subtract(Point3d point, Vector3d vector)
		{
			return point - vector;
		}

		public override string ToString()
		{
			return X + ", " + Y + ", " + Z;
		}

		public string ToString(string format)
		{
			return X.ToString(format) + ", " + Y.ToString(format) + ", " + Z.ToString(format);
		}

		public string ToString(System.IFormatProvider provider)
		{
			return X.ToString(provider) + ", " + Y.ToString(provider) + ", " + Z.ToString(provider);
		}

		public string ToString(string format, string separator)
		{
			return X.ToString(format) + separator + Y.ToString(format) + separator + Z.ToString(format);
		}

		public string ToString(System.IFormatProvider provider, string separator)
		{
			return X.ToString(provider) + separator + Y.ToString(provider) + separator + Z.ToString(provider);
		}

		public static Point3d operator +(Point3d point, Vector3d vector)
		{
			return new Point3d(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
		}

		public static bool operator ==(Point3d left, Point3d right)
		{
			// Exact comparison with no tolerance.
			return (left.X == right.X) && (left.Y == right.Y) && (left.Z == right.Z);
		}

		public static explicit operator Geometry2D.Point2d(Point3d point)
		{
			// Drops Z and keeps X and Y.
			return new Geometry2D.Point2d(point.X, point.Y);
		}

		public static explicit operator Vector3d(Point3d point)
		{
			return new Vector3d(point.X, point.Y, point.Z);
		}

		public static bool operator !=(Point3d left, Point3d right)
		{
			return !(left == right);
		}

		public static Vector3d operator -(Point3d left, Point3d right)
		{
			// The vector that leads from right to left.
			return new Vector3d(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
		}

		public static Point3d operator -(Point3d point, Vector3d vector)
		{
			return new Point3d(point.X - vector.X, point.Y - vector.Y, point.Z - vector.Z);
		}

		public static Point3d MaxPoint
		{
			get
			{
				// The largest finite doubles, not infinity.
				return new Point3d(double.MaxValue, double.MaxValue, double.MaxValue);
			}
		}

		public static Point3d MinPoint
		{
			get
			{
				return new Point3d(double.MinValue, double.MinValue, double.MinValue);
			}
		}

		public static Point3d Zero
		{
			get
			{
				return new Point3d(0.0, 0.0, 0.0);
			}
		}
	}
}
