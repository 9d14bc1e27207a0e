/*
 * Parameters for a component built from two stacked plates of equal width and length: an upper and
 * a lower thickness, the gap between the plates, a density and a bias voltage. Parse reads the
 * key=value text form and converts lengths and density from the given unit orders into stored
 * state units, ToOrderString converts them back for output, and ToString writes the stored values
 * unchanged. Setters reject negative values and raise Changed but do not move the two bounding
 * boxes, so UpdateBounds must be called afterwards for Bounds, UpperBounds and LowerBounds to
 * match the dimensions.
 */
using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public sealed class EcpElectrostaticParallelMonotonyParameter : EcpComponentParameter
    {
        public EcpElectrostaticParallelMonotonyParameter()
            : base(EcpComponentType.ElectrostaticParallelMonotony)
        {
        }

        /// <summary>
        /// Builds a parameter from text such as "Thi1=1e+000, L=5e+000"; keys not in
        /// ParameterTokens are skipped, and fields missing from the text stay zero.
        /// </summary>
        public static EcpElectrostaticParallelMonotonyParameter Parse(string source,
            OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
        {
            string tmp = string.Empty;
            string tmp2 = string.Empty;

            #region パラメータデータの取り込みと初期化
            // Splitting on both space and '=' turns "L=5, W=2" into "L", "5,", "W", "2", so a
            // key is followed by its value, empty pieces from repeated separators are dropped, and
            // the trailing comma is left on the value.
            string[] strFields = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            // Stopping one short of the end ensures each key read has a value after it; a final
            // key with no value is ignored.
            int length = strFields.Length - 1;
            double data = 0;
            EcpElectrostaticParallelMonotonyParameter result =
                new EcpElectrostaticParallelMonotonyParameter();

            // Example: "Thi1=2 L=5" splits into four pieces, so length is 3; ptr 0 reads Thi1 with
            // piece 1, the inner increment and the loop step move ptr to 2, L is read with piece
            // 3, and ptr 4 ends the loop.
            for (int ptr = 0; ptr < length; ptr++)
            {
                tmp = strFields[ptr].Trim();

                if (tmp == string.Empty)
                    continue;

                // The pre-increment consumes the value, so the loop's own step lands on the next
                // key.
                tmp2 = strFields[++ptr].Trim();

                try
                {
                    switch (tmp)
                    {
                        // Density is converted with both the length and weight orders and the
                        // numbers -3 and 1, the same arguments ToOrderString passes to the reverse
                        // conversion.
                        case ParameterTokens.Density:

                            data = double.Parse(tmp2);
                            data =
                                DataStateManager.ConvertToStateUnit(
                                data,
                                lengthOrder,
                                weightOrder,
                                -3,
                                1);

                            result.Density = data;
                            break;
                        // The bias voltage is stored as written, with no unit conversion.
                        case ParameterTokens.BiasVolt:
                            data = double.Parse(tmp2);

                            result.BiasVolt = data;
                            break;
                        case ParameterTokens.Length:
                            data = double.Parse(tmp2);
                            data =
                                DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

                            result.Length = data;
                            break;
                        case ParameterTokens.GapWidth:
                            data = double.Parse(tmp2);
                            data =
                                DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

                            result.GapWidth = data;
                            break;
                        case ParameterTokens.UpperThickness:
                            data = double.Parse(tmp2);
                            data =
                                DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

                            result.UpperThickness = data;
                            break;
                        case ParameterTokens.LowerThickness:
                            data = double.Parse(tmp2);
                            data =
                                DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

                            result.LowerThickness = data;
                            break;
                        case ParameterTokens.Width:
                            data = double.Parse(tmp2);
                            data =
                                DataStateManager.ConvertToStateUnit(data, UnitType.Length, lengthOrder);

                            result.Width = data;
                            break;
                    }
                }
                catch
                {
                    // Any failure for this key, whether a parse error, a conversion error or a
                    // negative value rejected by a setter, is rethrown as EcpFormatErrorException
                    // with a message that begins with the key.
                    tmp2 = tmp;
                    tmp2 += "の記述形式に誤りがあります。";
                    throw new EcpFormatErrorException(tmp2);
                }
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Writes every box and field directly into the copy's fields, so no Changed event is
        /// raised; the component type comes from the constructor, and event subscribers are not
        /// carried over.
        /// </summary>
        public override EcpComponentParameter Copy()
        {
            EcpElectrostaticParallelMonotonyParameter copy = new EcpElectrostaticParallelMonotonyParameter();

            foreach (BoundingBox3d bounds in _boundingBoxes)
            {
                copy._boundingBoxes.Add(bounds);
            }

            copy._biasVolt = _biasVolt;
            copy._dataSeparator = _dataSeparator;
            copy._density = _density;
            copy._gapWidth = _gapWidth;
            copy._length = _length;
            copy._lowerThickness = _lowerThickness;
            copy._upperThickness = _upperThickness;
            copy._width = _width;
            return copy;
        }

        /// <summary>
        /// base.Equals already checks the runtime type and the boxes; the seven fields are then
        /// compared exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            if (!base.Equals(obj))
                return false;

            EcpElectrostaticParallelMonotonyParameter param
                = obj as EcpElectrostaticParallelMonotonyParameter;

            if (param._upperThickness != _upperThickness)
                return false;
            if (param._lowerThickness != _lowerThickness)
                return false;
            if (param._length != _length)
                return false;
            if (param._width != _width)
                return false;
            if (param._gapWidth != _gapWidth)
                return false;
            if (param._density != _density)
                return false;
            if (param._biasVolt != _biasVolt)
                return false;

            return true;
        }

        /// <summary>
        /// Combines the base hash with every field that Equals compares, so equal objects hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();

            hash = hash ^ _upperThickness.GetHashCode();
            hash = hash ^ _lowerThickness.GetHashCode();
            hash = hash ^ _length.GetHashCode();
            hash = hash ^ _width.GetHashCode();
            hash = hash ^ _gapWidth.GetHashCode();
            hash = hash ^ _density.GetHashCode();
            hash = hash ^ _biasVolt.GetHashCode();

            return hash;
        }

        /// <summary>
        /// Converts the stored lengths and density into the requested orders and writes them in the
        /// key=value form that Parse reads; weightOrder is used only for density, and timeOrder is
        /// not used.
        /// </summary>
        public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
        {
            double data1 = _upperThickness;
            double data2 = _lowerThickness;
            double data3 = _length;
            double data4 = _width;
            double data5 = _gapWidth;
            double data6 = _density;
            double data7 = _biasVolt;

            data1 = DataStateManager.ConvertFromStateUnit(data1, UnitType.Length, lengthOrder);
            data2 = DataStateManager.ConvertFromStateUnit(data2, UnitType.Length, lengthOrder);
            data3 = DataStateManager.ConvertFromStateUnit(data3, UnitType.Length, lengthOrder);
            data4 = DataStateManager.ConvertFromStateUnit(data4, UnitType.Length, lengthOrder);
            data5 = DataStateManager.ConvertFromStateUnit(data5, UnitType.Length, lengthOrder);
            data6 = DataStateManager.ConvertFromStateUnit(data6, lengthOrder, weightOrder, -3, 1);

            string result = string.Empty;

            result += ParameterTokens.UpperThickness + "=" + data1.ToString("e") + _dataSeparator;
            result += ParameterTokens.LowerThickness + "=" + data2.ToString("e") + _dataSeparator;
            result += ParameterTokens.Length + "=" + data3.ToString("e") + _dataSeparator;
            result += ParameterTokens.Width + "=" + data4.ToString("e") + _dataSeparator;
            result += ParameterTokens.GapWidth + "=" + data5.ToString("e") + _dataSeparator;
            result += ParameterTokens.Density + "=" + data6.ToString("e") + _dataSeparator;
            // The last field has no separator after it.
            result += ParameterTokens.BiasVolt + "=" + data7.ToString("e");

            return result;
        }

        /// <summary>
        /// Writes the stored state-unit values without conversion, in the same order and layout as
        /// ToOrderString.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;

            result += ParameterTokens.UpperThickness + "=" + _upperThickness.ToString("e") + _dataSeparator;
            result += ParameterTokens.LowerThickness + "=" + _lowerThickness.ToString("e") + _dataSeparator;
            result += ParameterTokens.Length + "=" + _length.ToString("e") + _dataSeparator;
            result += ParameterTokens.Width + "=" + _width.ToString("e") + _dataSeparator;
            result += ParameterTokens.GapWidth + "=" + _gapWidth.ToString("e") + _dataSeparator;
            result += ParameterTokens.Density + "=" + _density.ToString("e") + _dataSeparator;
            result += ParameterTokens.BiasVolt + "=" + _biasVolt.ToString("e");

            return result;
        }

        /// <summary>
        /// Reusing the lower box's minimum corner as the origin keeps the component where it is;
        /// without both boxes the plates are placed at the origin.
        /// </summary>
        public override void UpdateBounds()
        {
            if (_boundingBoxes.Count == 2)
                UpdateBounds(_boundingBoxes[1].MinLocation);
            else
                UpdateBounds(Point3d.Zero);
        }

        /// <summary>
        /// Rebuilds box 0 as the upper plate and box 1 as the lower plate, with location as the
        /// lower plate's minimum corner, and raises Changed only if either box actually changed.
        /// </summary>
        public override void UpdateBounds(Point3d location)
        {
            int count = _boundingBoxes.Count;
            bool isChanged = false;

            // Pads the list to two entries so both indexes exist; entries beyond the first two are
            // left as they are and still count toward Bounds.
            if (count < 2)
            {
                for (int i = count; i < 2; i++)
                {
                    _boundingBoxes.Add(BoundingBox3d.Empty);
                }
            }

            #region 上側
            // The upper plate starts above the lower plate plus the gap: with location (0,0,0),
            // lower thickness 2 and gap 1 it starts at Y = 3.
            Point3d tmpLocation = new Point3d(
                location.X,
                location.Y + _lowerThickness + _gapWidth,
                location.Z
                );

            // Width runs along X, thickness along Y and length along Z; with upper thickness 3,
            // width 10 and length 20 the upper box spans X 0 to 10, Y 3 to 6 and Z 0 to 20.
            Size3d tmpSize = new Size3d(_width, _upperThickness, _length);

            BoundingBox3d tmpBoundingBox = new BoundingBox3d(tmpLocation, tmpSize);

            if (tmpBoundingBox != _boundingBoxes[0])
            {
                _boundingBoxes[0] = tmpBoundingBox;
                isChanged = true;
            }
            #endregion

            #region 下側
            // The lower plate starts at location itself and uses the lower thickness; in the same
            // example it spans Y 0 to 2.
            tmpSize = new Size3d(_width, _lowerThickness, _length);

            tmpBoundingBox = new BoundingBox3d(
                location,
                tmpSize
                );

            if (tmpBoundingBox != _boundingBoxes[1])
            {
                _boundingBoxes[1] = tmpBoundingBox;
                isChanged = true;
            }
            #endregion

            if (isChanged)
            {
                OnChanged();
            }
        }

        /// <summary>
        /// This typed overload is chosen when both operands are statically this class; it follows
        /// the base operator and ends in the overridden Equals.
        /// </summary>
        public static bool operator ==(EcpElectrostaticParallelMonotonyParameter left,
            EcpElectrostaticParallelMonotonyParameter right)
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

        public static bool operator !=(EcpElectrostaticParallelMonotonyParameter left,
            EcpElectrostaticParallelMonotonyParameter right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Builds a new array of eight fixed rows on each read, so changing the returned array does
        /// not affect later reads; the rows form two groups of four, and the rows marked
        /// ConfigurationNumberType.None carry zeros in the two columns before it.
        /// </summary>
        public override GeometryAlignmentTableData[] AlignmentData
        {
            get
            {
                GeometryAlignmentTableData[] _data = new GeometryAlignmentTableData[8];
                _data[0] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 1, 1, 0, 0, ConfigurationNumberType.None);
                _data[1] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 1, 2, 3, 1, ConfigurationNumberType.Single);
                _data[2] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 1, 3, 1, 1, ConfigurationNumberType.Multi);
                _data[3] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 1, 4, 4, 1, ConfigurationNumberType.Single);
                _data[4] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 2, 1, 2, 2, ConfigurationNumberType.Multi);
                _data[5] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 2, 2, 5, 2, ConfigurationNumberType.Single);
                _data[6] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 2, 3, 0, 0, ConfigurationNumberType.None);
                _data[7] = new GeometryAlignmentTableData(
                    EcpComponentType.ElectrostaticParallelMonotony, 2, 4, 6, 2, ConfigurationNumberType.Single);

                return _data;
            }
        }

        public double BiasVolt
        {
            get { return _biasVolt; }
            set
            {
                // Negative values throw ArgumentOutOfRangeException, which Parse turns into a
                // format error; zero is allowed.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _biasVolt)
                {
                    _biasVolt = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// The value is kept in state units, the form Parse produces and ToOrderString converts
        /// from.
        /// </summary>
        public double Density
        {
            get { return _density; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _density)
                {
                    _density = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// A new gap moves the upper plate only once UpdateBounds runs again.
        /// </summary>
        public double GapWidth
        {
            get { return _gapWidth; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _gapWidth)
                {
                    _gapWidth = value;
                    OnChanged();
                }
            }
        }

        public double Length
        {
            get { return _length; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _length)
                {
                    _length = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Box 1 is the lower plate; Empty until UpdateBounds has created both boxes.
        /// </summary>
        public BoundingBox3d LowerBounds
        {
            get
            {
                if (_boundingBoxes == null || _boundingBoxes.Count < 2)
                    return BoundingBox3d.Empty;

                return _boundingBoxes[1];
            }
        }

        public double LowerThickness
        {
            get { return _lowerThickness; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _lowerThickness)
                {
                    _lowerThickness = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Box 0 is the upper plate, with the same Empty rule as LowerBounds.
        /// </summary>
        public BoundingBox3d UpperBounds
        {
            get
            {
                if (_boundingBoxes == null || _boundingBoxes.Count < 2)
                    return BoundingBox3d.Empty;

                return _boundingBoxes[0];
            }
        }

        public double UpperThickness
        {
            get { return _upperThickness; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _upperThickness)
                {
                    _upperThickness = value;
                    OnChanged();
                }
            }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                if (value != _width)
                {
                    _width = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Keys shared by Parse, ToString and ToOrderString, so changing one changes the text
        /// format in both directions.
        /// </summary>
        public sealed class ParameterTokens
        {
            public const string UpperThickness = "Thi1";
            public const string LowerThickness = "Thi2";
            public const string Length = "L";
            public const string Width = "W";
            public const string GapWidth = "Gap";
            public const string Density = "Density";
            public const string BiasVolt = "BiasVolt";
        }

        #region 各種パラメータ
        /// <summary>
        /// All values are in state units and start at zero.
        /// </summary>
        private double _upperThickness;
        private double _lowerThickness;
        private double _length;
        private double _width;
        private double _gapWidth;
        private double _density;
        private double _biasVolt;

        #endregion
    }
}
