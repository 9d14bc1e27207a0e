/*
 * Holds the six length dimensions of an acoustic channel component, reads and writes them as
 * "token=value" text, and derives two bounding boxes from them. Parse splits text into token/value
 * pairs, converts each length into the internal state unit and sets it through the properties,
 * whose setters reject negative values and raise OnChanged only when a value changes.
 * ToOrderString converts the stored values back to a requested unit for output, while ToString
 * writes the stored state-unit values as they are. The setters do not touch _boundingBoxes;
 * UpdateBounds rebuilds them from the current dimensions as an outer frame box and a
 * channel-region box centred inside it.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp {
    public sealed class EcpAcousticChannelParameter : EcpComponentParameter {

        #region パラメータを示すトークン
        /// <summary>
        /// These token names are shared by Parse and both text writers, so changing one changes the
        /// text format in both directions; Parse skips any token not listed here.
        /// </summary>
        public sealed class ParameterTokens {
            public const string ChannelLength = "Lh";
            public const string ChannelRadius = "Rh";
            public const string ChannelRegionWidth = "Lc";
            public const string ChannelRegionDepth = "ThiC";
            public const string FrameWidth = "Lf";
            public const string FrameDepth = "ThiF";
        }
        #endregion

        #region メンバ変数
        /// <summary>
        /// All six fields hold lengths in the state unit that Parse converts into, and
        /// ToOrderString converts them back out of that unit.
        /// </summary>
        private double _channelLength;      // 音響案内部の長さ
        private double _channelRadius;      // 音響案内部の半径
        private double _channelRegionWidth; // 音響案内部を含む領域の幅
        private double _channelRegionDepth; // 音響案内部を含む領域の厚さ
        private double _frameWidth;         // 枠組構造の幅
        private double _frameDepth;         // 枠組構造の厚さ
        #endregion

        #region コンストラクタ
        public EcpAcousticChannelParameter() : base(EcpComponentType.AcousticChannel) {

        }

        #endregion

        #region ECPパラメータ文字列からの解析
        /// <summary>
        /// Reads pairs separated by spaces or '=', so "Lh=1.0 Rh=0.2" and "Lh 1.0 Rh 0.2" give the
        /// same result. An unlisted token is skipped together with its value, a trailing entry with
        /// no value is dropped, and any field not mentioned stays 0.0.
        /// </summary>
        public static EcpAcousticChannelParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder) {
            string token = string.Empty, data = string.Empty;

            // RemoveEmptyEntries collapses repeated separators such as "Lh = 1.0"; only ' ' and
            // '=' split the text, so tabs and line breaks stay inside entries.
            string[] tempList = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            // The loop stops one entry short of the end because each token needs a following
            // value; for ["Lh","1.0","Rh"] count is 2, so "Rh" is never read.
            int count = tempList.Length - 1;
            double val = 0.0;
            EcpAcousticChannelParameter ap = new EcpAcousticChannelParameter();
            for (int i = 0; i < count; i++) {
                token = tempList[i].Trim();
                // An entry that trims to empty, such as a lone tab, is skipped on its own without
                // consuming a value, so the entry after it is then read as the next token.
                if (token == string.Empty) {
                    continue; // 空行の場合は，次の行に
                }
                // The pre-increment consumes the value entry so that the loop's i++ lands on the
                // next token: for ["Lh","1.0","Rh","0.2"], i goes from 0 to 1 here and then to 2
                // for "Rh".
                data = tempList[++i].Trim();

                // double.Parse uses the current culture, so the decimal separator must match it.
                // Any exception in this block, including ArgumentOutOfRangeException from a
                // negative value, is rethrown as EcpFormatErrorException naming the token.
                try {
                    switch (token) {
                        case ParameterTokens.ChannelLength:
                            val = double.Parse(data);
                            // The value is converted from the text's length order into the state
                            // unit before it is stored, so every field holds state-unit values.
                            val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                            // Setting through the property applies the non-negative check, and
                            // OnChanged runs for each value that differs from the initial 0.0.
                            ap.ChannelLength = val;
                            break;
                        case ParameterTokens.ChannelRadius:
                            val = double.Parse(data);
                            val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                            ap.ChannelRadius = val;
                            break;
                        case ParameterTokens.ChannelRegionWidth:
                            val = double.Parse(data);
                            val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                            ap.ChannelRegionWidth = val;
                            break;
                        case ParameterTokens.ChannelRegionDepth:
                            val = double.Parse(data);
                            val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                            ap.ChannelRegionDepth = val;
                            break;
                        case ParameterTokens.FrameWidth:
                            val = double.Parse(data);
                            val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                            ap.FrameWidth = val;
                            break;
                        case ParameterTokens.FrameDepth:
                            val = double.Parse(data);
                            val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
                            ap.FrameDepth = val;
                            break;
                    }
                }
                catch {
                    // The message is the token followed by Japanese text saying its format is
                    // wrong; the caught exception is not kept as an inner exception.
                    string errorMessage = token;
                    errorMessage += "の記述形式に誤りがあります。";
                    throw new EcpFormatErrorException(errorMessage);
                }
            }

            return ap;
        }


        #endregion

        #region 音響案内部パラメータ固有の処理

        #region Object の上書きメソッド

        /// <summary>
        /// The copy is built by writing the fields directly, so no setter checks run and no
        /// OnChanged is raised. The separator is copied too, so both instances format text alike.
        /// Boxes are added in the same order, which keeps index 0 as the frame and index 1 as the
        /// channel region, as UpdateBounds lays them out.
        /// </summary>
        public override EcpComponentParameter Copy() {
            EcpAcousticChannelParameter aip = new EcpAcousticChannelParameter();
            foreach (BoundingBox3d box in this._boundingBoxes) {
                aip._boundingBoxes.Add(box);    // コピーを追加
            }

            aip._channelLength = this._channelLength;
            aip._channelRadius = this._channelRadius;
            aip._channelRegionDepth = this._channelRegionDepth;
            aip._channelRegionWidth = this._channelRegionWidth;
            aip._dataSeparator = this._dataSeparator;
            aip._frameDepth = this._frameDepth;
            aip._frameWidth = this._frameWidth;

            return aip;
        }

        /// <summary>
        /// Requires the exact same runtime type, then the base comparison, then exact equality on
        /// each of the six doubles. No tolerance is applied, so values that differ only by rounding
        /// after unit conversion compare unequal.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null || obj.GetType() != this.GetType()) {
                return false;
            }

            if(base.Equals(obj) == false) {
                return false;
            }

            EcpAcousticChannelParameter ap = (EcpAcousticChannelParameter)obj;
            if (ap._channelLength != this._channelLength) {
                return false;
            }
            if (ap._channelRadius != this._channelRadius) {
                return false;
            }

            if (ap._channelRegionWidth != this._channelRegionWidth) {
                return false;
            }

            if (ap._channelRegionDepth != this._channelRegionDepth) {
                return false;
            }

            if (ap._frameWidth != this._frameWidth) {
                return false;
            }

            if (ap._frameDepth != this._frameDepth) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the base hash with each field's hash by XOR. XOR ignores order, so swapping the
        /// values of two fields, for example frame width and frame depth, gives the same hash.
        /// </summary>
        public override int GetHashCode() {
            int retVal = base.GetHashCode();
            retVal ^= this._channelLength.GetHashCode();
            retVal ^= this._channelRadius.GetHashCode();
            retVal ^= this._channelRegionWidth.GetHashCode();
            retVal ^= this._channelRegionDepth.GetHashCode();
            retVal ^= this._frameWidth.GetHashCode();
            retVal ^= this._frameDepth.GetHashCode();
            return retVal;
        }


        /// <summary>
        /// Converts each state-unit length to lengthOrder and writes "token=value" pairs in
        /// exponential format; 0.0015 becomes "Lh=1.500000e-003". The pairs are joined by
        /// _dataSeparator, with none after the last pair. The output order is Lh, Rh, Lc, ThiC, Lf,
        /// ThiF, which differs from the val1 to val6 numbering, so any reordering must be kept
        /// consistent in both places.
        /// </summary>
        public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder) {
            double val1 = this._channelLength;                  // 音響案内部の長さ 
            double val2 = this._channelRegionWidth;             // 音響案内部を含む領域の幅
            double val3 = this._channelRegionDepth;             // 音響案内部を含む領域の厚さ
            double val4 = this._frameWidth;                     // 枠組構造の幅
            double val5 = this._frameDepth;                     // 枠組構造の厚さ
            double val6 = this._channelRadius;                  // 音響案内部の半径

            val1 = DataStateManager.ConvertFromStateUnit(val1, UnitType.Length, lengthOrder);
            val2 = DataStateManager.ConvertFromStateUnit(val2, UnitType.Length, lengthOrder);
            val3 = DataStateManager.ConvertFromStateUnit(val3, UnitType.Length, lengthOrder);
            val4 = DataStateManager.ConvertFromStateUnit(val4, UnitType.Length, lengthOrder);
            val5 = DataStateManager.ConvertFromStateUnit(val5, UnitType.Length, lengthOrder);
            val6 = DataStateManager.ConvertFromStateUnit(val6, UnitType.Length, lengthOrder);

            string retVal = string.Empty;
            // Parse splits only on ' ' and '=', so this text reads back through Parse when
            // _dataSeparator consists of spaces.
            retVal += ParameterTokens.ChannelLength + "=" + val1.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.ChannelRadius + "=" + val6.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.ChannelRegionWidth + "=" + val2.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.ChannelRegionDepth + "=" + val3.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.FrameWidth + "=" + val4.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.FrameDepth + "=" + val5.ToString("e");

            return retVal;
        }

        /// <summary>
        /// Uses the same layout as ToOrderString, but writes the stored state-unit values without
        /// converting them.
        /// </summary>
        public override string ToString() {
            string retVal = string.Empty;
            retVal += ParameterTokens.ChannelLength + "=" + this._channelLength.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.ChannelRadius + "=" + this._channelRadius.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.ChannelRegionWidth + "=" + this._channelRegionWidth.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.ChannelRegionDepth + "=" + this._channelRegionDepth.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.FrameWidth + "=" + this._frameWidth.ToString("e") + this._dataSeparator;
            retVal += ParameterTokens.FrameDepth + "=" + this._frameDepth.ToString("e");
            return retVal;
        }

        #endregion

        /// <summary>
        /// When both boxes exist, the frame box's minimum corner is reused as the anchor, so
        /// recomputing keeps the component in place. Any other count, whether 0, 1 or more than 2,
        /// anchors the boxes at the origin.
        /// </summary>
        public override void UpdateBounds() {
            if (this._boundingBoxes.Count == 2) {
                this.UpdateBounds(this._boundingBoxes[0].MinLocation);
            }
            else {
                this.UpdateBounds(Point3d.Zero);
            }
        }

        /// <summary>
        /// Pads _boundingBoxes to two entries, then recomputes box 0 as the frame and box 1 as the
        /// channel region from the current dimensions. Entries beyond index 1 are left as they are.
        /// OnChanged fires at most once, and only if either box actually changed.
        /// </summary>
        public override void UpdateBounds(Point3d location) {
            int boundsCount = this._boundingBoxes.Count;
            bool changed = false;
            if (boundsCount < 2) {
                for (int i = boundsCount; i < 2; i++) {
                    this._boundingBoxes.Add(BoundingBox3d.Empty);
                }
            }

            // The frame box spans the frame width along X, the channel length along Y and the
            // frame depth along Z, starting at location; the offsets below confirm this axis
            // order.
            Size3d size = new Size3d(this._frameWidth, this._channelLength, this._frameDepth);
            BoundingBox3d bnd = new BoundingBox3d(location, size);
            if (bnd != this._boundingBoxes[0]) {
                this._boundingBoxes[0] = bnd;
                changed = true;
            }

            // Centres the channel region in X and Z within the frame and aligns it in Y. With
            // frame width 10, region width 4, frame depth 2 and region depth 1 at the origin, the
            // region starts at (3, 0, 0.5). A region larger than the frame gives a negative offset
            // and overhangs both sides equally.
            Point3d channelRegionLocation = new Point3d(location.X + 0.5 * (this._frameWidth - this._channelRegionWidth), location.Y, location.Z + 0.5 * (this._frameDepth - this._channelRegionDepth));
            size = new Size3d(this._channelRegionWidth, this._channelLength, this._channelRegionDepth);
            bnd = new BoundingBox3d(channelRegionLocation, size);
            if (bnd != this._boundingBoxes[1]) {
                this._boundingBoxes[1] = bnd;
                changed = true;
            }

            if (changed) {
                this.OnChanged();
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ReferenceEquals covers the same instance and the case where both are null. Casting to
        /// object keeps the null checks from recursing into this operator; otherwise Equals
        /// decides.
        /// </summary>
        public static bool operator ==(EcpAcousticChannelParameter left, EcpAcousticChannelParameter right) {
            if (object.ReferenceEquals(left, right)) {
                return true;
            }
            if ((object)left == null || (object)right == null) {
                // 一方が null で他方が null でなければオブジェクトが異なる
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(EcpAcousticChannelParameter left, EcpAcousticChannelParameter right) {
            return !(left == right);
        }

        /// <summary>
        /// A new array is built on every get, so callers never share an instance. All four rows
        /// name box 1 and boundaries 1 to 4 of the acoustic channel.
        /// </summary>
        public override GeometryAlignmentTableData[] AlignmentData {
            get {
                GeometryAlignmentTableData[] align = new GeometryAlignmentTableData[] {
                    new GeometryAlignmentTableData(EcpComponentType.AcousticChannel, 1, 1, 2, 2, ConfigurationNumberType.Single),
                    new GeometryAlignmentTableData(EcpComponentType.AcousticChannel, 1, 2, 0, 0, ConfigurationNumberType.None),
                    new GeometryAlignmentTableData(EcpComponentType.AcousticChannel, 1, 3, 1, 1, ConfigurationNumberType.Single),
                    new GeometryAlignmentTableData(EcpComponentType.AcousticChannel, 1, 4, 0, 0, ConfigurationNumberType.None),
                };
                return align;
            }
        }

        /// <summary>
        /// This applies to all six setters: a negative value raises ArgumentOutOfRangeException,
        /// zero is accepted, and OnChanged runs only when the value actually changes.
        /// </summary>
        public double ChannelLength {
            get {
                return this._channelLength;
            }
            set {
                if (value < 0.0) {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != this._channelLength) {
                    this._channelLength = value;
                    this.OnChanged();
                }
            }
        }

        public double ChannelRadius {
            get {
                return this._channelRadius;
            }
            set {
                if (value < 0.0) {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != this._channelRadius) {
                    this._channelRadius = value;
                    this.OnChanged();
                }
            }
        }

        public double ChannelRegionWidth {
            get {
                return this._channelRegionWidth;
            }
            set {
                if (value < 0.0) {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != this._channelRegionWidth) {
                    this._channelRegionWidth = value;
                    this.OnChanged();
                }
            }
        }

        public double ChannelRegionDepth {
            get {
                return this._channelRegionDepth;
            }
            set {
                if (value < 0.0) {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != this._channelRegionDepth) {
                    this._channelRegionDepth = value;
                    this.OnChanged();
                }
            }
        }

        public double FrameWidth {
            get {
                return this._frameWidth;
            }
            set {
                if (value < 0.0) {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != this._frameWidth) {
                    this._frameWidth = value;
                    this.OnChanged();
                }
            }
        }

        public double FrameDepth {
            get {
                return this._frameDepth;
            }
            set {
                if (value < 0.0) {
                    throw new ArgumentOutOfRangeException();
                }
                if (value != this._frameDepth) {
                    this._frameDepth = value;
                    this.OnChanged();
                }
            }
        }


        #endregion
    }
}
