/*
 * A mutable 2D vector with public X and Y fields, arithmetic operators and matching static
 * methods, dot and cross products, normalization, parsing, formatting, and quarter-turn rotations
 * and axis flips. Dividing by a near-zero scalar, or normalizing a near-zero vector, yields Zero
 * instead of infinities or NaN. BoundingBox2d applies RotateFlip to box corners.
 */
using System;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	public struct Vector2d
	{
		public double X;
		public double Y;

		public Vector2d(double x, double y)
		{
			X = x;
			Y = y;
		}

		public static Point2d Add(Vector2d vector, Point2d point)
		{
			return vector + point;
		}

		public static Vector2d Add(Vector2d left, Vector2d right)
		{
			return left + right;
		}

		public static double Cross(Vector2d left, Vector2d right)
		{
			// The z component of the 3D cross product; with y pointing up, it is positive when
			// right lies counterclockwise from left, e.g. (1,0)×(0,1) = 1.
			return left.X * right.Y - left.Y * right.X;
		}

		public static Vector2d Divide(Vector2d vector, double scalar)
		{
			return vector / scalar;
		}

		public static double Dot(Vector2d left, Vector2d right)
		{
			return left.X * right.X + left.Y * right.Y;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Vector2d))
			{
				return false;
			}

			return this == (Vector2d)obj;
		}

		public bool Equals(Vector2d vector)
		{
			return this == vector;
		}

		public static bool Equals(Vector2d left, Vector2d right)
		{
			return left == right;
		}

		public override int GetHashCode()
		{
			// XOR makes (1,2) and (2,1) hash alike, though they compare unequal.
			return X.GetHashCode() ^ Y.GetHashCode();
		}

		public static Vector2d Multiply(double scalar, Vector2d vector)
		{
			return scalar * vector;
		}

		public static Vector2d Multiply(Vector2d vector, double scalar)
		{
			return vector * scalar;
		}

		public void Negate()
		{
			X = -X;
			Y = -Y;
		}

		public void Normalize()
		{
			double dLen = this.Length;

			// double.Epsilon is the smallest positive double, so only a zero-length vector, or one
			// whose length underflows to it, becomes Zero. Otherwise, for example, (3,4) becomes
			// (0.6,0.8).
			if (dLen > double.Epsilon)
			{
				this = this / dLen;
			}
			else
			{
				this = Vector2d.Zero;
			}
		}

		public static Vector2d Normalize(Vector2d vector)
		{
			double dLen = vector.Length;

			if (dLen <= double.Epsilon)
			{
				return Vector2d.Zero;
			}
			else
			{
				return vector / dLen;
			}
		}

		public static Vector2d Parse(string source)
		{
			string[] str;
			double[] values;
			int num, i;

			str = source.Split(new char[] { ',' });
			values = new double[2];

			try
			{
				num = str.Length;
				// Only the first two fields are read; a missing Y stays 0, and any parse failure
				// becomes InvalidOperationException.
				num = (num < 2) ? num : 2;
				for (i = 0; i < num; i++)
				{
					str[i] = str[i].Trim();
					values[i] = double.Parse(str[i]);
				}
			}
			catch
			{
				throw new InvalidOperationException();
			}

			return new Vector2d(values[0], values[1]);
		}

		public void RotateFlip(GeometricRotateFlipType rotateFlipType, bool invert)
		{
			this = RotateFlip(this, rotateFlipType, invert);
		}

		public static Vector2d RotateFlip(Vector2d vector, GeometricRotateFlipType rotateFlipType, bool invert)
		{
			switch (rotateFlipType)
			{
				case GeometricRotateFlipType.Rotate90FlipNone:
					{
						if (invert)
						{
							// Without invert, Rotate90 turns a quarter turn counterclockwise with
							// y up, taking (1,0) to (0,1). Invert gives the reverse turn, which
							// undoes it.
							return new Vector2d(vector.Y, -vector.X);
						}
						else
						{
							return new Vector2d(-vector.Y, vector.X);
						}
					}
				case GeometricRotateFlipType.Rotate270FlipNone:
					{
						// Rotate270 mirrors Rotate90: each invert setting produces the other
						// case's mapping.
						if (invert)
						{
							return new Vector2d(-vector.Y, vector.X);
						}
						else
						{
							return new Vector2d(vector.Y, -vector.X);
						}
					}
				// A half turn is its own inverse, so invert is ignored here and in every case
				// below.
				case GeometricRotateFlipType.Rotate180FlipNone:
					{
						return new Vector2d(-vector.X, -vector.Y);
					}
				case GeometricRotateFlipType.RotateNoneFlipX:
					{
						return new Vector2d(-vector.X, vector.Y);
					}
				case GeometricRotateFlipType.RotateNoneFlipY:
					{
						return new Vector2d(vector.X, -vector.Y);
					}
				// Reflection across the line y = −x; applied twice it gives back the vector, so
				// invert has nothing to undo.
				case GeometricRotateFlipType.Rotate90FlipX:
					{
						return new Vector2d(-vector.Y, -vector.X);
					}
				// Reflection across the line y = x, which swaps the components.
				case GeometricRotateFlipType.Rotate90FlipY:
					{
						return new Vector2d(vector.Y, vector.X);
					}
				// Any other enum value returns the vector unchanged.
				default:
					{
						return vector;
					}
			}
		}

		public static Point2d Subtract(Vector2d vector, Point2d point)
		{
			// The componentwise difference, typed as a point.
			return new Point2d(vector.X - point.X, vector.Y - point.Y);
		}

		public static Vector2d Subtract(Vector2d left, Vector2d right)
		{
			return new Vector2d(left.X - right.X, left.Y - right.Y);
		}

		public override string ToString()
		{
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

		public string ToString(IFormatProvider provider, string separator)
		{
			return X.ToString(provider) + separator + Y.ToString(provider);
		}

		public static Vector2d operator +(Vector2d left, Vector2d right)
		{
			return new Vector2d(left.X + right.X, left.Y + right.Y);
		}

		public static Point2d operator +(Vector2d vector, Point2d point)
		{
			return new Point2d(vector.X + point.X, vector.Y + point.Y);
		}

		public static Vector2d operator /(Vector2d vector, double scalar)
		{
			// A divisor smaller in magnitude than double.Epsilon, in practice only zero, gives
			// Zero rather than infinite or NaN components.
			if (Math.Abs(scalar) < double.Epsilon)
			{
				return Zero;
			}

			return new Vector2d(vector.X / scalar, vector.Y / scalar);
		}

		public static bool operator ==(Vector2d left, Vector2d right)
		{
			// Exact comparison with no tolerance; a NaN component makes a vector unequal to
			// itself.
			return (left.X == right.X) && (left.Y == right.Y);
		}

		/// <summary>
		/// The explicit conversion copies both components into a Point2d.
		/// </summary>
		public static explicit operator Point2d(Vector2d vector)
		{
			return new Point2d(vector.X, vector.Y);
		}

		public static bool operator !=(Vector2d left, Vector2d right)
		{
			return !(left == right);
		}

		public static Vector2d operator *(double scalar, Vector2d vector)
		{
			return new Vector2d(scalar * vector.X, scalar * vector.Y);
		}

		public static Vector2d operator *(Vector2d vector, double scalar)
		{
			return new Vector2d(vector.X * scalar, vector.Y * scalar);
		}

		public static Vector2d operator -(Vector2d left, Vector2d right)
		{
			return new Vector2d(left.X - right.X, left.Y - right.Y);
		}

		public static Vector2d operator -(Vector2d vector)
		{
			return new Vector2d(-vector.X, -vector.Y);
		}

		/// <summary>
		/// The direction constants assume y grows upward: Up equals UnitY, and Right equals UnitX.
		/// </summary>
		public static Vector2d Down
		{
			get
			{
				return new Vector2d(0, (-1));
			}
		}

		public static Vector2d Left
		{
			get
			{
				return new Vector2d((-1), 0);
			}
		}

		public double Length
		{
			get
			{
				return Math.Sqrt(Vector2d.Dot(this, this));
			}
		}

		public double LengthSquared
		{
			get
			{
				return Vector2d.Dot(this, this);
			}
		}

		/// <summary>
		/// Components are the largest finite double, not infinity.
		/// </summary>
		public static Vector2d MaxVector
		{
			get
			{
				return new Vector2d(double.MaxValue, double.MaxValue);
			}
		}

		public static Vector2d MinVector
		{
			get
			{
				return new Vector2d(double.MinValue, double.MinValue);
			}
		}

		public static Vector2d Right
		{
			get
			{
				return new Vector2d(1, 0);
			}
		}

		public static Vector2d UnitX
		{
			get
			{
				return new Vector2d(1, 0);
			}
		}

		public static Vector2d UnitY
		{
			get
			{
				return new Vector2d(0, 1);
			}
		}

		public static Vector2d Up
		{
			get
			{
				return new Vector2d(0, 1);
			}
		}

		public static Vector2d Zero
		{
			get
			{
				return new Vector2d(0, 0);
			}
		}
	}
}
