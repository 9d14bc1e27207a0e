/*
 * Represents an axis-aligned rectangle stored as a minimum and a maximum corner, with containment,
 * intersection, offset, rotate/flip, union, parsing and formatting. An empty box is marked by
 * infinite corners, positive at the minimum and negative at the maximum. Union treats such a box
 * as a neutral start, and RotateFlip returns it unchanged. The instance forms of Offset,
 * RotateFlip and Union change the struct in place, while the static forms work on a copy and
 * return it. The constructors validate differently: the corner constructors reject zero extents,
 * and the size-based ones accept them.
 */
using System;

namespace Obmenix.Mems.Libraries.Geometry.Geometry2D
{
	public struct BoundingBox2d
	{
		private Point2d _minLocation;
		private Point2d _maxLocation;

		public BoundingBox2d(Point2d minLocation, Point2d maxLocation)
		{
			// Strict comparison: equal coordinates on either axis throw, so this constructor
			// cannot make a zero-width or zero-height box.
			if (minLocation.X >= maxLocation.X || minLocation.Y >= maxLocation.Y)
			{
				throw new ArgumentException();
			}

			_minLocation = minLocation;
			_maxLocation = maxLocation;
		}

		public BoundingBox2d(Vector2d minLocation, Vector2d maxLocation)
		{
			if (minLocation.X >= maxLocation.X || minLocation.Y >= maxLocation.Y)
			{
				throw new ArgumentException();
			}

			_minLocation = (Point2d)minLocation;
			_maxLocation = (Point2d)maxLocation;
		}

		public BoundingBox2d(Point2d location, Size2d size)
		{
			// No check here, so a zero size gives a degenerate box.
			_minLocation = location;
			_maxLocation = new Point2d(location.X + size.Width, location.Y + size.Height);
		}

		public BoundingBox2d(double x, double y, double width, double height)
		{
			// Zero width or height is allowed here, unlike the corner constructors.
			if (width < 0 || height < 0)
			{
				throw new ArgumentException();
			}

			_minLocation = new Point2d(x, y);
			_maxLocation = new Point2d(x + width, y + height);
		}

		public bool Contains(double x, double y)
		{
			// Strict bounds, so a point on an edge counts as outside; for the box (0,0)-(2,2),
			// (0,1) is outside and (1,1) is inside.
			if (x <= this._minLocation.X || x >= _maxLocation.X)
			{
				return false;
			}

			if (y <= _minLocation.Y || y >= _maxLocation.Y)
			{
				return false;
			}

			return true;
		}

		public bool Contains(Point2d point)
		{
			return this.Contains(point.X, point.Y);
		}

		public bool Contains(BoundingBox2d box)
		{
			// Testing the argument's two extreme corners suffices for an axis-aligned box. Because
			// Contains is strict, a box sharing any edge, including an equal box, is not
			// contained.
			if (!Contains(box._minLocation))
			{
				return false;
			}

			if (!Contains(box._maxLocation))
			{
				return false;
			}

			return true;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(BoundingBox2d))
			{
				return false;
			}

			return this == (BoundingBox2d)obj;
		}

		public bool Equals(BoundingBox2d box)
		{
			return this == box;
		}

		public static bool Equals(BoundingBox2d left, BoundingBox2d right)
		{
			return left == right;
		}

		public override int GetHashCode()
		{
			// XOR of the corner hashes; boxes equal by == get equal hashes.
			return _minLocation.GetHashCode() ^ _maxLocation.GetHashCode();
		}

		/// <summary>
		/// Corners are tested in the order bottom-left, bottom-right, top-right, top-left, and
		/// corners both inside and outside answer true at once. Otherwise the boxes intersect when
		/// they overlap on both axes, also when one holds the other; as with Contains, boxes that
		/// only share an edge do not.
		/// </summary>
		public bool IntersectsWith(BoundingBox2d box)
		{
			int contains = 0;
			if (Contains(box.Left, box.Bottom))
			{
				contains++;
			}
			
			if (Contains(box.Right, box.Bottom))
			{
				contains++;
			}
			else if (contains > 0)
			{
				return true;
			}

			if (Contains(box.Right, box.Top))
			{
				contains++;
			}
			else if(contains > 0)
			{
				return true;
			}

			if (Contains(box.Left, box.Top))
			{
				contains++;
			}
			else if (contains > 0)
			{
				return true;
			}

			// Reached when all four corners are inside, or when no inside corner was followed by
			// an outside one. A box crossing this one like a plus sign has no corner inside, and
			// only this overlap test finds it.
			return box.Left < this.Right && this.Left < box.Right
				&& box.Bottom < this.Top && this.Bottom < box.Top;
		}

