/*
 * Holds the nineteen dimensional, material and field values of a magnetically driven beam
 * component, turns them into and out of key/value text, and derives three bounding boxes from
 * them. Parse reads space- or '='-separated pairs, scales each recognized quantity from the
 * caller's length, weight and time orders into stored units through DataStateManager, and assigns
 * it through the validating setters. ToOrderString runs the reverse conversion and writes every
 * key in a fixed order, while ToString writes the stored values unconverted. The setters and
 * UpdateBounds call the base class's OnChanged only when something actually changed. Copy, Equals
 * and GetHashCode each handle all nineteen fields plus base-class state, so a new field belongs in
 * all of them as well as in Parse and both writers.
 */
namespace Obmenix.Mems.Libraries.Data.Ecp {
    using System;
    using Obmenix.Mems.Libraries.Geometry.Geometry3D;

    /// <summary>
    /// 磁力型駆動片のパラメータを表します。
    /// </summary>
    public sealed class EcpMagneticDrivingBeamParameter : EcpComponentParameter {
        /// <summary>
        /// Every value starts at 0.0, and Parse leaves that value for any key the text omits.
        /// Values are kept in the units DataStateManager.ConvertToStateUnit produces, not in the
        /// caller's units.
        /// </summary>
        private double _cantileverWidth = 0.0;
        private double _cantileverLength = 0.0;
        private double _cantileverFirstLayerThickness = 0.0;
        private double _cantileverSecondLayerThickness = 0.0;
        private double _cantileverHeight = 0.0;
        private double _coilLength = 0.0;
        private double _coilWidth = 0.0;
        private double _coilLineWidth = 0.0;
        private double _coilLineThickness = 0.0;
        private double _coilFrontPosition = 0.0;
        private double _coilFirstLength = 0.0;
        private double _coilSecondLength = 0.0;
        private double _coilThirdLength = 0.0;
        private double _firstLayerYoungsModulus = 0.0;
        private double _secondLayerYoungsModulus = 0.0;
        private double _firstLayerDensity = 0.0;
        private double _secondLayerDensity = 0.0;
        private double _magneticFluxDensity = 0.0;
        private double _resistivity = 0.0;


        /// <summary>
        /// EcpMagneticDrivingBeamParameter クラスの新しいインスタンスを初期化します。
        /// </summary>
        public EcpMagneticDrivingBeamParameter()
            : base(EcpComponentType.MagneticDrivingBeam) {
        }

        #region Properties 

        /// <summary>
        /// 配置・結線情報を取得します。
        /// </summary>
        public override GeometryAlignmentTableData[] AlignmentData {
            get {
                // A new four-entry array is built on every read, so a caller that changes the
                // returned array does not affect later reads. Each entry pairs this component type
                // and FixedGeometry with one target division: inner, line, electrode pad and cap.
                GeometryAlignmentTableData[] data = new GeometryAlignmentTableData[4];

                data[0] = new GeometryAlignmentTableData(
                    EcpComponentType.MagneticDrivingBeam,
                    GeometryDivisionStatus.FixedGeometry,
                    GeometryDivisionStatus.ComponentInner,
                    0,
                    0,
                    ConfigurationNumberType.None);
                data[1] = new GeometryAlignmentTableData(
                    EcpComponentType.MagneticDrivingBeam,
                    GeometryDivisionStatus.FixedGeometry,
                    GeometryDivisionStatus.ComponentLine,
                    0,
                    0,
                    ConfigurationNumberType.None);
                // Only the electrode-pad entry passes 1 for both numeric arguments and
                // ConfigurationNumberType.Multi; the other three entries pass 0, 0 and None.
                data[2] = new GeometryAlignmentTableData(
                    EcpComponentType.MagneticDrivingBeam,
                    GeometryDivisionStatus.FixedGeometry,
                    GeometryDivisionStatus.ElectrodePad,
                    1,
                    1,
                    ConfigurationNumberType.Multi);
                data[3] = new GeometryAlignmentTableData(
                    EcpComponentType.MagneticDrivingBeam,
                    GeometryDivisionStatus.FixedGeometry,
                    GeometryDivisionStatus.ComponentCap,
                    0,
                    0,
                    ConfigurationNumberType.None);

                return data;
            }
        }

