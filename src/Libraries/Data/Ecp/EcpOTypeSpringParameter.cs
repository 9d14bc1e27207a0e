/*
 * Holds the dimensions and material values of an O-type spring component, modelled as a
 * rectangular frame with an inner opening and joint lengths above and below it, plus thickness,
 * Young's modulus, density and resistivity. Parse reads token=value text and converts lengths,
 * density and modulus from the caller's unit orders into the internal state unit. ToOrderString
 * converts them back, and resistivity passes through both without conversion. UpdateBounds lays an
 * outer box and an inner opening box into the inherited bounding box list, which OuterBounds and
 * InnerBounds expose. Setters reject negatives and raise OnChanged only on real changes.
 */
#region Using Directives
using System;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;
#endregion

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	public sealed class EcpOTypeSpringParameter : EcpComponentParameter
	{
		/// <summary>
		/// All values are kept in the internal state unit except the resistivity, which no
		/// conversion touches; each setter keeps its value at zero or above.
		/// </summary>
		private double _tipWidth;
		private double _horizontalWidth;
		private double _verticalWidth;
		private double _width;
		private double _upperJointLength;
		private double _length;
		private double _lowerJointLength;
		private double _thickness;
		private double _youngsModulus;
		private double _density;
		private double _resistivity;

		/// <summary>
		/// All eleven values start at zero until Parse or the setters assign them.
		/// </summary>
		public EcpOTypeSpringParameter() : base(EcpComponentType.OTypeSpring) {}

		/// <summary>
		/// Splits on spaces and '=' and reads alternating token and value entries, so "W4=2e-5
		/// L2=1e-4" yields W4, 2e-5, L2, 1e-4. Unknown tokens are skipped with their value, tokens
		/// that never appear leave their value at zero, and a trailing token without a value is
		/// ignored.
		/// </summary>
		public static EcpOTypeSpringParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			string token = string.Empty;
			string value = string.Empty;

			string[] datas = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			// One less than the entry count, so datas[++i] always has an entry to read.
			int length = datas.Length - 1;

			double data = 0.0d;
			EcpOTypeSpringParameter parameter = new EcpOTypeSpringParameter();

			for (int i = 0; i < length; i++)
			{
				token = datas[i].Trim();

				// A whitespace-only entry such as a tab survives the split but trims to empty, and
				// it is skipped on its own without taking a value.
				if (token == string.Empty)
				{
					continue;
				}

				// The prefix increment consumes the value, so the next pass lands on the next
				// token.
				value = datas[++i].Trim();

				// double.Parse follows the current culture and the setters throw on negatives, so
				// both a malformed number and a negative value reach the catch.
				try
				{
					switch(token)
					{
						case EcpOTypeSpringParameter.ParameterTokens.Density:
						{
							data = double.Parse(value);
							// Exponents -3 for length and 1 for weight convert a mass per volume.
							data = DataStateManager.ConvertToStateUnit(data, lengthOrder, weightOrder, -3, 1);

							parameter.Density = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.HorizontalWidth:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.HorizontalWidth = data ;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.Length:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.Length = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.LowerJointLength:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.LowerJointLength = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.Resistivity:
						{
							// Resistivity is stored exactly as read, and ToOrderString also writes
							// it unconverted, so it is in the same unit whatever orders are
							// passed.
							data = double.Parse(value);

							parameter.Resistivity = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.Thickness:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.Thickness = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.TipWidth:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.TipWidth = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.UpperJointLength:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.UpperJointLength = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.VerticalWidth:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.VerticalWidth = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.Width:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.Width = data;
						}
						break;
						case EcpOTypeSpringParameter.ParameterTokens.YoungsModulus:
						{
							data = double.Parse(value);
							// Exponents -1, 1 and -2 for length, weight and time convert a
							// pressure-type quantity such as a modulus.
							data = DataStateManager.ConvertToStateUnit(data, lengthOrder, weightOrder, timeOrder, -1, 1, -2);

							parameter.YoungsModulus = data;
						}
						break;
					}
				}
				catch
				{
					// Every failure inside the try becomes an EcpFormatErrorException whose
					// message starts with the failing token; the inner exception is dropped.
					string message = token;
					message += "の記述形式に誤りがあります。";

					throw new EcpFormatErrorException(message);
				}
			}

			return parameter;
		}


		/// <summary>
		/// Fills the copy's fields directly, so no OnChanged fires and no range check runs. The
		/// bounding box entries are added into the copy's list one by one rather than the list
		/// itself being assigned.
		/// </summary>
		public override EcpComponentParameter Copy()
		{
			EcpOTypeSpringParameter copy = new EcpOTypeSpringParameter();

			foreach (BoundingBox3d box in this._boundingBoxes)
			{
				copy._boundingBoxes.Add(box);
			}

			copy._dataSeparator = this._dataSeparator;
			copy._density = this._density;
			copy._horizontalWidth = this._horizontalWidth;
			copy._length = this._length;
			copy._lowerJointLength = this._lowerJointLength;
			copy._resistivity = this._resistivity;
			copy._thickness = this._thickness;
			copy._tipWidth = this._tipWidth;
			copy._upperJointLength = this._upperJointLength;
			copy._verticalWidth = this._verticalWidth;
			copy._width = this._width;
			copy._youngsModulus = this._youngsModulus;
			
			return copy;
		}

		/// <summary>
		/// Checks the exact runtime type, then the base comparison, then exact equality on each of
		/// the eleven values with no tolerance; the tip width counts here even though UpdateBounds
		/// never uses it.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != this.GetType())
			{
				return false;
			}
			if (!base.Equals(obj))
			{
				return false;
			}

			EcpOTypeSpringParameter x = (EcpOTypeSpringParameter)obj;
			if (x._tipWidth != this._tipWidth)
			{
				return false;
			}
			if (x._horizontalWidth != this._horizontalWidth)
			{
				return false;
			}
			if (x._verticalWidth != this._verticalWidth)
			{
				return false;
			}
			if (x._width != this._width)
			{
				return false;
			}
			if (x._upperJointLength != this._upperJointLength)
			{
				return false;
			}
			if (x._length != this._length)
			{
				return false;
			}
			if (x._lowerJointLength != this._lowerJointLength)
			{
				return false;
			}
			if (x._thickness != this._thickness)
			{
				return false;
			}
			if (x._youngsModulus != this._youngsModulus)
			{
				return false;
			}
			if (x._density != this._density)
			{
				return false;
			}
			if (x._resistivity != this._resistivity)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// XOR of the base hash and every value's hash, so equal parameters get equal hashes
		/// provided their base hashes agree.
		/// </summary>
		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			
			result ^= this._tipWidth.GetHashCode();
			result ^= this._horizontalWidth.GetHashCode();
			result ^= this._verticalWidth.GetHashCode();
			result ^= this._width.GetHashCode();
			result ^= this._upperJointLength.GetHashCode();
			result ^= this._length.GetHashCode();
			result ^= this._lowerJointLength.GetHashCode();
			result ^= this._thickness.GetHashCode();
			result ^= this._youngsModulus.GetHashCode();
			result ^= this._density.GetHashCode();
			result ^= this._resistivity.GetHashCode();

			return result;
		}

		/// <summary>
		/// Converts each length, the modulus and the density back into the given orders with the
		/// exponents Parse used, and leaves resistivity as stored. It writes eleven token=value
		/// entries in a fixed order, with the separator between them and none after the last. The
		/// "e" format keeps six digits after the point, for example 2.000000e-005.
		/// </summary>
		public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			double tw = this._tipWidth;
			double hw = this._horizontalWidth;
			double vw = this._verticalWidth;
			double sw = this._width;
			double ul = this._upperJointLength;
			double l = this._length;
			double dl = this._lowerJointLength;
			double t = this._thickness;
			double y = this._youngsModulus;
			double d = this._density;
			double rs = this._resistivity;

			tw = DataStateManager.ConvertFromStateUnit(tw, UnitType.Length, lengthOrder);
			hw = DataStateManager.ConvertFromStateUnit(hw, UnitType.Length, lengthOrder);
			vw = DataStateManager.ConvertFromStateUnit(vw, UnitType.Length, lengthOrder);
			sw = DataStateManager.ConvertFromStateUnit(sw, UnitType.Length, lengthOrder);
			ul = DataStateManager.ConvertFromStateUnit(ul, UnitType.Length, lengthOrder);
			l = DataStateManager.ConvertFromStateUnit(l, UnitType.Length, lengthOrder);
			dl = DataStateManager.ConvertFromStateUnit(dl, UnitType.Length, lengthOrder);
			t = DataStateManager.ConvertFromStateUnit(t, UnitType.Length, lengthOrder);
			y = DataStateManager.ConvertFromStateUnit(y, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
			d = DataStateManager.ConvertFromStateUnit(d, lengthOrder, weightOrder, -3, 1);

			string data = string.Empty;

			data += EcpOTypeSpringParameter.ParameterTokens.TipWidth + "=" + tw.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.HorizontalWidth + "=" + hw.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.VerticalWidth + "=" + vw.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Width + "=" + sw.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.UpperJointLength + "=" + ul.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Length + "=" + l.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.LowerJointLength + "=" + dl.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Thickness + "=" + t.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.YoungsModulus + "=" + y.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Density + "=" + d.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Resistivity + "=" + rs.ToString("e");

			return data;
		}
		
		/// <summary>
		/// Same entries in the same order as ToOrderString, but holding the stored state-unit
		/// values.
		/// </summary>
		public override string ToString()
		{
			string data = string.Empty;

			data += EcpOTypeSpringParameter.ParameterTokens.TipWidth + "=" + this._tipWidth.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.HorizontalWidth + "=" + this._horizontalWidth.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.VerticalWidth + "=" + this._verticalWidth.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Width + "=" + this._width.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.UpperJointLength + "=" + this._upperJointLength.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Length + "=" + this._length.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.LowerJointLength + "=" + this._lowerJointLength.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Thickness + "=" + this._thickness.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.YoungsModulus + "=" + this._youngsModulus.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Density + "=" + this._density.ToString("e") + this._dataSeparator;
			data += EcpOTypeSpringParameter.ParameterTokens.Resistivity + "=" + this._resistivity.ToString("e");

			return data;
		}


		/// <summary>
		/// With exactly two boxes, the outer box in entry 0 supplies the current origin so the
		/// layout stays in place; with any other count the layout restarts at the zero point.
		/// </summary>
		public override void UpdateBounds()
		{
			if (this._boundingBoxes.Count == 2)
			{
				this.UpdateBounds(this._boundingBoxes[0].MinLocation);
			}
			else
			{
				this.UpdateBounds(Point3d.Zero);
			}
		}

		/// <summary>
		/// Pads the list to at least two entries, then writes the outer box to entry 0 and the
		/// inner opening to entry 1, raising OnChanged once if either differs from what was stored.
		/// </summary>
		public override void UpdateBounds(Point3d location)
		{
			int count = this._boundingBoxes.Count;
			bool updated = false;

			if (count < 2)
			{
				for (int i = count; i < 2; i++)
				{
					this._boundingBoxes.Add(BoundingBox3d.Empty);
				}
			}

			// The outer box spans the full width and thickness, and its Y extent stacks the upper
			// joint, the spring length and the lower joint; the tip width plays no part in either
			// box.
			Size3d size = new Size3d(this._width, (this._upperJointLength + this._length + this._lowerJointLength), this._thickness);
			BoundingBox3d box = new BoundingBox3d(location, size);
			if (box != this._boundingBoxes[0])
			{
				this._boundingBoxes[0] = box;
				updated = true;
			}

			// inner
			Point3d iLocation = new Point3d(location.X + this._horizontalWidth, (location.Y + this._lowerJointLength + this._verticalWidth), location.Z);
			// The opening is inset by the horizontal width on each side in X and, above the lower
			// joint, by the vertical width at each end of the spring length in Y. With width 20,
			// horizontal width 2, length 30, vertical width 3, lower joint 5 and origin zero it
			// spans X 2 to 18 and Y 8 to 32, inside the spring's Y range of 5 to 35.
			size = new Size3d((this._width - 2.0d * this._horizontalWidth), (this._length - 2.0d * this._verticalWidth), this._thickness);
			box = new BoundingBox3d(iLocation, size);
			if (box != this._boundingBoxes[1])
			{
				this._boundingBoxes[1] = box;
				updated = true;
			}

			// A single notification covers both boxes, and none fires when nothing changed.
			if (updated)
			{
				this.OnChanged();
			}
		}


		/// <summary>
		/// The reference check first lets two nulls compare equal; the object casts keep the null
		/// tests from recursing into this operator.
		/// </summary>
		public static bool operator == (EcpOTypeSpringParameter left, EcpOTypeSpringParameter right)
		{
			if (object.ReferenceEquals(left, right))
			{
				return true;
			}
			if ((object)left == null || (object)right == null)
			{
				return false;
			}

			return left.Equals(right);
		}

		public static bool operator != (EcpOTypeSpringParameter left, EcpOTypeSpringParameter right)
		{
			return !(left == right);
		}


		/// <summary>
		/// Returns a freshly built four-entry array on every read, so callers may alter it without
		/// affecting later reads.
		/// </summary>
		public override GeometryAlignmentTableData[] AlignmentData
		{
			get
			{
				GeometryAlignmentTableData[] data = new GeometryAlignmentTableData[4];
				data[0] = new GeometryAlignmentTableData(EcpComponentType.OTypeSpring, 1, 1, 2, 2, ConfigurationNumberType.Single);
				data[1] = new GeometryAlignmentTableData(EcpComponentType.OTypeSpring, 1, 2, 0, 0, ConfigurationNumberType.None);
				data[2] = new GeometryAlignmentTableData(EcpComponentType.OTypeSpring, 1, 3, 1, 1, ConfigurationNumberType.Single);
				data[3] = new GeometryAlignmentTableData(EcpComponentType.OTypeSpring, 1, 4, 0, 0, ConfigurationNumberType.None);

				return data;
			}
		}

		/// <summary>
		/// Density and each setter below it reject negative values with
		/// ArgumentOutOfRangeException, accept zero, and raise OnChanged only when the value really
		/// changes.
		/// </summary>
		public double Density
		{
			get
			{
				return this._density;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._density)
				{
					this._density = value;
					this.OnChanged();
				}
			}
		}
		public double HorizontalWidth
		{
			get
			{
				return this._horizontalWidth;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._horizontalWidth)
				{
					this._horizontalWidth = value;
					this.OnChanged();
				}
			}
		}
		/// <summary>
		/// Returns the opening box from entry 1, or an empty box while the list is missing or holds
		/// fewer than two entries.
		/// </summary>
		public BoundingBox3d InnerBounds
		{
			get
			{
				if (this._boundingBoxes == null || this._boundingBoxes.Count < 2)
				{
					return BoundingBox3d.Empty;
				}
				else
				{
					return this._boundingBoxes[1];
				}
			}
		}
		public double LowerJointLength
		{
			get
			{
				return this._lowerJointLength;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._lowerJointLength)
				{
					this._lowerJointLength = value;
					this.OnChanged();
				}
			}
		}
		public double Length
		{
			get
			{
				return this._length;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._length)
				{
					this._length = value;
					this.OnChanged();
				}
			}
		}
		/// <summary>
		/// Entry 0 is returned only when entry 1 exists too, so the outer box reads as empty until
		/// both boxes are present.
		/// </summary>
		public BoundingBox3d OuterBounds
		{
			get
			{
				if (this._boundingBoxes == null || this._boundingBoxes.Count < 2)
				{
					return BoundingBox3d.Empty; 
				}
				else
				{
					return this._boundingBoxes[0];
				}
			}
		}
		public double Resistivity
		{
			get
			{
				return this._resistivity;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._resistivity)
				{
					this._resistivity = value;
					this.OnChanged();
				}
			}
		}
		public double Thickness
		{
			get
			{
				return this._thickness;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._thickness)
				{
					this._thickness = value;
					this.OnChanged();
				}
			}
		}
		public double TipWidth
		{
			get
			{
				return this._tipWidth;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._tipWidth)
				{
					this._tipWidth = value;
					this.OnChanged();
				}
			}
		}
		public double UpperJointLength
		{
			get
			{
				return this._upperJointLength;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._upperJointLength)
				{
					this._upperJointLength = value;
					this.OnChanged();
				}
			}
		}
		public double VerticalWidth
		{
			get
			{
				return this._verticalWidth;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._verticalWidth)
				{
					this._verticalWidth = value;
					this.OnChanged();
				}
			}
		}
		public double Width
		{
			get
			{
				return this._width;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._width)
				{
					this._width = value;
					this.OnChanged();
				}
			}
		}
		public double YoungsModulus
		{
			get
			{
				return this._youngsModulus;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._youngsModulus)
				{
					this._youngsModulus = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// These strings are what Parse matches, case-sensitively, and what both string writers
		/// emit, so renaming one changes the text format for reading and writing alike.
		/// </summary>
		public sealed class ParameterTokens
		{
			public const string TipWidth = "W1";
			public const string HorizontalWidth = "W2";
			public const string VerticalWidth = "W3";
			public const string Width = "W4";
			public const string UpperJointLength = "L1";
			public const string Length = "L2";
			public const string LowerJointLength = "L3";
			public const string Thickness = "Thi";
			public const string YoungsModulus = "Young";
			public const string Density = "Density";
			public const string Resistivity = "Resistivity";

			public ParameterTokens(){}
		}
	}
}