		public void Offset(double x, double y)
		{
			this.Offset(new Vector2d(x, y));
		}

		/// <summary>
		/// Changes this value only; calling it on a copy, such as one read from a collection
		/// indexer, leaves the stored box unchanged.
		/// </summary>
		public void Offset(Vector2d vector)
		{
			_minLocation += vector;
			_maxLocation += vector;
		}

		public static BoundingBox2d Offset(BoundingBox2d box, double x, double y)
		{
			// Keeps the size and moves the minimum corner, without validation.
			Point2d location = new Point2d(box.X + x, box.Y + y);
			return new BoundingBox2d(location, box.Size);
		}

		public static BoundingBox2d Offset(BoundingBox2d box, Vector2d vector)
		{
			Point2d location = box.MinLocation + vector;
			return new BoundingBox2d(location, box.Size);
		}

		public static BoundingBox2d Parse(string source)
		{
			string[] str;
			double[] values;
			int num, i;

			// Values are x, y, width and height in that order; fewer than four leave the rest at
			// 0, and extra ones are ignored. For example, "1, 2, 3, 4" gives the corners (1,2) and
			// (4,6).
			str = source.Split(new char[] { ',' });
			values = new double[4];

			try
			{
				num = str.Length;
				num = (num < 4) ? num : 4;
				for (i = 0; i < num; i++)
				{
					str[i] = str[i].Trim();
					values[i] = double.Parse(str[i]);
				}
			}
			catch
			{
				// Any parse failure, such as a non-numeric field, becomes
				// InvalidOperationException. A negative width or height instead throws
				// ArgumentException from the constructor, which sits outside the try.
				throw new InvalidOperationException();
			}

			return new BoundingBox2d(values[0], values[1], values[2], values[3]);
		}

		public void RotateFlip(GeometricRotateFlipType rotateFlipType, bool invert)
		{
			// Assigning to this replaces both corners with the static result.
			this = RotateFlip(this, rotateFlipType, invert);
		}

		public static BoundingBox2d RotateFlip(BoundingBox2d box, GeometricRotateFlipType rotateFlipType, bool invert)
		{
			if (box.IsEmpty)
			{
				return box;
			}

			Vector2d[] vectorArray = new Vector2d[4];
			// Each corner is turned by Vector2d.RotateFlip about the origin, not the box centre,
			// and the new box bounds the results. For example, (1,0)-(3,2) rotated 90 without
			// invert maps (x,y) to (−y,x), giving corners (0,1), (−2,1), (−2,3) and (0,3), so the
			// box is (−2,1)-(0,3).
			vectorArray[0] = new Vector2d(box.Left, box.Bottom);
			vectorArray[1] = new Vector2d(box.Left, box.Top);
			vectorArray[2] = new Vector2d(box.Right, box.Top);
			vectorArray[3] = new Vector2d(box.Right, box.Bottom);

			// Seeded with extreme points so that the first corner sets both bounds.
			Point2d minLocation = Point2d.MaxPoint;
			Point2d maxLocation = Point2d.MinPoint;

			Vector2d vector;
			for (int i = 0; i < 4; i++)
			{
				vector = Vector2d.RotateFlip(vectorArray[i], rotateFlipType, invert);

				if (vector.X < minLocation.X)
				{
					minLocation.X = vector.X;
				}

				if (vector.Y < minLocation.Y)
				{
					minLocation.Y = vector.Y;
				}

				if (vector.X > maxLocation.X)
				{
					maxLocation.X = vector.X;
				}

				if (vector.Y > maxLocation.Y)
				{
					maxLocation.Y = vector.Y;
				}
			}

			// The corners are set directly, so a box with zero width or height keeps it and does
			// not throw.
			return new BoundingBox2d { _minLocation = minLocation, _maxLocation = maxLocation };
		}

		public override string ToString()
		{
			// Writes the minimum corner and then the maximum corner, whereas Parse reads the third
			// and fourth values as width and height.
			return _minLocation.ToString() + ", " + _maxLocation.ToString();
		}

		public string ToString(string format)
		{
			return _minLocation.ToString(format) + ", " + _maxLocation.ToString(format);
		}

		public string ToString(System.IFormatProvider provider)
		{
			return _minLocation.ToString(provider) + ", " + _maxLocation.ToString(provider);
		}

		public string ToString(string format, string separator)
		{
			return _minLocation.ToString(format, separator) + separator + _maxLocation.ToString(format, separator);
		}

