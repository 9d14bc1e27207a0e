/*
 * Holds the nine shape and material values of a two-layer piezoelectric driving beam and moves
 * them between text and stored form. The values are width, length, a thickness, Young's modulus
 * and density for each layer, and one piezoelectric constant. Parse reads "token=value" pairs and
 * converts each number into stored units through DataStateManager. ToOrderString applies the
 * matching inverse conversion with the same arguments per field, while ToString writes stored
 * values untouched. Property setters validate and call OnChanged, but the two bounding boxes are
 * rebuilt only by UpdateBounds, so callers must call it after changing dimensions.
 */
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public sealed class EcpPiezoelectricDrivingBeamParameter : EcpComponentParameter
    {
        #region 定数
        /// <summary>
        /// Token names shared by Parse, ToString and ToOrderString. Renaming one changes both the
        /// input that is accepted and the output that is written.
        /// </summary>
        public sealed class ParameterTokens
        {
            public const string Width = "W";
            public const string Length = "L";
            public const string FirstLayerThickness = "Thi1";
            public const string SecondLayerThickness = "Thi2";
            public const string FirstLayerYoungsModulus = "Young1";
            public const string SecondLayerYoungsModulus = "Young2";
            public const string FirstLayerDensity = "Density1";
            public const string SecondLayerDensity = "Density2";
            public const string PiezoelectricConstant = "D31";

            public ParameterTokens() { }
        }
        #endregion

        #region フィールド
        double _width;
        double _length;
        double _firstLayerThickness;
        double _secondLayerThickness;
        double _firstLayerYoungsModulus;
        double _secondLayerYoungsModulus;
        double _firstLayerDensity;
        double _secondLayerDensity;
        double _piezoelectricConstant;
        #endregion

        #region コンストラクタ
        public EcpPiezoelectricDrivingBeamParameter() : base(EcpComponentType.PiezoelectricDrivingBeam) { }
        #endregion

        #region 静的メソッド
        public static EcpPiezoelectricDrivingBeamParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
        {
            string bufferToken = string.Empty;
            string stringValue = string.Empty;
            // Splitting on spaces and '=' turns "W=1.0 L=2.0" into the flat list W, 1.0, L, 2.0,
            // so each name is followed by its value. RemoveEmptyEntries drops the gaps left by
            // repeated spaces or " = ".
            string[] tokens = source.Split(new char[] { ' ', '=' }, System.StringSplitOptions.RemoveEmptyEntries);
            // The loop stops one short of the last token so that tokens[++i] always exists. For
            // four tokens it visits i = 0 and i = 2, and with an odd count the trailing name has
            // no value and is ignored.
            int tokenLength = tokens.Length - 1;
            double doubleValue = 0;
            EcpPiezoelectricDrivingBeamParameter parameter = new EcpPiezoelectricDrivingBeamParameter();
            for (int i = 0; i < tokenLength; i++)
            {
                bufferToken = tokens[i].Trim();
                if (bufferToken == string.Empty)
                {
                    continue;
                }

                // Advances i past the value, so the next pass starts at the next name.
                stringValue = tokens[++i].Trim();
                try
                {
                    // An unrecognized name matches no case, so its value is consumed and discarded
                    // without error, and a name given twice keeps the later value. Width, length
                    // and thicknesses convert as lengths, and moduli and densities use the
                    // combined conversions. The piezoelectric constant is stored as parsed.
                    // double.Parse uses the current culture, so the accepted decimal mark depends
                    // on it.
                    switch (bufferToken)
                    {
                        case ParameterTokens.Width:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, UnitType.Length, lengthOrder);
                            parameter.Width = doubleValue;
                            break;

                        case ParameterTokens.Length:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, UnitType.Length, lengthOrder);
                            parameter.Length = doubleValue;
                            break;

                        case ParameterTokens.FirstLayerThickness:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, UnitType.Length, lengthOrder);
                            parameter.FirstLayerThickness = doubleValue;
                            break;

                        case ParameterTokens.SecondLayerThickness:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, UnitType.Length, lengthOrder);
                            parameter.SecondLayerThickness = doubleValue;
                            break;

                        case ParameterTokens.FirstLayerYoungsModulus:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
                            parameter.FirstLayerYoungsModulus = doubleValue;
                            break;

                        case ParameterTokens.SecondLayerYoungsModulus:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
                            parameter.SecondLayerYoungsModulus = doubleValue;
                            break;

                        case ParameterTokens.FirstLayerDensity:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, lengthOrder, weightOrder, -3, 1);
                            parameter.FirstLayerDensity = doubleValue;
                            break;

                        case ParameterTokens.SecondLayerDensity:
                            doubleValue = double.Parse(stringValue);
                            doubleValue = DataStateManager.ConvertToStateUnit(doubleValue, lengthOrder, weightOrder, -3, 1);
                            parameter.SecondLayerDensity = doubleValue;
                            break;

                        case ParameterTokens.PiezoelectricConstant:
                            doubleValue = double.Parse(stringValue);
                            parameter.PiezoelectricConstant = doubleValue;
                            break;
                    }
                }
                catch
                {
                    // Any failure inside the switch is rethrown as EcpFormatErrorException, whose
                    // message starts with the offending token name. This covers a non-numeric
                    // value, a failed conversion and a negative value rejected by a property
                    // setter. The original exception is not attached.
                    string message = bufferToken;
                    message += "の記述形式に誤りがあります。";
                    throw new EcpFormatErrorException(message);
                }
            }
            return parameter;
        }
        #endregion

        #region インスタンスメソッド
        /// <summary>
        /// Writes the fields directly, so setter validation and OnChanged are skipped. It also
        /// copies the data separator so the copy formats like the source. Each bounding box of the
        /// source is added to the new instance's own list.
        /// </summary>
        public override EcpComponentParameter Copy()
        {
            EcpPiezoelectricDrivingBeamParameter newParameter = new EcpPiezoelectricDrivingBeamParameter();
            foreach (BoundingBox3d box in _boundingBoxes)
            {
                newParameter._boundingBoxes.Add(box);
            }
            newParameter._dataSeparator = _dataSeparator;
            newParameter._firstLayerDensity = _firstLayerDensity;
            newParameter._firstLayerThickness = _firstLayerThickness;
            newParameter._firstLayerYoungsModulus = _firstLayerYoungsModulus;
            newParameter._length = _length;
            newParameter._piezoelectricConstant = _piezoelectricConstant;
            newParameter._secondLayerDensity = _secondLayerDensity;
            newParameter._secondLayerThickness = _secondLayerThickness;
            newParameter._secondLayerYoungsModulus = _secondLayerYoungsModulus;
            newParameter._width = _width;
            return newParameter;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact runtime type and defers to base.Equals for shared state. It then
            // compares the nine fields with exact double equality, so values that differ only by
            // rounding are unequal.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            if (!base.Equals(obj))
            {
                return false;
            }

            EcpPiezoelectricDrivingBeamParameter target = obj as EcpPiezoelectricDrivingBeamParameter;
            if (target._width != _width)
            {
                return false;
            }
            if (target._length != _length)
            {
                return false;
            }
            if (target._firstLayerThickness != _firstLayerThickness)
            {
                return false;
            }
            if (target._secondLayerThickness != _secondLayerThickness)
            {
                return false;
            }
            if (target._firstLayerYoungsModulus != _firstLayerYoungsModulus)
            {
                return false;
            }
            if (target._secondLayerYoungsModulus != _secondLayerYoungsModulus)
            {
                return false;
            }
            if (target._firstLayerDensity != _firstLayerDensity)
            {
                return false;
            }
            if (target._secondLayerDensity != _secondLayerDensity)
            {
                return false;
            }
            if (target._piezoelectricConstant != _piezoelectricConstant)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Starts from the base hash and XORs in each field's hash. Objects that Equals treats
            // as equal therefore hash alike, as long as base.GetHashCode agrees with base.Equals.
            int hash = base.GetHashCode();
            hash ^= _width.GetHashCode();
            hash ^= _length.GetHashCode();
            hash ^= _firstLayerThickness.GetHashCode();
            hash ^= _secondLayerThickness.GetHashCode();
            hash ^= _firstLayerYoungsModulus.GetHashCode();
            hash ^= _secondLayerYoungsModulus.GetHashCode();
            hash ^= _firstLayerDensity.GetHashCode();
            hash ^= _secondLayerDensity.GetHashCode();
            hash ^= _piezoelectricConstant.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Converts local copies of the stored values into the requested orders and leaves the
        /// fields unchanged. Each conversion mirrors the matching Parse case with the same
        /// arguments.
        /// </summary>
        public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
        {
            double width = _width;
            double length = _length;
            double firstLayerThickness = _firstLayerThickness;
            double secondLayerThickness = _secondLayerThickness;
            double firstLayerYoungsModulus = _firstLayerYoungsModulus;
            double secondLayerYoungsModulus = _secondLayerYoungsModulus;
            double firstLayerDensity = _firstLayerDensity;
            double secondLayerDensity = _secondLayerDensity;
            double piezoelectricConstant = _piezoelectricConstant;
            width = DataStateManager.ConvertFromStateUnit(width, UnitType.Length, lengthOrder);
            length = DataStateManager.ConvertFromStateUnit(length, UnitType.Length, lengthOrder);
            firstLayerThickness = DataStateManager.ConvertFromStateUnit(firstLayerThickness, UnitType.Length, lengthOrder);
            secondLayerThickness = DataStateManager.ConvertFromStateUnit(secondLayerThickness, UnitType.Length, lengthOrder);
            firstLayerYoungsModulus = DataStateManager.ConvertFromStateUnit(firstLayerYoungsModulus, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
            secondLayerYoungsModulus = DataStateManager.ConvertFromStateUnit(secondLayerYoungsModulus, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
            firstLayerDensity = DataStateManager.ConvertFromStateUnit(firstLayerDensity, lengthOrder, weightOrder, -3, 1);
            secondLayerDensity = DataStateManager.ConvertFromStateUnit(secondLayerDensity, lengthOrder, weightOrder, -3, 1);

            // Entries are joined by _dataSeparator, with none after the last. The "e" format gives
            // six decimals, e.g. 0.0015 becomes "1.500000e-003". The piezoelectric constant is
            // written unconverted, just as Parse stores it.
            string convertedString = string.Empty;
            convertedString = convertedString + ParameterTokens.Width + "=" + width.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.Length + "=" + length.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.FirstLayerThickness + "=" + firstLayerThickness.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.SecondLayerThickness + "=" + secondLayerThickness.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.FirstLayerYoungsModulus + "=" + firstLayerYoungsModulus.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.SecondLayerYoungsModulus + "=" + secondLayerYoungsModulus.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.FirstLayerDensity + "=" + firstLayerDensity.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.SecondLayerDensity + "=" + secondLayerDensity.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.PiezoelectricConstant + "=" + piezoelectricConstant.ToString("e");

            return convertedString;
        }

        /// <summary>
        /// Same layout as ToOrderString but without unit conversion, so the numbers are in the
        /// stored unit system.
        /// </summary>
        public override string ToString()
        {
            string convertedString = string.Empty;
            convertedString = convertedString + ParameterTokens.Width + "=" + _width.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.Length + "=" + _length.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.FirstLayerThickness + "=" + _firstLayerThickness.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.SecondLayerThickness + "=" + _secondLayerThickness.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.FirstLayerYoungsModulus + "=" + _firstLayerYoungsModulus.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.SecondLayerYoungsModulus + "=" + _secondLayerYoungsModulus.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.FirstLayerDensity + "=" + _firstLayerDensity.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.SecondLayerDensity + "=" + _secondLayerDensity.ToString("e") + _dataSeparator;
            convertedString = convertedString + ParameterTokens.PiezoelectricConstant + "=" + _piezoelectricConstant.ToString("e");

            return convertedString;
        }

        /// <summary>
        /// With exactly two boxes, rebuilds them anchored at the second box's minimum corner,
        /// keeping the beam where it is while refreshing sizes from the current dimensions. With
        /// any other count it anchors at the origin.
        /// </summary>
        public override void UpdateBounds()
        {
            if (_boundingBoxes.Count == 2)
            {
                UpdateBounds(_boundingBoxes[1].MinLocation);
            }
            else
            {
                UpdateBounds(Point3d.Zero);
            }
        }

        /// <summary>
        /// Pads the list to two entries with BoundingBox3d.Empty so that indices 0 and 1 exist.
        /// Entries past index 1 are left as they are.
        /// </summary>
        public override void UpdateBounds(Point3d location)
        {
            int count = _boundingBoxes.Count;
            bool changed = false;
            if (count < 2)
            {
                for (int i = count; i < 2; i++)
                {
                    _boundingBoxes.Add(BoundingBox3d.Empty);
                }
            }

            // Box 1 is the second layer, starting at location, and box 0, the first layer, starts
            // higher in Y by the second layer's thickness. With location (0,0,0), length 10, width
            // 3, first thickness 1 and second thickness 2, box 1 starts at (0,0,0) with size
            // 10×2×3. Box 0 starts at (0,2,0) with size 10×1×3.
            Point3d firstLocation = new Point3d(location.X, location.Y + _secondLayerThickness, location.Z);
            Size3d size = new Size3d(_length, _firstLayerThickness, _width);
            BoundingBox3d box = new BoundingBox3d(firstLocation, size);
            if (box != _boundingBoxes[0])
            {
                _boundingBoxes[0] = box;
                changed = true;
            }

            size = new Size3d(_length, _secondLayerThickness, _width);
            box = new BoundingBox3d(location, size);
            if (box != _boundingBoxes[1])
            {
                _boundingBoxes[1] = box;
                changed = true;
            }

            // Raises OnChanged at most once per call, and only when a box actually differs, so
            // repeated calls with unchanged dimensions raise nothing.
            if (changed)
            {
                OnChanged();
            }
        }

        /// <summary>
        /// The reference check first makes two nulls equal. Casting to object in the null test
        /// avoids calling this operator recursively.
        /// </summary>
        public static bool operator ==(EcpPiezoelectricDrivingBeamParameter left, EcpPiezoelectricDrivingBeamParameter right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            if ((null == (object)left) || (null == (object)right))
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(EcpPiezoelectricDrivingBeamParameter left, EcpPiezoelectricDrivingBeamParameter right)
        {
            return !(left == right);
        }
        #endregion

        #region インスタンスプロパティ
        /// <summary>
        /// Builds a new array on each read. It describes box 1 with boundaries 1 to 4: boundaries 2
        /// and 4 get alignment and node numbers 1 and 2 with ConfigurationNumberType.Single, while
        /// 1 and 3 carry zeros and None. Arguments follow the order component type, box, boundary,
        /// alignment, node, configuration type.
        /// </summary>
        public override GeometryAlignmentTableData[] AlignmentData
        {
            get
            {
                GeometryAlignmentTableData[] data = new GeometryAlignmentTableData[4];
                data[0] = new GeometryAlignmentTableData(EcpComponentType.PiezoelectricDrivingBeam, 1, 1, 0, 0, ConfigurationNumberType.None);
                data[1] = new GeometryAlignmentTableData(EcpComponentType.PiezoelectricDrivingBeam, 1, 2, 1, 1, ConfigurationNumberType.Single);
                data[2] = new GeometryAlignmentTableData(EcpComponentType.PiezoelectricDrivingBeam, 1, 3, 0, 0, ConfigurationNumberType.None);
                data[3] = new GeometryAlignmentTableData(EcpComponentType.PiezoelectricDrivingBeam, 1, 4, 2, 2, ConfigurationNumberType.Single);
                return data;
            }
        }

        /// <summary>
        /// Each dimension and material setter rejects negatives with ArgumentOutOfRangeException,
        /// accepts zero, and calls OnChanged only when the value actually changes. Bounding boxes
        /// are not rebuilt here.
        /// </summary>
        public double FirstLayerDensity
        {
            get
            {
                return _firstLayerDensity;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _firstLayerDensity)
                {
                    _firstLayerDensity = value;
                    OnChanged();
                }
            }
        }

        public double FirstLayerThickness
        {
            get
            {
                return _firstLayerThickness;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _firstLayerThickness)
                {
                    _firstLayerThickness = value;
                    OnChanged();
                }
            }
        }

        public double FirstLayerYoungsModulus
        {
            get
            {
                return _firstLayerYoungsModulus;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _firstLayerYoungsModulus)
                {
                    _firstLayerYoungsModulus = value;
                    OnChanged();
                }
            }
        }

        public double Length
        {
            get
            {
                return _length;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _length)
                {
                    _length = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the other values, the piezoelectric constant has no sign check, so negative
        /// values are stored.
        /// </summary>
        public double PiezoelectricConstant
        {
            get
            {
                return _piezoelectricConstant;
            }
            set
            {
                if (value != _piezoelectricConstant)
                {
                    _piezoelectricConstant = value;
                    OnChanged();
                }
            }
        }

        public double SecondLayerDensity
        {
            get
            {
                return _secondLayerDensity;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _secondLayerDensity)
                {
                    _secondLayerDensity = value;
                    OnChanged();
                }
            }
        }

        public double SecondLayerThickness
        {
            get
            {
                return _secondLayerThickness;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _secondLayerThickness)
                {
                    _secondLayerThickness = value;
                    OnChanged();
                }
            }
        }

        public double SecondLayerYoungsModulus
        {
            get
            {
                return _secondLayerYoungsModulus;
            }
            set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _secondLayerYoungsModulus)
                {
                    _secondLayerYoungsModulus = value;
                    OnChanged();
                }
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
                    throw new System.ArgumentOutOfRangeException();
                }

                if (value != _width)
                {
                    _width = value;
                    OnChanged();
                }
            }
        }
        #endregion
    }
}
