/*
 * Models an axis-aligned box in 3D by its minimum and maximum corners, with Left, Bottom and Back
 * reading the minimum corner and Right, Top and Front reading the maximum. Constructors check
 * extents, while Offset, Union, RotateFlip and the property setters change the struct's corners in
 * place, so they affect only the variable they are called on. An empty box is the sentinel with
 * every minimum at positive infinity and every maximum at negative infinity; Union and RotateFlip
 * treat it specially, and Parse, ToString and the casts move boxes to and from text and
 * BoundingBox2d.
 */
using System;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
    public struct BoundingBox3d
    {
        #region Field Declarations

        Point3d _minLocation;
        Point3d _maxLocation;
        #endregion

        #region Constructors
        /// <summary>
        /// Every minimum coordinate must lie strictly below the matching maximum, so a box that is
        /// flat on any axis throws ArgumentException here.
        /// </summary>
        public BoundingBox3d(Point3d minLocation, Point3d maxLocation)
        {
            if (minLocation.X >= maxLocation.X || minLocation.Y >= maxLocation.Y || minLocation.Z >= maxLocation.Z)
                throw new ArgumentException();

            _minLocation = minLocation;
            _maxLocation = maxLocation;
        }

        public BoundingBox3d(Vector3d minLocation, Vector3d maxLocation)
        {
            if (minLocation.X >= maxLocation.X || minLocation.Y >= maxLocation.Y || minLocation.Z >= maxLocation.Z)
                throw new ArgumentException();

            _minLocation = (Point3d)minLocation;
            _maxLocation = (Point3d)maxLocation;
        }

        /// <summary>
        /// Nothing is checked here; the corners come straight from the location and the size, so
        /// the result is only as valid as the Size3d passed in.
        /// </summary>
        public BoundingBox3d(Point3d location, Size3d size)
        {
            _minLocation = location;
            _maxLocation = new Point3d(location.X + size.Width, location.Y + size.Height, location.Z + size.Depth);
        }

        public BoundingBox3d(double x, double y, double z, double width, double height, double depth)
        {
            // Zero extents pass, so unlike the two-corner constructors this one can build a flat
            // box; example: (0, 0, 0, 2, 0, 1) gives corners (0, 0, 0) and (2, 0, 1).
            if (width < 0.0 || height < 0.0 || depth < 0.0)
                throw new ArgumentException();

            _minLocation = new Point3d(x, y, z);
            _maxLocation = new Point3d(x + width, y + height, z + depth);
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Comparisons are strict, so points on a face count as outside; with X running from 0 to
        /// 2, x = 0 and x = 2 return false and x = 1 passes.
        /// </summary>
        public bool Contains(double x, double y, double z)
        {
            if (x <= _minLocation.X || x >= _maxLocation.X)
                return false;
            if (y <= _minLocation.Y || y >= _maxLocation.Y)
                return false;
            if (z <= _minLocation.Z || z >= _maxLocation.Z)
                return false;

            return true;
        }

        public bool Contains(Point3d point)
        {
            return this.Contains(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// Only the other box's two extreme corners are tested, each strictly, so a box that shares
        /// a face with this one, or equals it, is not contained.
        /// </summary>
        public bool Contains(BoundingBox3d box)
        {
            if (!this.Contains(box._minLocation))
                return false;
            if (!this.Contains(box._maxLocation))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            // Only an exact BoundingBox3d matches; null and other types return false before the
            // cast.
            if (obj == null || obj.GetType() != typeof(BoundingBox3d))
                return false;

            return this == (BoundingBox3d)obj;
        }

        public bool Equals(BoundingBox3d box)
        {
            return this == box;
        }

        public static bool Equals(BoundingBox3d left, BoundingBox3d right)
        {
            return left == right;
        }

        public override int GetHashCode()
        {
            return _minLocation.GetHashCode() ^ _maxLocation.GetHashCode();
        }

        /// <summary>
        /// Corners are tested in a fixed order, and corners both inside and outside answer true at
        /// once. Otherwise the boxes intersect when they overlap on every axis, also when one holds
        /// the other; as with Contains, boxes that only share a face do not.
        /// </summary>
        public bool IntersectsWith(BoundingBox3d box)
        {
            int intersects = 0;
            if (this.Contains(box.Left, box.Bottom, box.Back))
                intersects++;
            if (this.Contains(box.Right, box.Bottom, box.Back))
                intersects++;
            else if (intersects > 0)
                return true;
            if (this.Contains(box.Right, box.Top, box.Back))
                intersects++;
            else if (intersects > 0)
                return true;
            if (this.Contains(box.Left, box.Top, box.Back))
                intersects++;
            else if (intersects > 0)
                return true;
            if (this.Contains(box.Left, box.Bottom, box.Front))
                intersects++;
            else if (intersects > 0)
                return true;
            if (this.Contains(box.Right, box.Bottom, box.Front))
                intersects++;
            else if (intersects > 0)
                return true;
            if (this.Contains(box.Right, box.Top, box.Front))
                intersects++;
            else if (intersects > 0)
                return true;
            if (this.Contains(box.Left, box.Top, box.Front))
                intersects++;
            else if (intersects > 0)
                return true;

            // Reached when no corner is inside or all eight are. Example: this box 0 to 4 and the
            // other 1 to 2 on every axis put all eight corners inside, and this test also returns
            // true.
            return box.Left < this.Right && this.Left < box.Right
                && box.Bottom < this.Top && this.Bottom < box.Top
                && box.Back < this.Front && this.Back < box.Front;
        }

        public void Offset(double x, double y, double z)
        {
            this.Offset(new Vector3d(x, y, z));
        }

        public void Offset(Vector3d vector)
        {
            // Infinite coordinates stay infinite, so offsetting Empty leaves it empty.
            _minLocation += vector;
            _maxLocation += vector;
        }

        /// <summary>
        /// Rebuilds the box from a shifted minimum and the old size; example: corners (1, 1, 1) and
        /// (3, 3, 3) moved by (1, 0, 0) give (2, 1, 1) and (4, 3, 3). For Empty, Size has extents
        /// of negative infinity, and the Size3d constructor throws ArgumentOutOfRangeException.
        /// </summary>
        public static BoundingBox3d Offset(BoundingBox3d box, double x, double y, double z)
        {
            Point3d minLocation = new Point3d(box.X + x, box.Y + y, box.Z + z);
            return new BoundingBox3d(minLocation, box.Size);
        }

        public static BoundingBox3d Offset(BoundingBox3d box, Vector3d vector)
        {
            Point3d minLocation = box.MinLocation + vector;
            return new BoundingBox3d(minLocation, box.Size);
        }

        public static BoundingBox3d Parse(string source)
        {
            // Fields are x, y, z, width, height and depth in that order. Only the first six are
            // read and missing ones stay 0, so "1, 2" gives a zero-extent box at (1, 2, 0).
            // Example: "1, 2, 3, 4, 5, 6" gives corners (1, 2, 3) and (5, 7, 9).
            string[] strArray = source.Split(new char[] { ',' });
            double[] numArray = new double[6];

            try
            {
                int length = strArray.Length;
                length = (length < 6) ? length : 6;

                for (int i = 0; i < length; i++)
                {
                    strArray[i] = strArray[i].Trim();
                    numArray[i] = double.Parse(strArray[i]);
                }
            }
            catch
            {
                // Any failure while parsing the fields, such as text that is not a number,
                // surfaces as InvalidOperationException.
                throw new InvalidOperationException();
            }

            // Built outside the try, so a negative width, height or depth throws the constructor's
            // ArgumentException instead.
            return new BoundingBox3d(numArray[0], numArray[1], numArray[2], numArray[3], numArray[4], numArray[5]);
        }

        public void RotateFlip(GeometricRotateFlipType rotateFlipType, bool invert)
        {
            // Assigning to this replaces the whole struct with the transformed copy.
            this = RotateFlip(this, rotateFlipType, invert);
        }

        public static BoundingBox3d RotateFlip(BoundingBox3d box, GeometricRotateFlipType rotateFlipType, bool invert)
        {
            // Empty has infinite corners, so it is returned as is.
            if (box.IsEmpty)
                return box;
            // Each of the eight corners is transformed on its own by Vector3d.RotateFlip, and the
            // result is the axis-aligned box that encloses all eight transformed corners.
            Vector3d[] corners = new Vector3d[] { new Vector3d(box.Left, box.Bottom, box.Back), 
                                                    new Vector3d(box.Left, box.Top, box.Back), 
                                                    new Vector3d(box.Right, box.Top, box.Back), 
                                                    new Vector3d(box.Right, box.Bottom, box.Back), 
                                                    new Vector3d(box.Left, box.Bottom, box.Front), 
                                                    new Vector3d(box.Left, box.Top, box.Front), 
                                                    new Vector3d(box.Right, box.Top, box.Front), 
                                                    new Vector3d(box.Right, box.Bottom, box.Front)};
            Point3d minLocation = Point3d.MaxPoint;
            Point3d maxLocation = Point3d.MinPoint;
            Vector3d curCorner = Vector3d.Zero;
            for (int i = 0; i < 8; i++)
            {
                curCorner = Vector3d.RotateFlip(corners[i], rotateFlipType, invert);
                if (curCorner.X < minLocation.X)
                    minLocation.X = curCorner.X;
                if (curCorner.Y < minLocation.Y)
                    minLocation.Y = curCorner.Y;
                if (curCorner.Z < minLocation.Z)
                    minLocation.Z = curCorner.Z;
                if (curCorner.X > maxLocation.X)
                    maxLocation.X = curCorner.X;
                if (curCorner.Y > maxLocation.Y)
                    maxLocation.Y = curCorner.Y;
                if (curCorner.Z > maxLocation.Z)
                    maxLocation.Z = curCorner.Z;
            }

            // The corners are set directly, so a box with a zero extent keeps it and does not
            // throw.
            return new BoundingBox3d { _minLocation = minLocation, _maxLocation = maxLocation };
        }

        #region Property Overrides

        public override string ToString()
        {
            return _minLocation.ToString() + ", " + _maxLocation.ToString();
        }

        public string ToString(string format)
        {
            return _minLocation.ToString(format) + ", " + _maxLocation.ToString(format);
        }

        public string ToString(IFormatProvider provider)
        {
            return _minLocation.ToString(provider) + ", " + _maxLocation.ToString(provider);
        }

        public string ToString(string format, string separator)
        {
            return _minLocation.ToString(format, separator) + separator + _maxLocation.ToString(format, separator);
        }

        public string ToString(IFormatProvider provider, string separator)
        {
            return _minLocation.ToString(provider, separator) + separator + _maxLocation.ToString(provider, separator);
        }
        #endregion

        public void Union(BoundingBox3d box)
        {
            // An empty argument changes nothing. If this box is empty, its infinite corners lose
            // every comparison, so it takes on the other box's corners.
            if (box.IsEmpty)
                return;

            // Each coordinate is widened independently; example: X ranges 0 to 1 and 2 to 3 merge
            // to 0 to 3, which also covers the gap between them.
            if (_minLocation.X > box._minLocation.X)
                _minLocation.X = box._minLocation.X;
            if (_minLocation.Y > box._minLocation.Y)
                _minLocation.Y = box._minLocation.Y;
            if (_minLocation.Z > box._minLocation.Z)
                _minLocation.Z = box._minLocation.Z;

            if (_maxLocation.X < box._maxLocation.X)
                _maxLocation.X = box._maxLocation.X;
            if (_maxLocation.Y < box._maxLocation.Y)
                _maxLocation.Y = box._maxLocation.Y;
            if (_maxLocation.Z < box._maxLocation.Z)
                _maxLocation.Z = box._maxLocation.Z;
        }

        public static BoundingBox3d Union(BoundingBox3d left, BoundingBox3d right)
        {
            // left is a copy passed by value, so the caller's box is untouched.
            left.Union(right);

            // Returned as merged, so an empty union or one with a zero extent does not throw.
            return left;
        }

        #endregion

        #region Static Operators

        public static bool operator ==(BoundingBox3d left, BoundingBox3d right)
        {
            // Compares both corners with Point3d's == operator.
            return left._minLocation == right._minLocation && left._maxLocation == right._maxLocation;
        }

        public static explicit operator BoundingBox2d(BoundingBox3d box)
        {
            // Drops Z and depth, keeping X, Y, Width and Height.
            return new BoundingBox2d(box.X, box.Y, box.Width, box.Height);
        }

        public static bool operator !=(BoundingBox3d left, BoundingBox3d right)
        {
            return !(left == right);
        }

        #endregion

        #region Properties

        public double Back
        {
            get { return _minLocation.Z; }
        }

        public double Bottom
        {
            get { return _minLocation.Y; }
        }

        public double Depth
        {
            get { return _maxLocation.Z - _minLocation.Z; }
            // Keeps the minimum and moves the maximum. When the maximum is negative infinity, as
            // in Empty, the value itself becomes the maximum; example: Empty with Depth set to 2
            // gets a maximum Z of 2 while its minimum Z stays positive infinity.
            set
            {
                if (value < 0.0)
                    throw new ArgumentOutOfRangeException();

                if (!double.IsNegativeInfinity(_maxLocation.Z))
                    _maxLocation.Z = _minLocation.Z + value;
                else
                    _maxLocation.Z = value;
            }
        }

        public static BoundingBox3d Empty
        {
            get
            {
                // The constructor call only fills the struct; the initializer then replaces both
                // corners with the infinite sentinel that IsEmpty tests for.
                return new BoundingBox3d(0.0, 0.0, 0.0, 1.0, 1.0, 1.0)
                {
                    _minLocation = new Point3d(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity),
                    _maxLocation = new Point3d(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity)
                };
            }
        }

        /// <summary>
        /// Gets the center position of the bounding box.
        /// </summary>
        public Point3d CenterPosition
        {
            get
            {
                // For Empty each sum is positive plus negative infinity, so every coordinate is
                // NaN.
                return new Point3d(0.5*(_minLocation.X + _maxLocation.X),
                                    0.5*(_minLocation.Y + _maxLocation.Y),
                                    0.5*(_minLocation.Z + _maxLocation.Z));
            }
        }

        public double Front
        {
            get { return _maxLocation.Z; }
        }

        public double Height
        {
            get { return _maxLocation.Y - _minLocation.Y; }
            set
            {
                if (value < 0.0)
                    throw new ArgumentOutOfRangeException();

                if (!double.IsNegativeInfinity(_maxLocation.Y))
                    _maxLocation.Y = _minLocation.Y + value;
                else
                    _maxLocation.Y = value;
            }
        }

        public bool IsEmpty
        {
            // All six coordinates must hold the sentinel values, so setting any single one,
            // through X or Width for example, makes the box no longer empty.
            get { return (double.IsPositiveInfinity(_minLocation.X) && double.IsPositiveInfinity(_minLocation.Y) && double.IsPositiveInfinity(_minLocation.Z) &&
                            double.IsNegativeInfinity(_maxLocation.X) && double.IsNegativeInfinity(_maxLocation.Y) && double.IsNegativeInfinity(_maxLocation.Z)); }
        }

        public double Left
        {
            get { return _minLocation.X; }
        }

        public Point3d MinLocation
        {
            get { return _minLocation; }
            // Moves only the minimum corner with no check against the maximum, so the sizes change
            // with it; X, Y and Z do the same per axis: with X running from 0 to 4, setting X to 1
            // leaves Width at 3.
            set { _minLocation = value; }
        }

        public Point3d MaxLocation
        {
            get { return _maxLocation; }
        }

        public double Right
        {
            get { return _maxLocation.X; }
        }

        public Size3d Size
        {
            // Example: corners (0, 0, 0) and (2, 3, 4) give a size of (2, 3, 4); for Empty the
            // extents are negative infinity and Size3d's constructor throws.
            get { return new Size3d(this.Width, this.Height, this.Depth); }
            set
            {
                // Applied through the setters in the order Width, Height, Depth, each keeping the
                // minimum and moving the maximum.
                this.Width = value.Width;
                this.Height = value.Height;
                this.Depth = value.Depth;
            }
        }

        public double Top
        {
            get { return _maxLocation.Y; }
        }

        public double Width
        {
            get { return _maxLocation.X - _minLocation.X; }
            set
            {
                if (value < 0.0)
                    throw new ArgumentOutOfRangeException();

                if (!double.IsNegativeInfinity(_maxLocation.X))
                    _maxLocation.X = _minLocation.X + value;
                else
                    _maxLocation.X = value;
            }
        }

        public double X
        {
            get { return _minLocation.X; }
            set { _minLocation.X = value; }
        }

        public double Y
        {
            get { return _minLocation.Y; }
            set { _minLocation.Y = value; }
        }

        public double Z
        {
            get { return _minLocation.Z; }
            set { _minLocation.Z = value; }
        }

        #endregion
    }
}
