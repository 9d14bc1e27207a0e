/*
 * Holds three non-negative extents (width, height and depth), with an empty sentinel in which all
 * three are negative infinity. The constructor and setters reject negatives, so only Empty carries
 * the sentinel. Parse and ToString move sizes to and from comma-separated text.
 */
using System;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;

namespace Obmenix.Mems.Libraries.Geometry.Geometry3D
{
    public struct Size3d
    {
        #region Field Declarations

        double _width;
        double _height;
        double _depth;

        #endregion

        #region Constructor

        public Size3d(double width, double height, double depth)
        {
            // Zero is allowed; only a negative component throws, and the check runs before any
            // field is set.
            if (width < 0.0 || height < 0.0 || depth < 0.0)
                throw new ArgumentOutOfRangeException();

            _width = width;
            _height = height;
            _depth = depth;
        }

        #endregion

        #region Instance methods

        public override bool Equals(object obj)
        {
            // Only an exact Size3d matches; null and other types return false.
            if (obj == null || obj.GetType() != typeof(Size3d))
                return false;

            return this == (Size3d)obj;
        }

        public bool Equals(Size3d size)
        {
            return this == size;
        }

        public static bool Equals(Size3d left, Size3d right)
        {
            return left == right;
        }

        public override int GetHashCode()
        {
            // XOR ignores order, so sizes with width and height swapped share a hash.
            return _width.GetHashCode() ^ _height.GetHashCode() ^ _depth.GetHashCode();
        }

        public static Size3d Parse(string source)
        {
            // Reads at most the first three comma-separated fields as width, height and depth;
            // missing ones stay 0, so "2, 3" gives (2, 3, 0).
            string[] strArray = source.Split(new char[] { ',' });
            double[] numArray = new double[3];

            try
            {
                int length = strArray.Length;
                length = (length < 3) ? length : 3;

                for (int i = 0; i < length; i++)
                {
                    strArray[i] = strArray[i].Trim();
                    numArray[i] = double.Parse(strArray[i]);
                }
            }
            catch
            {
                // A field that does not parse surfaces as InvalidOperationException.
                throw new InvalidOperationException();
            }

            // Outside the try, so a negative value throws the constructor's
            // ArgumentOutOfRangeException.
            return new Size3d(numArray[0], numArray[1], numArray[2]);
        }
        #region Property Overrides

        public override string ToString()
        {
            // Joins the values with ", ", the same comma that Parse splits on.
            return _width.ToString() + ", " + _height.ToString() + ", " + _depth.ToString();
        }

        public string ToString(string format)
        {
            return _width.ToString(format) + ", " + _height.ToString(format) + ", " + _depth.ToString(format);
        }

        public string ToString(IFormatProvider provider)
        {
            return _width.ToString(provider) + ", " + _height.ToString(provider) + ", " + _depth.ToString(provider);
        }

        public string ToString(string format, string separator)
        {
            return _width.ToString(format) + separator + _height.ToString(format) + separator + _depth.ToString(format);
        }

        public string ToString(IFormatProvider provider, string separator)
        {
            return _width.ToString(provider) + separator + _height.ToString(provider) + separator + _depth.ToString(provider);
        }
        #endregion

        #endregion

        #region Static members

        public static bool operator ==(Size3d left, Size3d right)
        {
            // Exact double comparison; Empty equals Empty because negative infinity equals itself.
            return (left.Width == right.Width) && (left.Height == right.Height) && (left.Depth == right.Depth);
        }

        public static explicit operator Size2d(Size3d size)
        {
            // Drops the depth.
            return new Size2d(size.Width, size.Height);
        }

        public static explicit operator Vector3d(Size3d size)
        {
            return new Vector3d(size.Width, size.Height, size.Depth);
        }
        public static bool operator !=(Size3d left, Size3d right)
        {
            return !(left == right);
        }

        #endregion

        #region Properties

        public double Depth
        {
            get { return _depth; }
            set
            {
                if (value < 0.0)
                    throw new ArgumentOutOfRangeException();

                _depth = value;
            }
        }

        public static Size3d Empty
        {
            // The constructor only fills the struct; the initializer then writes negative infinity
            // into the fields directly, past the setters' checks.
            get { return new Size3d(1.0, 1.0, 1.0) { _width = double.NegativeInfinity, _height = double.NegativeInfinity, _depth = double.NegativeInfinity }; }
        }

        public double Height
        {
            get { return _height; }
            set
            {
                if (value < 0.0)
                    throw new ArgumentOutOfRangeException();

                _height = value;
            }
        }

        public bool IsEmpty
        {
            // All three must be negative infinity; setting any one through a setter, which accepts
            // only non-negative values, ends the empty state.
            get { return double.IsNegativeInfinity(_width) && double.IsNegativeInfinity(_height) && double.IsNegativeInfinity(_depth); }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                if (value < 0.0)
                    throw new ArgumentOutOfRangeException();

                _width = value;
            }
        }
        #endregion
    }
}