		public string ToString(System.IFormatProvider provider, string separator)
		{
			return _minLocation.ToString(provider) + separator + _maxLocation.ToString(provider);
		}

		public void Union(BoundingBox2d box)
		{
			// An Empty argument leaves this box unchanged. If this box is Empty, its infinite
			// corners lose every comparison, so it takes the argument's corners. Example:
			// (0,0)-(1,1) united with (2,−1)-(3,0.5) becomes (0,−1)-(3,1).
			if (box.IsEmpty)
			{
				return;
			}

			if (_minLocation.X > box._minLocation.X)
			{
				_minLocation.X = box._minLocation.X;
			}
			if (_minLocation.Y > box._minLocation.Y)
			{
				_minLocation.Y = box._minLocation.Y;
			}

			if (_maxLocation.X < box._maxLocation.X)
			{
				_maxLocation.X = box._maxLocation.X;
			}
			if (_maxLocation.Y < box._maxLocation.Y)
			{
				_maxLocation.Y = box._maxLocation.Y;
			}
		}

		public static BoundingBox2d Union(BoundingBox2d left, BoundingBox2d right)
		{
			// left is a copy, so the caller's box is not changed.
			left.Union(right);
			// Returned as merged, so an empty union or one with zero width or height does not throw.
			return left;
		}

		public static bool operator ==(BoundingBox2d left, BoundingBox2d right)
		{
			// Exact comparison of both corners, with no tolerance.
			return (left._minLocation == right._minLocation) && (left._maxLocation == right._maxLocation);
		}

		public static bool operator !=(BoundingBox2d left, BoundingBox2d right)
		{
			return !(left == right);
		}

		public double Bottom { get { return _minLocation.Y; } }

		public static BoundingBox2d Empty
		{
			get
			{
				// The initializer overwrites the valid constructor result with the exact infinity
				// pattern IsEmpty checks. For this box, Width and Height are negative infinity and
				// CenterPosition is NaN.
				return new BoundingBox2d(0, 0, 1, 1) { _minLocation = new Point2d(double.PositiveInfinity, double.PositiveInfinity), _maxLocation = new Point2d(double.NegativeInfinity, double.NegativeInfinity) };
			}
		}

		public Point2d CenterPosition { get { return new Point2d(0.5 * (_minLocation.X + _maxLocation.X), 0.5 * (_minLocation.Y + _maxLocation.Y)); } }

		public double Height
		{
			get
			{
				return _maxLocation.Y - _minLocation.Y;
			}

			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}

				// Keeps the bottom and moves the top. When the top is negative infinity, as in
				// Empty, the value itself becomes the top and the bottom stays as it is.
				if (!double.IsNegativeInfinity(_maxLocation.Y))
				{
					_maxLocation.Y = _minLocation.Y + value;
				}
				else
				{
					_maxLocation.Y = value;
				}
			}
		}

		public bool IsEmpty
		{
			get
			{
				return double.IsPositiveInfinity(_minLocation.X) && double.IsPositiveInfinity(_minLocation.Y) && double.IsNegativeInfinity(_maxLocation.X) && double.IsNegativeInfinity(_maxLocation.Y);
			}
		}

		public double Left { get { return _minLocation.X; } }

		/// <summary>
		/// The setter moves only the minimum corner, which changes the size, and does not check it
		/// against the maximum.
		/// </summary>
		public Point2d MinLocation { get { return _minLocation; } set { _minLocation = value; } }

		public Point2d MaxLocation { get { return _maxLocation; } }

		public double Right { get { return _maxLocation.X; } }

		public Size2d Size
		{
			get
			{
				return new Size2d(Width, Height);
			}

			set
			{
				// Width is set before Height, so a negative Height throws after Width has already
				// changed.
				Width = value.Width;
				Height = value.Height;
			}
		}

		public double Top { get { return _maxLocation.Y; } }

		public double Width
		{
			get
			{
				return _maxLocation.X - _minLocation.X;
			}

			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}

				if (!double.IsNegativeInfinity(_maxLocation.X))
				{
					_maxLocation.X = _minLocation.X + value;
				}
				else
				{
					_maxLocation.X = value;
				}
			}
		}

		/// <summary>
		/// The X and Y setters move only the left or bottom edge; the opposite edge stays put, so
		/// the width or height changes.
		/// </summary>
		public double X { get { return _minLocation.X; } set { _minLocation.X = value; } }

		public double Y { get { return _minLocation.Y; } set { _minLocation.Y = value; } }
	}
}
