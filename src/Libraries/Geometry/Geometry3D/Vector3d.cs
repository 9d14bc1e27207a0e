/*
 * A value-type 3D vector with arithmetic, a dot product and length, text conversion both ways, and
 * two coordinate maps. RotateFlip turns the XY part with Vector2d.RotateFlip and keeps Z.
 * TransformViewDirection moves a vector between the XY view and a side view. The instance
 * RotateFlip overwrites the vector itself, so it changes only the copy it is called on.
 */
using System;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
	/// <summary>
	/// A mutable 3D vector with public fields, the 3D counterpart of Vector2d.
	/// </summary>
	public struct Vector3d
	{
		public double X;
		public double Y;
		public double Z;

		public Vector3d(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static double Dot(Vector3d left, Vector3d right)
		{
			return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Vector3d))
			{
				return false;
			}

			return this == (Vector3d)obj;
		}

		public bool Equals(Vector3d vector)
		{
			return this == vector;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
		}

		/// <summary>
		/// Only the first three comma-separated values are read; missing ones stay 0. Any parse
		/// failure becomes InvalidOperationException.
		/// </summary>
		public static Vector3d Parse(string source)
		{
			string[] str;
			double[] values;
			int num, i;

			// A null source fails here, before the try, so it is not turned into
			// InvalidOperationException. Example: "1, 2" gives (1, 2, 0), and "1,2,3,4" gives (1,
			// 2, 3).
			str = source.Split(new char[] { ',' });
			values = new double[3];

			try
			{
				num = str.Length;
				num = (num < 3) ? num : 3;
				for (i = 0; i < num; i++)
				{
					str[i] = str[i].Trim();
					// The invariant culture makes '.' the decimal mark. An empty or non-numeric
					// field, such as the middle one of "1,,3", throws here and is rethrown below.
					values[i] = double.Parse(str[i], System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			catch
			{
				throw new InvalidOperationException();
			}

			return new Vector3d(values[0], values[1], values[2]);
		}

		public void RotateFlip(GeometricRotateFlipType rotateFlipType, bool invert)
		{
			// Assigning to this replaces all three fields. Called on a copy, such as a value read
			// from a collection indexer, it leaves the stored vector unchanged.
			this = RotateFlip(this, rotateFlipType, invert);
		}

		/// <summary>
		/// Vector2d.RotateFlip on (X, Y) about the origin; Z is unchanged.
		/// </summary>
		public static Vector3d RotateFlip(Vector3d vector, GeometricRotateFlipType rotateFlipType, bool invert)
		{
			Geometry2D.Vector2d xy = Geometry2D.Vector2d.RotateFlip(new Geometry2D.Vector2d(vector.X, vector.Y), rotateFlipType, invert);

			return new Vector3d(xy.X, xy.Y, vector.Z);
		}

		/// <summary>
		/// Maps a vector of the XY view into the given view: YZ gives (y, z, x), XZ gives (x, z, y).
		/// With invert set, the exact inverse is applied.
		/// </summary>
		public static Vector3d TransformViewDirection(Vector3d vector, ViewDirection viewDirection, bool invert)
		{
			switch (viewDirection)
			{
				case ViewDirection.YZ:
					{
						if (invert)
						{
							// Inverse of the YZ map: (2, 3, 1) becomes (1, 2, 3), undoing what the
							// else branch makes of (1, 2, 3).
							return new Vector3d(vector.Z, vector.X, vector.Y);
						}
						else
						{
							return new Vector3d(vector.Y, vector.Z, vector.X);
						}
					}
				case ViewDirection.XZ:
					{
						// Swapping Y and Z is its own inverse, so invert makes no difference here.
						return new Vector3d(vector.X, vector.Z, vector.Y);
					}
				default:
					{
						// XY, and any value not listed, leaves the vector unchanged.
						return vector;
					}
			}
		}

		public override string ToString()
		{
			return X + ", " + Y + ", " + Z;
		}

		public string ToString(string format)
		{
			return X.ToString(format) + ", " + Y.ToString(format) + ", " + Z.ToString(format);
		}

		public string ToString(IFormatProvider provider)
		{
			return X.ToString(provider) + ", " + Y.ToString(provider) + ", " + Z.ToString(provider);
		}

		public string ToString(string format, string separator)
		{
			// Unlike the other ToString overloads, this one uses the invariant culture, so its
			// output does not depend on machine settings.
			return X.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + separator + Y.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + separator + Z.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static Vector3d operator +(Vector3d left, Vector3d right)
		{
			return new Vector3d(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
		}

		public static Vector3d operator /(Vector3d vector, double scalar)
		{
			// double.Epsilon is the smallest positive double, so only a scalar of exactly 0 or -0
			// takes this branch. It yields Zero instead of infinities or NaN: (2, 4, 6) / 0 gives
			// (0, 0, 0).
			if (Math.Abs(scalar) < double.Epsilon)
			{
				return Zero;
			}

			return new Vector3d(vector.X / scalar, vector.Y / scalar, vector.Z / scalar);
		}

		public static bool operator ==(Vector3d left, Vector3d right)
		{
			return (left.X == right.X) && (left.Y == right.Y) && (left.Z == right.Z);
		}

		public static explicit operator Point3d(Vector3d vector)
		{
			return new Point3d(vector.X, vector.Y, vector.Z);
		}

		public static bool operator !=(Vector3d left, Vector3d right)
		{
			return !(left == right);
		}

		public static Vector3d operator -(Vector3d left, Vector3d right)
		{
			return new Vector3d(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
		}

		public static Vector3d operator -(Vector3d vector)
		{
			return new Vector3d(-vector.X, -vector.Y, -vector.Z);
		}

		public double Length
		{
			get
			{
				// Euclidean length: (3, 4, 0) has a dot product of 25 with itself, so its length
				// is 5.
				return Math.Sqrt(Vector3d.Dot(this, this));
			}
		}

		public static Vector3d MaxVector
		{
			get
			{
				return new Vector3d(double.MaxValue, double.MaxValue, double.MaxValue);
			}
		}

		public static Vector3d MinVector
		{
			get
			{
				return new Vector3d(double.MinValue, double.MinValue, double.MinValue);
			}
		}

		public static Vector3d Zero
		{
			get
			{
				return new Vector3d(0, 0, 0);
			}
		}
	}
}
