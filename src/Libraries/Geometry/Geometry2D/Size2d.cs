/*
 * Holds a non-negative width and height, enforced by the constructor and both setters, plus an
 * Empty marker with both extents at negative infinity. Equality is exact and goes through ==.
 * Parse reads two comma-separated numbers and passes them to the constructor.
 */
using System;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	public struct Size2d
	{
		private double _width;
		private double _height;

		#region Constructor
		public Size2d(double width, double height)
		{
			// Zero is allowed, so new Size2d(0, 0) is a valid size and not Empty.
			if (width < 0 || height < 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			_width = width;
			_height = height;
		}

		#endregion

		#region Method

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Size2d))
			{
				return false;
			}

			return this == (Size2d)obj;
		}

		public bool Equals(Size2d size)
		{
			return this == size;
		}

		public static bool Equals(Size2d left, Size2d right)
		{
			return left == right;
		}

		public override int GetHashCode()
		{
			// XOR of the two hashes, so swapped sizes such as 3×4 and 4×3 hash alike while
			// comparing unequal.
			return _width.GetHashCode() ^ _height.GetHashCode();
		}

		public static Size2d Parse(string source)
		{
			string[] str;
			double[] values;
			int num, i;

			str = source.Split(new char[] { ',' });
			values = new double[2];

			try
			{
				num = str.Length;
				// Only the first two fields are used; a single value leaves the height 0. For
				// example, "3" gives 3×0 and "3, 4, 5" gives 3×4.
				num = (num < 2) ? num : 2;
				for (i = 0; i < num; i++)
				{
					str[i] = str[i].Trim();
					values[i] = double.Parse(str[i]);
				}
			}
			catch
			{
				// Non-numeric text becomes InvalidOperationException. A negative value throws
				// ArgumentOutOfRangeException from the constructor, outside the try.
				throw new InvalidOperationException();
			}

			return new Size2d(values[0], values[1]);
		}

		public override string ToString()
		{
			return _width.ToString() + ", " + _height.ToString();
		}

		public string ToString(string format)
		{
			return _width.ToString(format) + ", " + _height.ToString(format);
		}

		public string ToString(System.IFormatProvider provider)
		{
			return _width.ToString(provider) + ", " + _height.ToString(provider);
		}

		public string ToString(string format, string separator)
		{
			return _width.ToString(format) + separator + _height.ToString(format);
		}

		public string ToString(System.IFormatProvider provider, string separator)
		{
			return _width.ToString(provider) + separator + _height.ToString(provider);
		}

		public static bool operator ==(Size2d left, Size2d right)
		{
			// Compares through the properties, exactly, with no tolerance.
			return (left.Width == right.Width) && (left.Height == right.Height);
		}

		public static explicit operator Vector2d(Size2d size)
		{
			return new Vector2d(size.Width, size.Height);
		}

		public static bool operator !=(Size2d left, Size2d right)
		{
			return !(left == right);
		}

		#endregion

		#region Property
		public static Size2d Empty
		{
			get
			{
				// The initializer bypasses the constructor's check to set both extents to negative
				// infinity, a state the setters can never produce.
				return new Size2d(1, 1) { _width = double.NegativeInfinity, _height = double.NegativeInfinity };
			}
		}

		public double Height
		{
			get
			{
				return _height;
			}

			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}

				_height = value;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// Both extents must be negative infinity, so after setting only one of them on
				// Empty the size is no longer empty.
				return double.IsNegativeInfinity(_width) && double.IsNegativeInfinity(_height);
			}
		}

		public double Width
		{
			get
			{
				return _width;
			}

			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}

				_width = value;
			}
		}

		#endregion
	}
}
