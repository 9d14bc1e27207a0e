/*
 * Holds the nine geometric and material values of an acoustic actuator component, reads them from
 * token=value text and writes them back in the same token form. Parse uses DataStateManager to
 * convert each length, the density and the Young's modulus from the caller's unit orders into the
 * internal state unit. ToOrderString converts them back, while ToString writes the stored values
 * unchanged. Property setters raise OnChanged only when a stored value actually changes, and
 * UpdateBounds turns the frame and diagram dimensions into two boxes in the inherited bounding box
 * list. Copy, Equals and GetHashCode each cover all nine values.
 */
#region Using Directives
using System;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;
#endregion

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	public sealed class EcpAcousticActuatorParameter : EcpComponentParameter
	{
		/// <summary>
		/// Values are stored in the internal state unit; every setter except those for the
		/// Poisson's ratio and the Young's modulus keeps its value at zero or above.
		/// </summary>
		private double _diagramRadius;
		private double _diagramThickness;
		private double _electrodeGap;
		private double _holeLength;
		private double _frameWidth;
		private double _frameDepth;
		private double _diagramYoungsModulus;
		private double _diagramPoissonsRatio;
		private double _diagramDensity;

		/// <summary>
		/// All nine values start at zero until Parse or the setters assign them.
		/// </summary>
		public EcpAcousticActuatorParameter() : base(EcpComponentType.AcousticActuator) {}

		/// <summary>
		/// Splits the source on spaces and '=' signs, so "Rd=1e-3 ThiD=2e-6" becomes Rd, 1e-3,
		/// ThiD, 2e-6, then reads the result as alternating token and value entries. A token not
		/// listed in ParameterTokens is skipped together with its value, and a token that never
		/// appears leaves its value at zero.
		/// </summary>
		public static EcpAcousticActuatorParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			string token = string.Empty;
			string value = string.Empty;

			string[] datas = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			// Stopping one entry before the end keeps datas[++i] inside the array; a lone trailing
			// token with no value is ignored, and an empty or one-entry source returns a parameter
			// with all values at zero.
			int length = datas.Length - 1;

			double data = 0.0d;
			EcpAcousticActuatorParameter parameter = new EcpAcousticActuatorParameter();

			for (int i = 0; i < length; i++)
			{
				token = datas[i].Trim();

				// An entry made only of characters that Split keeps but Trim removes, such as a
				// tab, becomes empty here and is skipped without consuming a value.
				if (token == string.Empty)
				{
					continue;
				}

				// The prefix increment steps over the value entry, so the next pass starts at the
				// following token.
				value = datas[++i].Trim();

				// The try covers both double.Parse, which follows the current culture's number
				// format, and the property setters, so a malformed number and a negative length or
				// density both end in the catch below.
				try
				{
					switch(token)
					{
						// The six length tokens all take the same path: parse, convert with the
						// length order alone, then assign through the range-checked setter.
						case EcpAcousticActuatorParameter.ParameterTokens.ElectrodeGap:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.ElectrodeGap = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.FrameDepth:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.FrameDepth = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.FrameWidth:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.FrameWidth = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.HoleLength:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.HoleLength = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.DiagramRadius:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.DiagramRadius = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.DiagramThickness:
						{
							data = double.Parse(value);
							data = DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

							parameter.DiagramThickness = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.DiagramDensity:
						{
							data = double.Parse(value);
							// Exponents -3 for length and 1 for weight make this a mass per volume
							// conversion.
							data = DataStateManager.ConvertToStateUnit(data, lengthOrder, weightOrder, -3, 1);

							parameter.DiagramDensity = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.DiagramPoissonsRatio:
						{
							// The Poisson's ratio is a pure number and is stored as read, with no
							// unit conversion and no sign check.
							data = double.Parse(value);

							parameter.DiagramPoissonsRatio = data;
						}
						break;
						case EcpAcousticActuatorParameter.ParameterTokens.DiagramYoungsModulus:
						{
							data = double.Parse(value);
							// Exponents -1, 1 and -2 for length, weight and time describe a
							// pressure, the unit of a modulus.
							data = DataStateManager.ConvertToStateUnit(data, lengthOrder, weightOrder, timeOrder, -1, 1, -2);

							parameter.DiagramYoungsModulus = data;
						}
						break;
					}
				}
				catch
				{
					// Any exception, whatever its cause, is replaced by an EcpFormatErrorException
					// whose message starts with the failing token; the original exception is not
					// attached.
					string message = token;
					message += "の記述形式に誤りがあります。";

					throw new EcpFormatErrorException(message);
				}
			}

			return parameter;
		}
		
		/// <summary>
		/// Fills the copy through its fields rather than its setters, so no OnChanged fires while
		/// it is built and the range checks are not repeated. The bounding box entries are added
		/// one by one into the copy's list rather than the list itself being assigned.
		/// </summary>
		public override EcpComponentParameter Copy()
		{
			EcpAcousticActuatorParameter copy = new EcpAcousticActuatorParameter();

			foreach (BoundingBox3d box in this._boundingBoxes)
			{
				copy._boundingBoxes.Add(box);
			}

			copy._dataSeparator = this._dataSeparator;
			copy._diagramDensity = this._diagramDensity;
			copy._diagramPoissonsRatio = this._diagramPoissonsRatio;
			copy._diagramRadius = this._diagramRadius;
			copy._diagramThickness = this._diagramThickness;
			copy._diagramYoungsModulus = this._diagramYoungsModulus;
			copy._electrodeGap = this._electrodeGap;
			copy._frameDepth = this._frameDepth;
			copy._frameWidth = this._frameWidth;
			copy._holeLength = this._holeLength;
			
			return copy;
		}

		/// <summary>
		/// Requires the exact same runtime type, then the base comparison, then exact double
		/// equality on each of the nine values. No tolerance is applied, so values that differ only
		/// by rounding after a unit conversion compare unequal.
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

			EcpAcousticActuatorParameter x = (EcpAcousticActuatorParameter)obj;
			if (x._electrodeGap != this._electrodeGap)
			{
				return false;
			}
			if (x._frameDepth != this._frameDepth)
			{
				return false;
			}
			if (x._frameWidth != this._frameWidth)
			{
				return false;
			}
			if (x._holeLength != this._holeLength)
			{
				return false;
			}
			if (x._diagramRadius != this._diagramRadius)
			{
				return false;
			}
			if (x._diagramThickness != this._diagramThickness)
			{
				return false;
			}
			if (x._diagramDensity != this._diagramDensity)
			{
				return false;
			}
			if (x._diagramPoissonsRatio != this._diagramPoissonsRatio)
			{
				return false;
			}
			if (x._diagramYoungsModulus != this._diagramYoungsModulus)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// XORs the base hash with each value's hash, so parameters that Equals finds equal also
		/// share a hash whenever their base hashes agree.
		/// </summary>
		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			
			result ^= this._electrodeGap.GetHashCode();
			result ^= this._frameDepth.GetHashCode();
			result ^= this._frameWidth.GetHashCode();
			result ^= this._holeLength.GetHashCode();
			result ^= this._diagramRadius.GetHashCode();
			result ^= this._diagramThickness.GetHashCode();
			result ^= this._diagramDensity.GetHashCode();
			result ^= this._diagramPoissonsRatio.GetHashCode();
			result ^= this._diagramYoungsModulus.GetHashCode();

			return result;
		}
		
		/// <summary>
		/// Converts every stored value back from the state unit into the given orders with the same
		/// exponents Parse uses. The "e" format keeps six digits after the point, so 1.5e-6 is
		/// written as 1.500000e-006 and any finer digits are lost.
		/// </summary>
		public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			double gap = this._electrodeGap;
			double td = this._frameDepth;
			double fw = this._frameWidth;
			double lh = this._holeLength;
			double r = this._diagramRadius;
			double dt = this._diagramThickness;
			double dd = this._diagramDensity;
			double dpr = this._diagramPoissonsRatio;
			double dy = this._diagramYoungsModulus;

			gap = DataStateManager.ConvertFromStateUnit(gap, UnitType.Length, lengthOrder);
			td = DataStateManager.ConvertFromStateUnit(td, UnitType.Length, lengthOrder);
			fw = DataStateManager.ConvertFromStateUnit(fw, UnitType.Length, lengthOrder);
			lh = DataStateManager.ConvertFromStateUnit(lh, UnitType.Length, lengthOrder);
			r = DataStateManager.ConvertFromStateUnit(r, UnitType.Length, lengthOrder);
			dt = DataStateManager.ConvertFromStateUnit(dt, UnitType.Length, lengthOrder);
			// The Poisson's ratio dpr gets no conversion here, matching Parse.
			dd = DataStateManager.ConvertFromStateUnit(dd, lengthOrder, weightOrder, -3, 1);
			dy = DataStateManager.ConvertFromStateUnit(dy, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
			
			string data = string.Empty;

			// Entries follow a fixed order, although Parse accepts them in any order; the
			// separator goes between entries and none follows the last.
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramRadius + "=" + r.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramThickness + "=" + dt.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.ElectrodeGap + "=" + gap.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.HoleLength + "=" + lh.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.FrameWidth + "=" + fw.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.FrameDepth + "=" + td.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramYoungsModulus + "=" + dy.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramPoissonsRatio + "=" + dpr.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramDensity + "=" + dd.ToString("e");

			return data;
		}
		
		/// <summary>
		/// Same layout as ToOrderString but with the stored state-unit values, so the text is in
		/// the internal unit rather than any caller order.
		/// </summary>
		public override string ToString()
		{
			string data = string.Empty;

			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramRadius + "=" + this._diagramRadius.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramThickness + "=" + this._diagramThickness.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.ElectrodeGap + "=" + this._electrodeGap.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.HoleLength + "=" + this._holeLength.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.FrameWidth + "=" + this._frameWidth.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.FrameDepth + "=" + this._frameDepth.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramYoungsModulus + "=" + this._diagramYoungsModulus.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramPoissonsRatio + "=" + this._diagramPoissonsRatio.ToString("e") + this._dataSeparator;
			data += EcpAcousticActuatorParameter.ParameterTokens.DiagramDensity + "=" + this._diagramDensity.ToString("e");

			return data;
		}

		
		/// <summary>
		/// Re-lays the boxes at their current origin: with two boxes the origin comes from the
		/// frame box in entry 1, with three from entry 2, and otherwise the layout starts at the
		/// zero point.
		/// </summary>
		public override void UpdateBounds()
		{
			if (this._boundingBoxes.Count == 2)
			{
				this.UpdateBounds(this._boundingBoxes[1].MinLocation);
			}
			else if (this._boundingBoxes.Count == 3)
			{
				this.UpdateBounds(this._boundingBoxes[2].MinLocation);
			}
			else
			{
				this.UpdateBounds(Point3d.Zero);
			}
		}

		/// <summary>
		/// Pads the list to at least two entries, then writes the diagram box to entry 0 and the
		/// frame box to entry 1 from the given origin; any entries after the second are left
		/// untouched.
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

			// The diagram box is centred on the frame in X and Z and sits above the hole and the
			// gap in Y. For frame width 10, radius 3, hole length 2, gap 1, thickness 0.5 and
			// origin zero it spans X 2 to 8 and Y 3 to 3.5, so its top meets the top of the frame
			// box.
			Point3d lLocation = new Point3d((location.X + 0.5d * this._frameWidth - this._diagramRadius), (location.Y + this._holeLength + this._electrodeGap), (location.Z + 0.5d * this._frameDepth - this._diagramRadius));
			Size3d lSize = new Size3d(2.0d * this._diagramRadius, this._diagramThickness, 2.0d * this._diagramRadius);
			BoundingBox3d lBox = new BoundingBox3d(lLocation, lSize);
			if (lBox != this._boundingBoxes[0])
			{
				this._boundingBoxes[0] = lBox;
				updated = true;
			}

			// The frame box rises from the origin by hole length plus gap plus diagram thickness,
			// 3.5 in the example above.
			Size3d uSize = new Size3d(this._frameWidth, this._diagramThickness + this._electrodeGap + this._holeLength , this._frameDepth);
			BoundingBox3d uBox = new BoundingBox3d(location, uSize);
			if (uBox != this._boundingBoxes[1])
			{
				this._boundingBoxes[1] = uBox;
				updated = true;
			}

			// OnChanged fires once even when both boxes changed, and not at all when the layout is
			// already current.
			if (updated)
			{
				this.OnChanged();
			}
		}


		/// <summary>
		/// Checking reference equality first makes two nulls equal; the casts to object keep the
		/// null tests from calling this operator again.
		/// </summary>
		public static bool operator == (EcpAcousticActuatorParameter left, EcpAcousticActuatorParameter right)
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

		public static bool operator != (EcpAcousticActuatorParameter left, EcpAcousticActuatorParameter right)
		{
			return !(left == right);
		}

		/// <summary>
		/// A new four-entry array is built on every read, so callers may alter the result without
		/// affecting later reads.
		/// </summary>
		public override GeometryAlignmentTableData[] AlignmentData
		{
			get
			{
				GeometryAlignmentTableData[] data = new GeometryAlignmentTableData[4];
				data[0] = new GeometryAlignmentTableData(EcpComponentType.AcousticActuator, 1, 1, 2, 2, ConfigurationNumberType.Single);
				data[1] = new GeometryAlignmentTableData(EcpComponentType.AcousticActuator, 1, 2, 0, 0, ConfigurationNumberType.None);
				data[2] = new GeometryAlignmentTableData(EcpComponentType.AcousticActuator, 1, 3, 1, 1, ConfigurationNumberType.Single);
				data[3] = new GeometryAlignmentTableData(EcpComponentType.AcousticActuator, 1, 4, 0, 0, ConfigurationNumberType.None);

				return data;
			}
		}

		/// <summary>
		/// This setter and the length and density setters after it reject negatives with
		/// ArgumentOutOfRangeException, accept zero, and skip OnChanged when the value is
		/// unchanged.
		/// </summary>
		public double ElectrodeGap
		{
			get
			{
				return this._electrodeGap;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._electrodeGap)
				{
					this._electrodeGap = value;
					this.OnChanged();
				}
			}
		}
		public double FrameDepth
		{
			get
			{
				return this._frameDepth;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._frameDepth)
				{
					this._frameDepth = value;
					this.OnChanged();
				}
			}
		}
		public double FrameWidth
		{
			get
			{
				return this._frameWidth;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._frameWidth)
				{
					this._frameWidth = value;
					this.OnChanged();
				}
			}
		}
		public double HoleLength
		{
			get
			{
				return this._holeLength;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._holeLength)
				{
					this._holeLength = value;
					this.OnChanged();
				}
			}
		}
		public double DiagramRadius
		{
			get
			{
				return this._diagramRadius;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._diagramRadius)
				{
					this._diagramRadius = value;
					this.OnChanged();
				}
			}
		}
		public double DiagramThickness
		{
			get
			{
				return this._diagramThickness;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._diagramThickness)
				{
					this._diagramThickness = value;
					this.OnChanged();
				}
			}
		}
		public double DiagramDensity
		{
			get
			{
				return this._diagramDensity;
			}
			set
			{
				if (value < 0.0d)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._diagramDensity)
				{
					this._diagramDensity = value;
					this.OnChanged();
				}
			}
		}
		/// <summary>
		/// Unlike the length and density setters, this one and the Young's modulus setter accept
		/// negative values.
		/// </summary>
		public double DiagramPoissonsRatio
		{
			get
			{
				return this._diagramPoissonsRatio;
			}
			set
			{
				if (value != this._diagramPoissonsRatio)
				{
					this._diagramPoissonsRatio = value;
					this.OnChanged();
				}
			}
		}
		public double DiagramYoungsModulus
		{
			get
			{
				return this._diagramYoungsModulus;
			}
			set
			{
				if (value != this._diagramYoungsModulus)
				{
					this._diagramYoungsModulus = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// Parse matches these strings case-sensitively and both string writers emit them, so
		/// changing one changes the text format in both directions.
		/// </summary>
		public sealed class ParameterTokens
		{
			public const string DiagramRadius = "Rd";
			public const string DiagramThickness = "ThiD";
			public const string ElectrodeGap = "Gap";
			public const string HoleLength = "Lh";
			public const string FrameWidth = "Lf";
			public const string FrameDepth = "ThiF";
			public const string DiagramYoungsModulus = "YoungD";
			public const string DiagramPoissonsRatio = "PoissonD";
			public const string DiagramDensity = "DensityD";

			public ParameterTokens(){}
		}
	}
}
