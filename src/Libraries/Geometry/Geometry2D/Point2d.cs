/*
 * A value-type 2D point whose X and Y can be set directly. Equality compares both coordinates
 * exactly with ==. The operators move a point by a Vector2d, and an explicit cast turns the point
 * into one.
 */
using System;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	/// <summary>
	/// A mutable 2D point with public fields, the 2D counterpart of Point3d.
	/// </summary>
	public struct Point2d
	{
		public double X;
		public double Y;

		public Point2d(double x, double y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// Only a boxed Point2d can match, so a Vector2d with the same coordinates gives false
		/// because of the exact type check.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Point2d))
			{
				return false;
			}

			return this == (Point2d)obj;
		}

		/// <summary>
		/// Equal points give equal hashes, because the hash combines the same two values that ==
		/// compares.
		/// </summary>
		public override int GetHashCode()
		{
			return X.GetHashCode() ^ Y.GetHashCode();
		}

		public override string ToString()
		{
			// Formats with the current culture, so the decimal mark can differ between machines.
			return X + ", " + Y;
		}

		public string ToString(string format)
		{
			return X.ToString(format) + ", " + Y.ToString(format);
		}

		public string ToString(IFormatProvider provider)
		{
			return X.ToString(provider) + ", " + Y.ToString(provider);
		}

		public string ToString(string format, string separator)
		{
			return X.ToString(format) + separator + Y.ToString(format);
		}

		public static Point2d operator +(Point2d point, Vector2d vector)
		{
			return new Point2d(point.X + vector.X, point.Y + vector.Y);
		}

		public static bool operator ==(Point2d left, Point2d right)
		{
			return (left.X == right.X) && (left.Y == right.Y);
		}

		public static explicit operator Vector2d(Point2d point)
		{
			return new Vector2d(point.X, point.Y);
		}

		public static bool operator !=(Point2d left, Point2d right)
		{
			return !(left == right);
		}

		public static Point2d operator -(Point2d point, Vector2d vector)
		{
			return new Point2d(point.X - vector.X, point.Y - vector.Y);
		}

		public static Point2d MaxPoint
		{
			get
			{
				return new Point2d(double.MaxValue, double.MaxValue);
			}
		}

		public static Point2d MinPoint
		{
			get
			{
				return new Point2d(double.MinValue, double.MinValue);
			}
		}

		public static Point2d Zero
		{
			get
			{
				return new Point2d(0.0, 0.0);
			}
		}
	}
}