        /// <summary>
        /// 梁のカンチレバーの長さ(単位：m)を取得または設定します。
        /// </summary>
        public double CantileverLength {
            // UpdateBounds adds this value to the Y extent of both layer boxes, together with
            // three times CoilSecondLength.
            get { return _cantileverLength; }
            set {
                // Zero is accepted and negatives throw. NaN passes this test because every
                // comparison with NaN is false. When Parse triggers the throw, it turns the
                // exception into an EcpFormatErrorException that names the key.
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                // The inequality test stops a repeated assignment of the same value from raising
                // OnChanged, so only a real change notifies. Nothing here recomputes the bounding
                // boxes; that happens only in UpdateBounds.
                if (value != _cantileverLength) {
                    _cantileverLength = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の第一層厚さ(単位：m)を取得または設定します。
        /// </summary>
        public double CantileverFirstLayerThickness {
            // Sets the Z size of the first-layer box and is part of the electrode box's Z offset
            // from location in UpdateBounds.
            get { return _cantileverFirstLayerThickness; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _cantileverFirstLayerThickness) {
                    _cantileverFirstLayerThickness = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の高さ(単位：m)を取得または設定します。
        /// </summary>
        public double CantileverHeight {
            // UpdateBounds uses this value twice: it is part of the second-layer box's Z size and
            // part of the electrode box's Z offset.
            get { return _cantileverHeight; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _cantileverHeight) {
                    _cantileverHeight = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の第二層厚さ(単位：m)を取得または設定します。
        /// </summary>
        public double CantileverSecondLayerThickness {
            // This value is added to CantileverHeight to give the second-layer box's Z size, so
            // the first-layer box starts that far above location in Z.
            get { return _cantileverSecondLayerThickness; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _cantileverSecondLayerThickness) {
                    _cantileverSecondLayerThickness = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の幅(単位：m)を取得または設定します。
        /// </summary>
        public double CantileverWidth {
            // The value is stored, parsed, written, copied and compared, but UpdateBounds does not
            // read it.
            get { return _cantileverWidth; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _cantileverWidth) {
                    _cantileverWidth = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁に配線された電流電極の前方部（スポット面側）の長さ(単位：m)を取得または設定します。
        /// </summary>
        public double CoilFirstLength {
            // In UpdateBounds this value moves the electrode box's X corner up by its own amount
            // and shrinks that box's X size by twice its amount.
            get { return _coilFirstLength; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilFirstLength) {
                    _coilFirstLength = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 駆動片貫通方向に対する電流電極の前方位置(単位：m)を取得または設定します。
        /// </summary>
        public double CoilFrontPosition {
            // Like CantileverWidth, this value does not enter UpdateBounds.
            get { return _coilFrontPosition; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilFrontPosition) {
                    _coilFrontPosition = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁のサーキット部の長さ(単位：m)を取得または設定します。
        /// </summary>
        public double CoilLength {
            // Contributes to the electrode box's Y size. UpdateBounds reads it through this
            // property, which returns the same field.
            get { return _coilLength; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilLength) {
                    _coilLength = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁に配線された電流電極の厚さ(単位：m)を取得または設定します。
        /// </summary>
        public double CoilLineThickness {
            // This value alone is the Z size of the electrode box.
            get { return _coilLineThickness; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilLineThickness) {
                    _coilLineThickness = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁に配線された電流電極の幅(単位：m)を取得または設定します。
        /// </summary>
        public double CoilLineWidth {
            // Adds to the electrode box's Y size alongside CoilLength and CoilSecondLength.
            get { return _coilLineWidth; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilLineWidth) {
                    _coilLineWidth = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁に配線された電流電極の後方部（回路部側）の長さ(単位：m)を取得または設定します。
        /// </summary>
        public double CoilSecondLength {
            // Used by all three boxes. It moves the electrode box's corner by half its value in X
            // and twice its value in Y, it enlarges that box's X and Y size, and three times its
            // value is added to the Y size of both layer boxes.
            get { return _coilSecondLength; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilSecondLength) {
                    _coilSecondLength = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁に配線された電流電極の後端から前端までの長さ(単位：m)を取得または設定します。
        /// </summary>
        public double CoilThirdLength {
            // Both layer boxes are four times this value wide in X. When the parameterless
            // UpdateBounds has no three boxes to reuse, it starts at an X of minus twice this
            // value.
            get { return _coilThirdLength; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilThirdLength) {
                    _coilThirdLength = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 磁力駆動梁のサーキット部の幅(単位：m)を取得または設定します。
        /// </summary>
        public double CoilWidth {
            // Affects only the electrode box: half of the value is taken off its X corner and the
            // whole value is added to its X size.
            get { return _coilWidth; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _coilWidth) {
                    _coilWidth = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の第一層の密度(単位：kg/m3)。
        /// </summary>
        public double FirstLayerDensity {
            // Parse and ToOrderString convert this value with length exponent -3 and weight
            // exponent 1, which matches kg/m3. The value takes no part in the geometry.
            get { return _firstLayerDensity; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _firstLayerDensity) {
                    _firstLayerDensity = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の第一層のヤング率(単位：Pa)を取得または設定します。
        /// </summary>
        public double FirstLayerYoungsModulus {
            // Converted with exponents -1, 1 and -2 for length, weight and time, the dimensions of
            // Pa (kg/(m·s²)), in both Parse and ToOrderString.
            get { return _firstLayerYoungsModulus; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _firstLayerYoungsModulus) {
                    _firstLayerYoungsModulus = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 外部磁場の大きさ(単位：T)を取得または設定します。
        /// </summary>
        public double MagneticFluxDensity {
            // Unlike most setters, this one has no sign check, so negative values are stored.
            // Neither Parse nor ToOrderString converts this value between unit orders.
            get { return _magneticFluxDensity; }
            set {
                if (value != _magneticFluxDensity) {
                    _magneticFluxDensity = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 駆動片のサーキット部に配線する金属の抵抗率(単位：Ωm)を取得または設定します。
        /// </summary>
        public double Resistivity {
            // This setter also has no sign check. Parse and ToOrderString read and write the value
            // as given, whatever orders are passed.
            get { return _resistivity; }
            set {
                if (value != _resistivity) {
                    _resistivity = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の第二層の密度(単位：kg/m3)。
        /// </summary>
        public double SecondLayerDensity {
            // Same rules as FirstLayerDensity: the value must be nonnegative and is converted with
            // exponents -3 and 1.
            get { return _secondLayerDensity; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _secondLayerDensity) {
                    _secondLayerDensity = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// 梁の第二層のヤング率(単位：Pa)を取得または設定します。
        /// </summary>
        public double SecondLayerYoungsModulus {
            // Same rules as FirstLayerYoungsModulus: the value must be nonnegative and is
            // converted with exponents -1, 1 and -2.
            get { return _secondLayerYoungsModulus; }
            set {
                if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
                if (value != _secondLayerYoungsModulus) {
                    _secondLayerYoungsModulus = value;
                    OnChanged();
                }
            }
        }

    #endregion // Properties 

        /// <summary>
        /// 文字列を解析し、EcpMagneticDrivingBeamParameter クラスの新しいインスタンスに変換します。
        /// </summary>
        /// <param name="source">変換元の文字列。</param>
        /// <param name="lengthOrder">変換前の長さの単位。</param>
        /// <param name="weightOrder">変換前の重さの単位。</param>
        /// <param name="timeOrder">変換前の時間の単位。</param>
        /// <returns>new EcpMagneticDrivingBeamParameter</returns>
        /// <exception cref="EcpFormatErrorException">文字列に表現型式に誤りがあります。</exception>
        public static EcpMagneticDrivingBeamParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder) {
            // Key still holds the key being processed when a failure occurs, and the catch block
            // puts it into the error message.
            string Key = string.Empty;
            string Value = string.Empty;
            // Spaces and '=' both separate tokens and empty entries are dropped, so 'Wcant=1e-6',
            // 'Wcant = 1e-6' and 'Wcant 1e-6' all yield the tokens Wcant and 1e-6. Pairing is
            // purely by position: 'Wcant= Lcant=2' gives Wcant, Lcant, 2, so Wcant receives the
            // text Lcant, double.Parse fails, and the error names Wcant. A null source fails here,
            // outside the try, with NullReferenceException.
            string[] tokens = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            // Stopping one short of the last token ensures tokens[++itr] always has a value to read.
            // A trailing key with no value is therefore ignored rather than throwing.
            int end = tokens.Length - 1;
            double val = 0.0;
            // Starts from a fresh instance. Omitted keys stay 0.0, and a key repeated in the text
            // is assigned each time, so its last value wins.
            EcpMagneticDrivingBeamParameter parameter = new EcpMagneticDrivingBeamParameter();
            for(int itr = 0; itr < end; itr++) {
                // Trim removes characters such as tabs or line breaks that the split leaves at the
                // ends of tokens. A token made only of such characters becomes empty and is
                // skipped without using up a value token.
                Key = tokens[itr].Trim();
                if(Key != string.Empty) {
                    // The value is taken as the token right after the key.
                    Value = tokens[++itr].Trim();
                    // Every step that can fail for one pair runs inside this try: double.Parse in
                    // the current culture, the unit conversion, and the setter's range check.
                    try {
                        // Keys are matched case-sensitively against ParameterTokens. There is no
                        // default branch, so an unknown key and the token after it are skipped
                        // silently.
                        switch(Key){
                            case ParameterTokens.CantileverWidth:
                                val = double.Parse(Value);
                                // Each length is scaled from the caller's lengthOrder into stored
                                // units before assignment, and the setter then rejects negative
                                // results.
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CantileverWidth = val;
                                break;
                            case ParameterTokens.CantileverLength:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CantileverLength = val;
                                break;
                            case ParameterTokens.CantileverFirstLayerThickness:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CantileverFirstLayerThickness = val;
                                break;
                            case ParameterTokens.CantileverSecondLayerThickness:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CantileverSecondLayerThickness = val;
                                break;
                            case ParameterTokens.CantileverHeight:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CantileverHeight = val;
                                break;
                            case ParameterTokens.CoilLength:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilLength = val;
                                break;
                            case ParameterTokens.CoilWidth:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilWidth = val;
                                break;
                            case ParameterTokens.CoilLineWidth:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilLineWidth = val;
                                break;
                            case ParameterTokens.CoilLineThickness:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilLineThickness = val;
                                break;
                            case ParameterTokens.CoilFrontPosition:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilFrontPosition = val;
                                break;
                            case ParameterTokens.CoilFirstLength:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilFirstLength = val;
                                break;
                            case ParameterTokens.CoilSecondLength:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilSecondLength = val;
                                break;
                            case ParameterTokens.CoilThirdLength:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                                parameter.CoilThirdLength = val;
                                break;
                            case ParameterTokens.FirstLayerYoungsModulus:
                                val = double.Parse(Value);
                                // The exponents -1, 1 and -2 apply to length, weight and time in
                                // that order, the dimensions of a pressure, so all three orders
                                // affect the stored modulus.
                                val = DataStateManager.ConvertToStateUnit(
                                    val, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
                                parameter.FirstLayerYoungsModulus = val;
                                break;
                            case ParameterTokens.SecondLayerYoungsModulus:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
                                parameter.SecondLayerYoungsModulus = val;
                                break;
                            case ParameterTokens.FirstLayerDensity:
                                val = double.Parse(Value);
                                // Density uses length exponent -3 and weight exponent 1, so no
                                // time order is involved.
                                val = DataStateManager.ConvertToStateUnit(val, lengthOrder, weightOrder, -3, 1);
                                parameter.FirstLayerDensity = val;
                                break;
                            case ParameterTokens.SecondLayerDensity:
                                val = double.Parse(Value);
                                val = DataStateManager.ConvertToStateUnit(val, lengthOrder, weightOrder, -3, 1);
                                parameter.SecondLayerDensity = val;
                                break;
                            case ParameterTokens.MagneticFluxDensity:
                                val = double.Parse(Value);
                                // No unit conversion is applied here; the parsed number is stored
                                // as it is.
                                parameter.MagneticFluxDensity = val;
                                break;
                            case ParameterTokens.Resistivity:
                                val = double.Parse(Value);
                                parameter.Resistivity = val;
                                break;
                        } //switch(parameterKey)
                    } catch {
                        string msg = Key;
                        msg += "の記述形式に誤りがあります。";
                        throw new EcpFormatErrorException(msg);
                    }
                } //if(parameterKey != string.Empty)
            } //for(int itr = 0; itr < end; itr++)

            // Reached only when every recognized pair parsed. An empty source gives an empty token
            // array and end = -1, so the loop never runs and an all-zero instance is returned; a
            // single token likewise sets nothing.
            return parameter;
}

        #region ICloneable メンバ 

        /// <summary>
        /// 同じ値を持つ EcpMagneticDrivingBeamParameter クラスの別のインスタンスを作成します。
        /// </summary>
        /// <returns>EcpComponentParameter</returns>
        public override EcpComponentParameter Copy() {
            // Fields are written directly rather than through the setters, so no range checks run
            // and the new instance raises no OnChanged while it is being filled.
            EcpMagneticDrivingBeamParameter parameter = new EcpMagneticDrivingBeamParameter();
            // Boxes are appended one at a time to the new instance's own _boundingBoxes, after
            // anything its constructor already put there.
            foreach (BoundingBox3d box in this._boundingBoxes) { parameter._boundingBoxes.Add(box); }
            parameter._cantileverFirstLayerThickness = this._cantileverFirstLayerThickness;
            parameter._cantileverHeight = this._cantileverHeight;
            parameter._cantileverLength = this._cantileverLength;
            parameter._cantileverSecondLayerThickness = this._cantileverSecondLayerThickness;
            parameter._cantileverWidth = this._cantileverWidth;
            parameter._coilFirstLength = this._coilFirstLength;
            parameter._coilFrontPosition = this._coilFrontPosition;
            parameter._coilLength = this._coilLength;
            parameter._coilLineThickness = this._coilLineThickness;
            parameter._coilLineWidth = this._coilLineWidth;
            parameter._coilSecondLength = this._coilSecondLength;
            parameter._coilThirdLength = this._coilThirdLength;
            parameter._coilWidth = this._coilWidth;
            // The separator is copied so the copy's ToString and ToOrderString output uses the
            // same separator.
            parameter._dataSeparator = this._dataSeparator;
            parameter._firstLayerDensity = this._firstLayerDensity;
            parameter._firstLayerYoungsModulus = this._firstLayerYoungsModulus;
            parameter._magneticFluxDensity = this._magneticFluxDensity;
            parameter._resistivity = this._resistivity;
            parameter._secondLayerDensity = this._secondLayerDensity;
            parameter._secondLayerYoungsModulus = this._secondLayerYoungsModulus;
            return parameter;
        }

        #endregion // ICloneable メンバ 

        #region IEquatable メンバ 

        /// <summary>
        /// 指定したオブジェクトと等しいかどうかを返す。
        /// </summary>
        /// <param name="obj">比較するオブジェクト。</param>
        /// <returns>比較するオブジェクトが等しければ true。それ以外は false。</returns>
        public override bool Equals(object obj) {
            // The exact GetType comparison rejects every object of another type, including other
            // EcpComponentParameter kinds, before base.Equals runs.
            if (obj == null || (obj.GetType() != this.GetType())) { return false; }
            // Base-class state is compared first, then each of the nineteen fields with exact
            // double comparison. Values that differ only in the last bit therefore count as
            // unequal.
            if (base.Equals(obj) == false) { return false; }

            EcpMagneticDrivingBeamParameter parameter = obj as EcpMagneticDrivingBeamParameter;
            if (parameter._cantileverFirstLayerThickness != this._cantileverFirstLayerThickness) { return false; }
            if (parameter._cantileverHeight != this._cantileverHeight) { return false; }
            if (parameter._cantileverLength != this._cantileverLength) { return false; }
            if (parameter._cantileverSecondLayerThickness != this._cantileverSecondLayerThickness) { return false; }
            if (parameter._cantileverWidth != this._cantileverWidth) { return false; }
            if (parameter._coilFirstLength != this._coilFirstLength) { return false; }
            if (parameter._coilFrontPosition != this._coilFrontPosition) { return false; }
            if (parameter._coilLength != this._coilLength) { return false; }
            if (parameter._coilLineThickness != this._coilLineThickness) { return false; }
            if (parameter._coilLineWidth != this._coilLineWidth) { return false; }
            if (parameter._coilSecondLength != this._coilSecondLength) { return false; }
            if (parameter._coilThirdLength != this._coilThirdLength) { return false; }
            if (parameter._coilWidth != this._coilWidth) { return false; }
            if (parameter._firstLayerDensity != this._firstLayerDensity) { return false; }
            if (parameter._firstLayerYoungsModulus != this._firstLayerYoungsModulus) { return false; }
            if (parameter._magneticFluxDensity != this._magneticFluxDensity) { return false; }
            if (parameter._resistivity != this._resistivity) { return false; }
            if (parameter._secondLayerDensity != this._secondLayerDensity) { return false; }
            if (parameter._secondLayerYoungsModulus != this._secondLayerYoungsModulus) { return false; }
            return true;
        }

        /// <summary>
        /// このインスタンスのハッシュ コードを返します。
        /// </summary>
        /// <returns>System.Int32</returns>
        public override int GetHashCode() {
            // XORing the base hash with every field's hash gives equal instances equal hashes,
            // because Equals compares the same fields. XOR ignores which field holds which value,
            // so instances that differ only by swapping, for example, CantileverWidth and
            // CantileverLength hash alike, and two fields with equal values cancel each other.
            int result = base.GetHashCode();
            result ^= _cantileverFirstLayerThickness.GetHashCode();
            result ^= _cantileverHeight.GetHashCode();
            result ^= _cantileverLength.GetHashCode();
            result ^= _cantileverSecondLayerThickness.GetHashCode();
            result ^= _cantileverWidth.GetHashCode();
            result ^= _coilFirstLength.GetHashCode();
            result ^= _coilFrontPosition.GetHashCode();
            result ^= _coilLength.GetHashCode();
            result ^= _coilLineThickness.GetHashCode();
            result ^= _coilLineWidth.GetHashCode();
            result ^= _coilSecondLength.GetHashCode();
            result ^= _coilThirdLength.GetHashCode();
            result ^= _coilWidth.GetHashCode();
            result ^= _firstLayerDensity.GetHashCode();
            result ^= _firstLayerYoungsModulus.GetHashCode();
            result ^= _magneticFluxDensity.GetHashCode();
            result ^= _resistivity.GetHashCode();
            result ^= _secondLayerDensity.GetHashCode();
            result ^= _secondLayerYoungsModulus.GetHashCode();
            return result;
        }

        /// <summary>
        /// 文字列として表現したパラメータから指定した単位系のパラメータに変換した文字列を作成する。
        /// </summary>
        /// <param name="lengthOrder">長さの単位系。</param>
        /// <param name="weightOrder">重さの単位系。</param>
        /// <param name="timeOrder">時間の単位系。</param>
        /// <returns>string</returns>
        /// <exception cref="ArgumentOutOfRangeException">大きさの順の種類を表す OrderType 型の値が定義されていない型であるか、長さの大きさの順の種類を表す OrderType 型の値が秒以外の OrderType 型の値である。もしくは、重さの大きさの順の種類を表す OrderType 型の値が定義されていない型であるか、重さの大きさの順の種類を表す OrderType 型の値がキログラム以外の OrderType 型の値である。もしくは、時間の大きさの順の種類を表す OrderType 型の値が定義されていない型であるか、時間の大きさの順の種類を表す OrderType 型の値が秒以外の OrderType 型の値である。</exception>
        public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder) {
            // The method works on local copies, so converting values for output never changes the
            // stored fields.
            double cantileverWidth = _cantileverWidth;
            double cantileverLength = _cantileverLength;
            double cantileverFirstLayerThickness = _cantileverFirstLayerThickness;
            double cantileverSecondLayerThickness = _cantileverSecondLayerThickness;
            double cantileverHeight = _cantileverHeight;
            double coilLength = _coilLength;
            double coilWidth = _coilWidth;
            double coilLineWidth = _coilLineWidth;
            double coilLineThickness = _coilLineThickness;
            double coilFrontPosition = _coilFrontPosition;
            double coilFirstLength = _coilFirstLength;
            double coilSecondLength = _coilSecondLength;
            double coilThirdLength = _coilThirdLength;
            double firstLayerYoungsModulus = _firstLayerYoungsModulus;
            double secondLayerYoungsModulus = _secondLayerYoungsModulus;
            double firstLayerDensity = _firstLayerDensity;
            double secondLayerDensity = _secondLayerDensity;
            double magneticFluxDensity = _magneticFluxDensity;
            double resistivity = _resistivity;

            // convert values
            cantileverWidth = DataStateManager.ConvertFromStateUnit(cantileverWidth, UnitType.Length, lengthOrder);
            cantileverLength = DataStateManager.ConvertFromStateUnit(cantileverLength, UnitType.Length, lengthOrder);
            cantileverFirstLayerThickness = DataStateManager.ConvertFromStateUnit(cantileverFirstLayerThickness, UnitType.Length, lengthOrder);
            cantileverSecondLayerThickness = DataStateManager.ConvertFromStateUnit(cantileverSecondLayerThickness, UnitType.Length, lengthOrder);
            cantileverHeight = DataStateManager.ConvertFromStateUnit(cantileverHeight, UnitType.Length, lengthOrder);
            coilLength = DataStateManager.ConvertFromStateUnit(coilLength, UnitType.Length, lengthOrder);
            coilWidth = DataStateManager.ConvertFromStateUnit(coilWidth, UnitType.Length, lengthOrder);
            coilLineWidth = DataStateManager.ConvertFromStateUnit(coilLineWidth, UnitType.Length, lengthOrder);
            coilLineThickness = DataStateManager.ConvertFromStateUnit(coilLineThickness, UnitType.Length, lengthOrder);
            coilFrontPosition = DataStateManager.ConvertFromStateUnit(coilFrontPosition, UnitType.Length, lengthOrder);
            coilFirstLength = DataStateManager.ConvertFromStateUnit(coilFirstLength, UnitType.Length, lengthOrder);
            coilSecondLength = DataStateManager.ConvertFromStateUnit(coilSecondLength, UnitType.Length, lengthOrder);
            coilThirdLength = DataStateManager.ConvertFromStateUnit(coilThirdLength, UnitType.Length, lengthOrder);
            // These are the same exponents Parse uses, applied through ConvertFromStateUnit. Text
            // written with given orders and read back with the same orders therefore reproduces
            // the stored values, up to formatting precision.
            firstLayerYoungsModulus = DataStateManager.ConvertFromStateUnit(firstLayerYoungsModulus, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
            secondLayerYoungsModulus = DataStateManager.ConvertFromStateUnit(secondLayerYoungsModulus, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
            firstLayerDensity = DataStateManager.ConvertFromStateUnit(firstLayerDensity, lengthOrder, weightOrder, -3, 1);
            secondLayerDensity = DataStateManager.ConvertFromStateUnit(secondLayerDensity, lengthOrder, weightOrder, -3, 1);

            // encode
            string dataListString = string.Empty;
            // Each entry is the key, '=', the value in 'e' format and the separator, and the last
            // entry is also followed by the separator. The 'e' format keeps six digits after the
            // decimal point, so 1.23456789e-6 is written as 1.234568e-006 and the remaining digits
            // are lost. The current culture decides the decimal mark. Flux density and resistivity
            // are written unconverted.
            dataListString += ParameterTokens.CantileverWidth + "=" + cantileverWidth.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverLength + "=" + cantileverLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverFirstLayerThickness + "=" + cantileverFirstLayerThickness.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverSecondLayerThickness + "=" + cantileverSecondLayerThickness.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverHeight + "=" + cantileverHeight.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilLength + "=" + coilLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilWidth + "=" + coilWidth.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilLineWidth + "=" + coilLineWidth.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilLineThickness + "=" + coilLineThickness.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilFrontPosition + "=" + coilFrontPosition.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilFirstLength + "=" + coilFirstLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilSecondLength + "=" + coilSecondLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilThirdLength + "=" + coilThirdLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.FirstLayerYoungsModulus + "=" + firstLayerYoungsModulus.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.SecondLayerYoungsModulus + "=" + secondLayerYoungsModulus.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.FirstLayerDensity + "=" + firstLayerDensity.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.SecondLayerDensity + "=" + secondLayerDensity.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.MagneticFluxDensity + "=" + magneticFluxDensity.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.Resistivity + "=" + resistivity.ToString("e") + this._dataSeparator;
            // Parse splits only on spaces and '=', so this output reads back through Parse only
            // when _dataSeparator is made of those characters.
            return dataListString;
        }

        /// <summary>
        /// パラメータを文字列に置換える。
        /// </summary>
        public override string ToString() {
            // Same key order and layout as ToOrderString, but the stored values are written
            // without any unit conversion.
            string dataListString = string.Empty;
            dataListString += ParameterTokens.CantileverWidth + "=" + this._cantileverWidth.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverLength + "=" + this._cantileverLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverFirstLayerThickness + "=" + this._cantileverFirstLayerThickness.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverSecondLayerThickness + "=" + this._cantileverSecondLayerThickness.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CantileverHeight + "=" + this._cantileverHeight.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilLength + "=" + this._coilLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilWidth + "=" + this._coilWidth.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilLineWidth + "=" + this._coilLineWidth.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilLineThickness + "=" + this._coilLineThickness.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilFrontPosition + "=" + this._coilFrontPosition.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilFirstLength + "=" + this._coilFirstLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilSecondLength + "=" + this._coilSecondLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.CoilThirdLength + "=" + this._coilThirdLength.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.FirstLayerYoungsModulus + "=" + this._firstLayerYoungsModulus.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.SecondLayerYoungsModulus + "=" + this._secondLayerYoungsModulus.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.FirstLayerDensity + "=" + this._firstLayerDensity.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.SecondLayerDensity + "=" + this._secondLayerDensity.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.MagneticFluxDensity + "=" + this._magneticFluxDensity.ToString("e") + this._dataSeparator;
            dataListString += ParameterTokens.Resistivity + "=" + this._resistivity.ToString("e") + this._dataSeparator;
            return dataListString;
        }

        #endregion // IEquatable メンバ 

        #region public メソッド 

        /// <summary>
        /// コンポーネントの占有領域を更新します。
        /// </summary>
        public override void UpdateBounds() {
            // When exactly three boxes exist, the second-layer box's MinLocation is passed back as
            // the location, so the boxes are rebuilt from a position they already hold. With any
            // other count, including zero or more than three, the start is (-2 × CoilThirdLength,
            // 0, 0); for example, CoilThirdLength = 5e-5 gives (-1e-4, 0, 0).
            if (_boundingBoxes.Count == 3) {
                UpdateBounds(this._boundingBoxes[2].MinLocation);
            } else {
                UpdateBounds(new Point3d(-2.0 * this._coilThirdLength, 0.0, 0.0));
            }
        }

        /// <summary>
        /// コンポーネントの占有領域を更新します。
        /// </summary>
        /// <param name="location">位置</param>
        public override void UpdateBounds(Point3d location) {
            int count = _boundingBoxes.Count;
            bool isChanged = false;
            // The list is padded with BoundingBox3d.Empty up to three entries so that indexes 0 to
            // 2 exist. Entries past index 2, if any, are left untouched.
            if (count < 3) {
                for (int itr = count; itr < 3; itr++) { _boundingBoxes.Add(BoundingBox3d.Empty); }
            }

            // 電流電極
            Point3d localMaxLocation = new Point3d(
                location.X + this._coilThirdLength + this._coilFirstLength - 0.5 * (this._coilWidth + this._coilSecondLength),
                location.Y + 2.0 * this._coilSecondLength,
                location.Z + this._cantileverHeight + this._cantileverFirstLayerThickness + this._cantileverSecondLayerThickness);
            // The corner above has a Z equal to location.Z plus CantileverHeight and both layer
            // thicknesses, and the box's Z size is CoilLineThickness. With CoilThirdLength 100,
            // CoilFirstLength 20, CoilWidth 40 and CoilSecondLength 10 (in any one length unit),
            // the corner's X offset is 100 + 20 − 0.5 × (40 + 10) = 95 and its Y offset is 20. The
            // X size is 2 × (100 − 20) + 10 + 40 = 210.
            Size3d minMaxSize = new Size3d(
                2.0 * (this._coilThirdLength - this._coilFirstLength) + this._coilSecondLength +this._coilWidth,
                this._coilLineWidth + this.CoilLength + this._coilSecondLength,
                this._coilLineThickness);
            // Each box replaces the stored one only when it differs, so isChanged records whether
            // any of the three boxes changed.
            BoundingBox3d tempBox = new BoundingBox3d(localMaxLocation, minMaxSize);
            if (tempBox != _boundingBoxes[0]) {
                _boundingBoxes[0] = tempBox;
                isChanged = true;
            }

            // 第一層
            localMaxLocation = new Point3d(
                location.X,
                location.Y,
                localMaxLocation.Z - this._cantileverFirstLayerThickness);
            // The first-layer corner keeps location's X and Y and sits
            // CantileverFirstLayerThickness below the electrode corner in Z. That is location.Z +
            // CantileverHeight + CantileverSecondLayerThickness, the second-layer box's Z plus its
            // Z size. Both layer boxes span 4 × CoilThirdLength in X and CantileverLength + 3 ×
            // CoilSecondLength in Y; with CoilThirdLength 100, CantileverLength 500 and
            // CoilSecondLength 10, that gives 400 by 530.
            minMaxSize = new Size3d(
                4.0 * this._coilThirdLength,
                this._cantileverLength + 3.0 * this._coilSecondLength,
                this._cantileverFirstLayerThickness);
            tempBox = new BoundingBox3d(localMaxLocation, minMaxSize);
            if (tempBox != _boundingBoxes[1]) {
                _boundingBoxes[1] = tempBox;
                isChanged = true;
            }

            // 第二層
            minMaxSize = new Size3d(
                4.0 * this._coilThirdLength,
                this._cantileverLength + 3.0 * this._coilSecondLength,
                this._cantileverSecondLayerThickness + this._cantileverHeight);
            // The second layer uses location itself as its corner. This is the box the
            // parameterless overload reads MinLocation from.
            tempBox = new BoundingBox3d(location, minMaxSize);
            if (tempBox != _boundingBoxes[2]) {
                _boundingBoxes[2] = tempBox;
                isChanged = true;
            }

            // OnChanged fires at most once per call, after all three boxes are stored, and not at
            // all when every new box equals the old one.
            if (isChanged) {
                OnChanged();
            }
        }

        #endregion // public メソッド 

        #region オペレータ 

        /// <summary>
        ///  2 つの指定された EcpMagneticDrivingBeamParameter クラスのインスタンスが等しいかどうかを判定する。
        /// </summary>
        /// <param name="left">左端。</param>
        /// <param name="right">右端。</param>
        /// <returns>左端と右端が等しければ true。それ以外は false。</returns>
        public static bool operator ==(EcpMagneticDrivingBeamParameter left, EcpMagneticDrivingBeamParameter right) {
            // ReferenceEquals covers both the same-instance case and the case where both sides are
            // null. The casts to object in the next line keep the null tests from calling this
            // operator recursively.
            if (object.ReferenceEquals(left, right)) { return true; }
            if (((object)left == null) || ((object)right == null)) { return false; }
            // Both operands are non-null here, so Equals performs the type check and the
            // field-by-field comparison.
            return left.Equals(right);
        }

        /// <summary>
        /// 2 つの指定された EcpMagneticDrivingBeamParameter クラスのインスタンスが等しくないかどうかを判定する。
        /// </summary>
        /// <param name="left">左端。</param>
        /// <param name="right">右端。</param>
        /// <returns>左端と右端が等しくなければ true。それ以外は false。</returns>
        public static bool operator !=(EcpMagneticDrivingBeamParameter left, EcpMagneticDrivingBeamParameter right) {
            // Defined through ==, so the two operators always give opposite answers.
            return !(left == right);
        }
        #endregion // オペレータ 

        /// <summary>
        /// EcpMagneticDrivingBeamParameter クラスが解釈する属性名です。
        /// </summary>
        public sealed class ParameterTokens {

            /// <summary>
            /// 梁の幅に当たる文字列を表します。
            /// </summary>
            public const string CantileverWidth = "Wcant";

            /// <summary>
            /// 梁のカンチレバーの長さに当たる文字列を表します。
            /// </summary>
            public const string CantileverLength = "Lcant";

            /// <summary>
            /// 梁の第一層厚さに当たる文字列を表します。
            /// </summary>
            public const string CantileverFirstLayerThickness = "ThiCant1";

            /// <summary>
            /// 梁の第二層厚さに当たる文字列を表します。
            /// </summary>
            public const string CantileverSecondLayerThickness = "ThiCant2";

            /// <summary>
            /// 梁の高さに当たる文字列を表します。
            /// </summary>
            public const string CantileverHeight = "Hcant";

            /// <summary>
            /// 磁力駆動梁のサーキット部の長さに当たる文字列を表します。
            /// </summary>
            public const string CoilLength = "Lcoil";

            /// <summary>
            /// 磁力駆動梁のサーキット部の幅に当たる文字列を表します。
            /// </summary>
            public const string CoilWidth = "Wcoil";

            /// <summary>
            /// 磁力駆動梁に配線された電流電極の幅に当たる文字列を表します。
            /// </summary>
            public const string CoilLineWidth = "Wline";

            /// <summary>
            /// 磁力駆動梁に配線された電流電極の厚さに当たる文字列を表します。
            /// </summary>
            public const string CoilLineThickness = "ThiLine";

            /// <summary>
            /// 駆動片貫通方向に対する電流電極の前方位置に当たる文字列を表します。
            /// </summary>
            public const string CoilFrontPosition = "Yline";

            /// <summary>
            /// 磁力駆動梁に配線された電流電極の前方部（スポット面側）の長さに当たる文字列を表します。
            /// </summary>
            public const string CoilFirstLength = "Lline1";

            /// <summary>
            /// 磁力駆動梁に配線された電流電極の後方部（回路部側）の長さに当たる文字列を表します。
            /// </summary>
            public const string CoilSecondLength = "Lline2";

            /// <summary>
            /// 磁力駆動梁に配線された電流電極の後端から前端までの長さに当たる文字列を表します。
            /// </summary>
            public const string CoilThirdLength = "Lline3";

            /// <summary>
            /// 梁の第一層のヤング率に当たる文字列を表します。
            /// </summary>
            public const string FirstLayerYoungsModulus = "Young1";

            /// <summary>
            /// 梁の第二層のヤング率に当たる文字列を表します。
            /// </summary>
            public const string SecondLayerYoungsModulus = "Young2";

            /// <summary>
            /// 梁の第一層の密度に当たる文字列を表します。
            /// </summary>
            public const string FirstLayerDensity = "Density1";

            /// <summary>
            /// 梁の第二層の密度に当たる文字列を表します。
            /// </summary>
            public const string SecondLayerDensity = "Density2";

            /// <summary>
            /// 外部磁場の大きさに当たる文字列を表します。
            /// </summary>
            public const string MagneticFluxDensity = "Bext";

            /// <summary>
            /// 駆動片のサーキット部に配線する金属の抵抗率に当たる文字列を表します。
            /// </summary>
            public const string Resistivity = "Resistivity";
        } //class ParameterTokens
    } //public sealed class EcpMagneticDrivingBeamParameter : EcpComponentParameter
} //namespace Obmenix.Mems.Libraries.Data.Ecp
