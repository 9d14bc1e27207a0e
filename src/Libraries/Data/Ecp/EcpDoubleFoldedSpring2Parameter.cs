/*
 * Holds the dimensions and material values of a double folded spring and converts them to and from
 * a text of name=value entries. Parse reads the text in the given length, weight and time orders
 * and stores each value in state units through the property setters. ToOrderString converts the
 * values back to a chosen order, while ToString writes the stored values unchanged. Every setter
 * rejects negatives and raises OnChanged only on a real change. UpdateBounds sizes the first
 * bounding box from ThirdLength, SecondLength plus both tabs, and Thickness. No setter calls it,
 * so it must be run after edits for the box to follow.
 */
using System;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Data;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public sealed class EcpDoubleFoldedSpring2Parameter : EcpComponentParameter
    {
        private double _thickness;
        private double _youngsModulus;
        private double _density;
        /// <summary>
        /// Lengths L1, L2 and L3 in slots 0 to 2, in state units.
        /// </summary>
        private double[] _length = new double[3];
        /// <summary>
        /// Widths W1 and W2 in slots 0 and 1.
        /// </summary>
        private double[] _width = new double[2];
        /// <summary>
        /// Slot 0 is the upper tab (Tab1) and slot 1 the lower tab (Tab2).
        /// </summary>
        private double[] _tabLength = new double[2];
        
        public EcpDoubleFoldedSpring2Parameter()
            : base(EcpComponentType.DoubleFoldedSpring2)
        {
        }

        /// <summary>
        /// Splitting on spaces and '=' with empty entries removed turns "L1=2 W1 = 3" into L1, 2,
        /// W1, 3, so names and values alternate whatever the spacing. Each pass takes a name and
        /// consumes the next token as its value. Stopping at Length - 1 drops a trailing name that
        /// has no value. Unknown names are skipped together with their value, a repeated name keeps
        /// its last value, and names missing from the text keep zero.
        /// </summary>
        public static EcpDoubleFoldedSpring2Parameter Parse(
            string source,
            OrderType lengthOrder,
            OrderType weightOrder,
            OrderType timeOrder
            )
        {
            string name = string.Empty;
            string value = string.Empty;
            string[] nameValuePairs = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            int count = nameValuePairs.Length - 1;
            double number = 0;
            EcpDoubleFoldedSpring2Parameter param =
                new EcpDoubleFoldedSpring2Parameter();

            for (int i = 0 ; i < count ; i++)
            {
                name = nameValuePairs[i].Trim();
                if (string.Empty == name)
                {
                    continue;
                }
                value = nameValuePairs[++i].Trim();

                try
                {
                    switch (name)
                    {
                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.Density:
                            // Exponents -3 and 1 for length and weight give the dimension of a
                            // density.
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number,
                                lengthOrder, weightOrder,
                                -3, 1);
                            param.Density = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.L1:
                            number = double.Parse(value);
                            // Plain lengths convert with UnitType.Length and the length order
                            // alone.
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.FirstLength = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.L2:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.SecondLength = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.L3:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.ThirdLength = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.Tab1:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.UpperTabLength = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.Tab2:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.LowerTabLength = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.Thickness:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.Thickness = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.W1:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.FirstWidth = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.W2:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(
                                number,
                                UnitType.Length, lengthOrder
                            );
                            param.SecondWidth = number;
                            break;

                        case EcpDoubleFoldedSpring2Parameter.ParameterTokens.YoungsModulus:
                            number = double.Parse(value);
                            // Exponents -1, 1 and -2 for length, weight and time give the
                            // dimension of a pressure.
                            number = DataStateManager.ConvertToStateUnit(number,
                            lengthOrder, weightOrder, timeOrder,
                            -1, 1, -2
                            );
                            param.YoungsModulus = number;
                            break;
                    }
                }
                catch
                {
                    string message = name;
                    message += "の記述形式に誤りがあります。";
                    throw new EcpFormatErrorException(message);
                }
            }
            return param;
        }

        /// <summary>
        /// Entry names used both for parsing and for writing, so changing one changes the accepted
        /// format and the produced format together.
        /// </summary>
        public sealed class ParameterTokens
        {
            public const string L1 = "L1";
            public const string L2 = "L2";
            public const string L3 = "L3";
            public const string W1 = "W1";
            public const string W2 = "W2";
            public const string Thickness = "Thi";
            public const string Tab1 = "Tab1";
            public const string Tab2 = "Tab2";
            public const string YoungsModulus = "Young";
            public const string Density = "Density";
        }

        /// <summary>
        /// The copy is built field by field, and array elements go into the new object's own
        /// arrays, so source and copy never share them. Fields are written directly rather than
        /// through the setters, so making the copy raises no OnChanged.
        /// </summary>
        public override EcpComponentParameter Copy()
        {
            EcpDoubleFoldedSpring2Parameter p = new EcpDoubleFoldedSpring2Parameter();
            foreach(BoundingBox3d b in _boundingBoxes)
            {
                p._boundingBoxes.Add(b);
            }
            p._dataSeparator = _dataSeparator;
            p._density = _density;
            p._length[0] = _length[0];
            p._length[1] = _length[1];
            p._length[2] = _length[2];
            p._tabLength[0] = _tabLength[0];
            p._tabLength[1] = _tabLength[1];
            p._thickness = _thickness;
            p._width[0] = _width[0];
            p._width[1] = _width[1];
            p._youngsModulus = _youngsModulus;
            return p;
        }

        /// <summary>
        /// Equality needs the same runtime type, base equality and exact equality of all ten
        /// values; a subtype or base instance never matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(null, obj)) { return false; }
            if (obj.GetType() != this.GetType()) { return false; }
            if (!base.Equals(obj)) { return false; }

            EcpDoubleFoldedSpring2Parameter p = (EcpDoubleFoldedSpring2Parameter)obj;

            if (p._length[0] != _length[0]) { return false; }
            if (p._length[1] != _length[1]) { return false; }
            if (p._length[2] != _length[2]) { return false; }
            if (p._width[0] != _width[0]) { return false; }
            if (p._width[1] != _width[1]) { return false; }
            if (p._tabLength[0] != _tabLength[0]) { return false; }
            if (p._tabLength[1] != _tabLength[1]) { return false; }
            if (p._thickness != _thickness) { return false; }
            if (p._youngsModulus != _youngsModulus) { return false; }
            if (p._density != _density) { return false; }
            return true;
        }

        /// <summary>
        /// XORs the base hash with each value's hash, so objects equal under Equals get equal
        /// hashes as long as the base hash agrees with base.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode ^= _length[0].GetHashCode();
            hashCode ^= _length[1].GetHashCode();
            hashCode ^= _length[2].GetHashCode();
            hashCode ^= _tabLength[0].GetHashCode();
            hashCode ^= _tabLength[1].GetHashCode();
            hashCode ^= _thickness.GetHashCode();
            hashCode ^= _width[0].GetHashCode();
            hashCode ^= _width[1].GetHashCode();
            hashCode ^= _youngsModulus.GetHashCode();
            hashCode ^= _density.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Works on local copies so the stored values stay in state units. Each value is converted
        /// with the same exponents Parse uses.
        /// </summary>
        public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
        {
            double[] l = new double[3] { _length[0], _length[1], _length[2] };
            double[] w = new double[2] { _width[0], _width[1] };
            double[] t = new double[2] { _tabLength[0], _tabLength[1] };
            double h = _thickness;
            double y = _youngsModulus;
            double d = _density;
            int i;

            for (i = 0 ; i < 3 ; i++)
            {
                l[i] = DataStateManager.ConvertFromStateUnit(l[i], UnitType.Length, lengthOrder);
            }

            for (i = 0 ; i < 2 ; i++)
            {
                w[i] = DataStateManager.ConvertFromStateUnit(w[i], UnitType.Length, lengthOrder);
            }

            for (i = 0 ; i < 2 ; i++)
            {
                t[i] = DataStateManager.ConvertFromStateUnit(t[i], UnitType.Length, lengthOrder);
            }

            h = DataStateManager.ConvertFromStateUnit(h, UnitType.Length, lengthOrder);
            y = DataStateManager.ConvertFromStateUnit(y,
                lengthOrder, weightOrder, timeOrder,
                -1, 1, -2
                );
            d = DataStateManager.ConvertFromStateUnit(d,
                lengthOrder, weightOrder,
                -3, 1
                );

            // Entries follow the token order from L1 to Density, with _dataSeparator between them
            // and none after the last. The "e" format keeps six digits after the point, so text
            // read back by Parse holds about seven significant digits. Both this formatting and
            // double.Parse follow the current culture.
            string src = string.Empty;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.L1 + "=" + l[0].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.L2 + "=" + l[1].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.L3 + "=" + l[2].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.W1 + "=" + w[0].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.W2 + "=" + w[1].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Thickness + "=" + h.ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Tab1 + "=" + t[0].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Tab2 + "=" + t[1].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.YoungsModulus + "=" + y.ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Density + "=" + d.ToString("e");
            return src;
        }

        /// <summary>
        /// Same layout as ToOrderString, but the stored state-unit values are written without
        /// conversion.
        /// </summary>
        public override string ToString()
        {
            string src = string.Empty;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.L1 + "=" + _length[0].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.L2 + "=" + _length[1].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.L3 + "=" + _length[2].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.W1 + "=" + _width[0].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.W2 + "=" + _width[1].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Thickness + "=" + _thickness.ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Tab1 + "=" + _tabLength[0].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Tab2 + "=" + _tabLength[1].ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.YoungsModulus + "=" + _youngsModulus.ToString("e") + _dataSeparator;
            src += EcpDoubleFoldedSpring2Parameter.ParameterTokens.Density + "=" + _density.ToString("e");
            return src;
        }

        /// <summary>
        /// With exactly one box, its minimum corner is kept as the location; with none or more than
        /// one, the box is rebuilt at the origin.
        /// </summary>
        public override void UpdateBounds()
        {
            if (_boundingBoxes.Count == 1)
            {
                UpdateBounds(_boundingBoxes[0].MinLocation);
            }
            else
            {
                UpdateBounds(Point3d.Zero);
            }
        }

        /// <summary>
        /// An empty box is added first when there is none, so index 0 exists. The size is
        /// ThirdLength by SecondLength plus both tabs by Thickness: L3 100, L2 50, tabs 10 and 5
        /// and thickness 2 give 100 × 65 × 2.
        /// </summary>
        public override void UpdateBounds(Point3d location)
        {
            int i = _boundingBoxes.Count;

            if (i < 1)
            {
                _boundingBoxes.Add(BoundingBox3d.Empty);
            }

            Size3d size = new Size3d(
                _length[2],
                _length[1] + _tabLength[0] + _tabLength[1],
                _thickness
                );
            BoundingBox3d b = new BoundingBox3d(location, size);

            // Only box 0 is replaced, and OnChanged is raised only when the new box differs.
            if (b != _boundingBoxes[0])
            {
                _boundingBoxes[0] = b;
                this.OnChanged();
            }
        }

        /// <summary>
        /// Two references to one object, or two nulls, are equal; exactly one null is unequal;
        /// otherwise Equals decides.
        /// </summary>
        public static bool operator ==(EcpDoubleFoldedSpring2Parameter left, EcpDoubleFoldedSpring2Parameter right)
        {
            if (Object.ReferenceEquals(left, right))
            {
                return true;
            }
            if (((object)left == null) || ((object)right == null))
            {
                return false;
            }
            return left.Equals(right);
        }

        public static bool operator !=(EcpDoubleFoldedSpring2Parameter left, EcpDoubleFoldedSpring2Parameter right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Each read builds a new four-row array for this component type, so changes a caller makes
        /// do not reach later reads.
        /// </summary>
        public override GeometryAlignmentTableData[] AlignmentData
        {
            get
            {
                GeometryAlignmentTableData[] alignments =  new GeometryAlignmentTableData[4]
                {
                    new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring2, 1, 1, 2, 2,
                        ConfigurationNumberType.Single),
                    new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring2, 1, 2, 0, 0,
                        ConfigurationNumberType.None),
                    new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring2, 1, 3, 1, 1,
                        ConfigurationNumberType.Single),
                    new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring2, 1, 4, 0, 0,
                        ConfigurationNumberType.None)
                };
                return alignments;
            }
        }

        /// <summary>
        /// Density in state units, from the Density token. Like every setter here, it throws
        /// ArgumentOutOfRangeException below zero.
        /// </summary>
        public double Density
        {
            get
            {
                return _density;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                // An equal value returns without raising OnChanged, so repeated sets send no
                // change notice.
                if (value != _density)
                {
                    _density = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// L1 in slot 0 of the lengths; it plays no part in the size UpdateBounds computes.
        /// </summary>
        public double FirstLength
        {
            get
            {
                return _length[0];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _length[0])
                {
                    _length[0] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// W1 in slot 0 of the widths; neither width enters UpdateBounds.
        /// </summary>
        public double FirstWidth
        {
            get
            {
                return _width[0];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _width[0])
                {
                    _width[0] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// Tab2 in slot 1 of the tab lengths; it is added to SecondLength for the Y size of the
        /// bounds.
        /// </summary>
        public double LowerTabLength
        {
            get
            {
                return _tabLength[1];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _tabLength[1])
                {
                    _tabLength[1] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// L2 in slot 1 of the lengths; together with both tabs it gives the Y size of the bounds.
        /// </summary>
        public double SecondLength
        {
            get
            {
                return _length[1];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _length[1])
                {
                    _length[1] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// W2 in slot 1 of the widths, read and written under the W2 token.
        /// </summary>
        public double SecondWidth
        {
            get
            {
                return _width[1];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _width[1])
                {
                    _width[1] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// Thickness, under the Thi token, is the Z size of the bounding box.
        /// </summary>
        public double Thickness
        {
            get
            {
                return _thickness;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _thickness)
                {
                    _thickness = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// L3 in slot 2 of the lengths; it is the X size of the bounding box.
        /// </summary>
        public double ThirdLength
        {
            get
            {
                return _length[2];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _length[2])
                {
                    _length[2] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// Tab1 in slot 0 of the tab lengths; it is also added into the Y size of the bounds.
        /// </summary>
        public double UpperTabLength
        {
            get
            {
                return _tabLength[0];
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _tabLength[0])
                {
                    _tabLength[0] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// Young's modulus in state units, under the Young token.
        /// </summary>
        public double YoungsModulus
        {
            get
            {
                return _youngsModulus;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != _youngsModulus)
                {
                    _youngsModulus = value;
                    this.OnChanged();
                }
            }
        }
    }
}
