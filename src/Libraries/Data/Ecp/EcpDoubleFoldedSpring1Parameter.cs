/*
 * Holds the values of a double folded spring component: five beam lengths, two widths, thickness,
 * Young's modulus, density and resistivity, all kept in internal state units. Parse reads a list
 * of "key=value" entries, converts each number from the given length, mass and time orders into
 * state units, and stores it through the validating property setters. ToOrderString converts the
 * values back to the requested orders, while ToString prints them as stored. Each setter rejects
 * negatives and calls OnChanged only when the value really changes, and UpdateBounds derives the
 * first bounding box from the lengths, first width and thickness. Copy, Equals and GetHashCode
 * each cover all eleven values.
 */
using System;

using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// EcpDoubleFoldedSpring1のパラメータを表します。
    /// </summary>
    public sealed class EcpDoubleFoldedSpring1Parameter : EcpComponentParameter
    {
        /// <summary>
        /// パラメータの各属性を表す定数を保持します。
        /// </summary>
        public sealed class ParameterTokens
        {
            /// <summary>
            /// <see cref="FirstLength"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string L1 = "L1";
            /// <summary>
            /// <see cref="SecondLength"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string L2 = "L2";
            /// <summary>
            /// <see cref="ThirdLength"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string L3 = "L3";
            /// <summary>
            /// <see cref="ForthLength"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string L4 = "L4";
            /// <summary>
            /// <see cref="FifthLength"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string L5 = "L5";
            /// <summary>
            /// <see cref="FirstWidth"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string W1 = "W1";
            /// <summary>
            /// <see cref="SecondWidth"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string W2 = "W2";
            /// <summary>
            /// <see cref="Thickness"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string Thickness = "Thi";
            /// <summary>
            /// <see cref="YoungsModulus"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string YoungsModulus = "Young";
            /// <summary>
            /// <see cref="Density"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string Density = "Density";
            /// <summary>
            /// <see cref="Resistivity"/>プロパティを表す定数を取得します。
            /// </summary>
            public const string Resistivity = "Resistivity";
        }

        /// <summary>
        /// Stored in the same length state unit as the lengths; it becomes the Z size of the
        /// bounding box.
        /// </summary>
        private double _thickness;
        /// <summary>
        /// Kept in state units of length^-1·mass·time^-2, matching the exponents that Parse and
        /// ToOrderString pass to DataStateManager.
        /// </summary>
        private double _youngsModulus;
        /// <summary>
        /// Kept in state units of length^-3·mass, matching the exponents used by Parse and
        /// ToOrderString.
        /// </summary>
        private double _density;
        /// <summary>
        /// Stored exactly as parsed; neither Parse nor ToOrderString applies a unit conversion to
        /// it.
        /// </summary>
        private double _resistivity;
        /// <summary>
        /// Index 0 to 4 back FirstLength to FifthLength, and both arrays are created with the
        /// instance so every index is valid from construction. A value that is never set stays 0.
        /// </summary>
        private double[] _length = new double[5];
        private double[] _width = new double[2];

        /// <summary>
        /// EcpDoubleFoldedSpring1Parameterクラスの新しいインスタンスを生成します。
        /// </summary>
        public EcpDoubleFoldedSpring1Parameter()
            : base(EcpComponentType.DoubleFoldedSpring1)
        {}

        /// <summary>
        /// 指定した文字列からパラメータのインスタンスを生成するためのメソッドです。
        /// <para>文字列は、構成要素名に続いて半角空白で区切られたパラメータ定義が羅列された形式でなければなりません。</para>
        /// <para>例：EcpDoubleFoldedSpring1L1=1.000e-006 L2=… </para>
        /// <para></para>
        /// </summary>
        /// <param name="source">文字列を表す<see cref="string"/> </param>
        /// <param name="lengthOrder">長さの次元</param>
        /// <param name="weightOrder">質量の次元</param>
        /// <param name="timeOrder">時間の次元</param>
        /// <returns>指定した文字列から生成されたインスタンスを返します。</returns>
        /// <exception cref="EcpFormatErrorException">指定したは<paramref name="source"/>はフォーマットが正しくありません。</exception>
        public static EcpDoubleFoldedSpring1Parameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
        {
            // Parsed values that are missing from the source keep their default of 0, because the
            // instance is built empty and only matching keys are assigned.
            string key = string.Empty;
            string value = string.Empty;
            // Splitting on both space and '=' turns "Name L1=1e-6 L2=2e-6" into
            // ["Name","L1","1e-6","L2","2e-6"], so keys and values alternate after any leading
            // entries that are not keys. Empty entries from repeated spaces are dropped.
            string[] array = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            // The loop stops before this index, so array[++i] always stays in range: for five
            // entries last is 4, i reaches at most 3, and ++i reaches 4. A key in the final
            // position has no value and is ignored.
            int last = array.Length - 1;
            double number = 0;

            EcpDoubleFoldedSpring1Parameter ecp = new EcpDoubleFoldedSpring1Parameter();
            // Trace of the example above: i=0 "Name" is skipped, i=1 reads "L1" with value
            // array[2], the loop moves i to 3, reads "L2" with array[4], and then ends. A repeated
            // key overwrites the earlier value.
            for (int i = 0; i < last; i++)
            {
                key = array[i].Trim();
                if (key == string.Empty) { continue; }
                // An entry that is not a parameter name, such as the leading component name, is
                // skipped alone so the following key is not taken as its value.
                if (!IsParameterToken(key)) { continue; }

                // Pre-incrementing consumes the value entry, so the for-loop's own i++ lands on
                // the next key.
                value = array[++i].Trim();
                try
                {
                    // Matching is exact and case-sensitive. A key that passes IsParameterToken
                    // always reaches one of these cases, because both use the same eleven
                    // constants.
                    switch (key)
                    {
                        case ParameterTokens.Density:
                            number = double.Parse(value);
                            // Density has length exponent -3 and mass exponent 1, so the value is
                            // converted from the source's length and mass orders together.
                            number = DataStateManager.ConvertToStateUnit(number, lengthOrder, weightOrder, -3, 1);
                            ecp.Density = number;
                            break;
                        case ParameterTokens.L1:
                            number = double.Parse(value);
                            // Lengths, widths and thickness all take one length dimension and
                            // depend only on lengthOrder.
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.FirstLength = number;
                            break;
                        case ParameterTokens.L2:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.SecondLength = number;
                            break;
                        case ParameterTokens.L3:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.ThirdLength = number;
                            break;
                        case ParameterTokens.L4:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.ForthLength = number;
                            break;
                        case ParameterTokens.L5:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.FifthLength = number;
                            break;
                        case ParameterTokens.Resistivity:
                            // Resistivity goes straight to the setter without unit conversion, and
                            // ToOrderString writes it back the same way.
                            number = double.Parse(value);
                            ecp.Resistivity = number;
                            break;
                        case ParameterTokens.Thickness:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.Thickness = number;
                            break;
                        case ParameterTokens.W1:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.FirstWidth = number;
                            break;
                        case ParameterTokens.W2:
                            number = double.Parse(value);
                            number = DataStateManager.ConvertToStateUnit(number, UnitType.Length, lengthOrder);
                            ecp.SecondWidth = number;
                            break;
                        case ParameterTokens.YoungsModulus:
                            number = double.Parse(value);
                            // Young's modulus has length exponent -1, mass exponent 1 and time
                            // exponent -2, so all three orders take part.
                            number = DataStateManager.ConvertToStateUnit(number, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
                            ecp.YoungsModulus = number;
                            break;
                    }
                }
                catch
                {
                    // Any exception in the try block ends here and is rethrown with the key in the
                    // message. That includes a number double.Parse rejects and the
                    // ArgumentOutOfRangeException a setter raises for a negative value, so the
                    // caller sees one exception type.
                    string errer = key + "の記述形式に誤りがあります。";
                    throw new EcpFormatErrorException(errer);
                }
            }
            // The returned instance has no bounding box yet, because Parse never calls
            // UpdateBounds.
            return ecp;
        }

        /// <summary>
        /// Lets Parse skip entries such as the leading component name without consuming the next
        /// entry as a value.
        /// </summary>
        private static bool IsParameterToken(string key)
        {
            // The list is rebuilt on each call and holds the same eleven constants that Parse's
            // switch handles.
            string[] tokens = new string[] {
                ParameterTokens.L1, ParameterTokens.L2, ParameterTokens.L3, ParameterTokens.L4,
                ParameterTokens.L5, ParameterTokens.W1, ParameterTokens.W2, ParameterTokens.Thickness,
                ParameterTokens.YoungsModulus, ParameterTokens.Density, ParameterTokens.Resistivity };
            // Array.IndexOf compares strings ordinally, so "l1" or "L1 " would not match. Parse
            // trims entries before this check.
            return Array.IndexOf(tokens, key) >= 0;
        }

        /// <summary>
        /// このインスタンスと同じ値を保有する新しいインスタンスを生成して返します。
        /// </summary>
        /// <returns>このインスタンスと同一の値を保持するオブジェクト。</returns>
        public override EcpComponentParameter Copy()
        {
            // The parameterless constructor sets the component type. Copy then writes the fields
            // directly instead of using the setters, so the clone never raises OnChanged.
            EcpDoubleFoldedSpring1Parameter clone = new EcpDoubleFoldedSpring1Parameter();
            // Each box in the base list is added to the clone's own list, so adding or removing
            // boxes on one instance later does not change the other's list.
            foreach (BoundingBox3d box in this._boundingBoxes) { clone._boundingBoxes.Add(box); }
            clone._dataSeparator = this._dataSeparator;
            clone._density = this._density;
            // The arrays are copied element by element into the clone's own arrays, so the two
            // instances never share length or width storage.
            clone._length[0] = this._length[0];
            clone._length[1] = this._length[1];
            clone._length[2] = this._length[2];
            clone._length[3] = this._length[3];
            clone._length[4] = this._length[4];
            clone._resistivity = this._resistivity;
            clone._thickness = this._thickness;
            clone._width[0] = this._width[0];
            clone._width[1] = this._width[1];
            clone._youngsModulus = this._youngsModulus;
            return clone;
        }

        /// <summary>
        /// 指定したオブジェクトがこのインスタンスと等しいかどうかを調べます。
        /// </summary>
        /// <param name="obj">このインスタンスと比較する<see cref="System.Object"/></param>
        /// <returns>objがこのインスタンスと等しい場合はtrue、それ以外の場合はfalse。</returns>
        public override bool Equals(object obj)
        {
            // Requiring the exact runtime type means a parameter of another component type is
            // never equal, even if the base state matches.
            if (obj == null || obj.GetType() != this.GetType())
            { return false; }
            // Base-class state is checked first, and only then are the eleven values compared with
            // exact double equality.
            if (!base.Equals(obj)) { return false; }

            EcpDoubleFoldedSpring1Parameter comp = (EcpDoubleFoldedSpring1Parameter)obj;
            if (comp._length[0] != this._length[0]) { return false; }
            if (comp._length[1] != this._length[1]) { return false; }
            if (comp._length[2] != this._length[2]) { return false; }
            if (comp._length[3] != this._length[3]) { return false; }
            if (comp._length[4] != this._length[4]) { return false; }
            if (comp._width[0] != this._width[0]) { return false; }
            if (comp._width[1] != this._width[1]) { return false; }
            if (comp._thickness != this._thickness) { return false; }
            if (comp._youngsModulus != this._youngsModulus) { return false; }
            if (comp._density != this._density) { return false; }
            if (comp._resistivity != this._resistivity) { return false; }

            return true;
        }

        /// <summary>
        /// このインスタンスのハッシュ コードを返します。
        /// </summary>
        /// <returns>32 ビット符号付き整数のハッシュ コード。</returns>
        public override int GetHashCode()
        {
            // Each value's hash is XOR-ed into the base hash, so equal instances, which have equal
            // values, always produce equal hash codes.
            int hashCode = base.GetHashCode();
            hashCode ^= this._length[0].GetHashCode();
            hashCode ^= this._length[1].GetHashCode();
            hashCode ^= this._length[2].GetHashCode();
            hashCode ^= this._length[3].GetHashCode();
            hashCode ^= this._length[4].GetHashCode();
            hashCode ^= this._width[0].GetHashCode();
            hashCode ^= this._width[1].GetHashCode();
            hashCode ^= this._thickness.GetHashCode();
            hashCode ^= this._youngsModulus.GetHashCode();
            hashCode ^= this._density.GetHashCode();
            hashCode ^= this._resistivity.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// 現在のインスタンスを表す文字列を表す<see cref="string"/>文字列を返します。
        /// </summary>
        /// <param name="lengthOrder">長さの次元</param>
        /// <param name="weightOrder">質量の次元</param>
        /// <param name="timeOrder">時間の次元</param>
        /// <returns>現在のインスタンスを表す<see cref="string"/>文字列。</returns>
        public override string ToOrderString(OrderType lengthOrder,
            OrderType weightOrder, OrderType timeOrder)
        {
            // Working on copies means the conversion back to the requested orders never changes
            // the stored state-unit values.
            double[] length = new double[] { this._length[0], this._length[1], this._length[2], this._length[3], this._length[4] };
            double[] width = new double[] { this._width[0], this._width[1] };
            double thickness = this._thickness;
            double youngsModulus = this._youngsModulus;
            double density = this._density;
            double resistivity = this._resistivity;
            // Lengths, widths and thickness use the inverse of the conversion Parse applies.
            // Density and Young's modulus use the same exponents as in Parse.
            for (int i = 0; i < 5; i++) { length[i] = DataStateManager.ConvertFromStateUnit(length[i], UnitType.Length, lengthOrder); }
            for (int i = 0; i < 2; i++) { width[i] = DataStateManager.ConvertFromStateUnit(width[i], UnitType.Length, lengthOrder); }
            thickness = DataStateManager.ConvertFromStateUnit(thickness, UnitType.Length, lengthOrder);
            youngsModulus = DataStateManager.ConvertFromStateUnit(youngsModulus, lengthOrder, weightOrder, timeOrder, -1, 1, -2);
            density = DataStateManager.ConvertFromStateUnit(density, lengthOrder, weightOrder, -3, 1);
            // Entries are joined with the instance's _dataSeparator, not with a bare space. The
            // "e" format gives six decimals and a three-digit exponent, for example 1e-6 becomes
            // "1.000000e-006" in an invariant-style culture.
            string expression = string.Empty;
            expression += ParameterTokens.L1 + "=" + length[0].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L2 + "=" + length[1].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L3 + "=" + length[2].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L4 + "=" + length[3].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L5 + "=" + length[4].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.W1 + "=" + width[0].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.W2 + "=" + width[1].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.Thickness + "=" + thickness.ToString("e") + this._dataSeparator;
            expression += ParameterTokens.YoungsModulus + "=" + youngsModulus.ToString("e") + this._dataSeparator;
            expression += ParameterTokens.Density + "=" + density.ToString("e") + this._dataSeparator;
            expression += ParameterTokens.Resistivity + "=" + resistivity.ToString("e");
            return expression;
        }

        /// <summary>
        /// 構成要素の位置合わせの規則に関するデータを取得します。
        /// </summary>
        /// <value>位置合わせの規則に関するデータ配列。</value>
        public override GeometryAlignmentTableData[] AlignmentData
        {
            // A new array is built on every read, so callers may modify the returned entries
            // without affecting later reads.
            get
            {
                // FirstハードリンクノードのY+に仮想ハードリンクノード
                // SecondハードリンクノードのY+に仮想ハードリンクノード

                GeometryAlignmentTableData[] datas = new GeometryAlignmentTableData[4];
                // The four entries are numbered 1 to 4 in the third argument. Entries 2 and 4
                // carry the non-zero pairs (1,1) and (2,2) with ConfigurationNumberType.Single,
                // and entries 1 and 3 carry zeros with None.
                datas[0] = new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring1, 1, 1, 0, 0, ConfigurationNumberType.None);
                datas[1] = new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring1, 1, 2, 1, 1, ConfigurationNumberType.Single);
                datas[2] = new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring1, 1, 3, 0, 0, ConfigurationNumberType.None);
                datas[3] = new GeometryAlignmentTableData(EcpComponentType.DoubleFoldedSpring1, 1, 4, 2, 2, ConfigurationNumberType.Single);
                return datas;
            }
        }

        /// <summary>
        /// バウンディングボックスの大きさを更新します。
        /// </summary>
        /// <remarks>ポイント位置は設定しても変更されません。</remarks>
        public override void UpdateBounds()
        {
            // With exactly one existing box, its minimum corner is kept as the location, so only
            // the size is refreshed. With no boxes, or with more than one, the box is placed at
            // the origin instead.
            if (this._boundingBoxes.Count == 1)
            {
                this.UpdateBounds(this._boundingBoxes[0].MinLocation);
            }
            else
            {
                this.UpdateBounds(Point3d.Zero);
            }
        }

        /// <summary>
        /// Recomputes the first bounding box at the given location. A box is added first if the
        /// list is empty, so index 0 is always valid below, and any boxes after the first are left
        /// untouched.
        /// </summary>
        public override void UpdateBounds(Point3d location)
        {
            int count = this._boundingBoxes.Count;
            if (count < 1)
            {
                this._boundingBoxes.Add(BoundingBox3d.Empty);
            }

            // X = L1 + L5 − L3, Y = 2·(L2 + L4) + 5·W1, Z = thickness, and W2 does not enter. For
            // example, L1=10, L5=4 and L3=2 give X=12, and L2=3, L4=1 and W1=0.5 give
            // Y=2·4+2.5=10.5.
            Size3d bound = new Size3d(
                this._length[0] + this._length[4] - this._length[2],
                2.0 * (this._length[1] + this._length[3]) + 5.0 * this._width[0],
                this._thickness);

            BoundingBox3d _bounds = new BoundingBox3d(location, bound);

            // OnChanged is raised only when the box actually differs, so calling UpdateBounds
            // again with unchanged values sends no notification.
            if (_bounds != this._boundingBoxes[0])
            {
                this._boundingBoxes[0] = _bounds;
                this.OnChanged();
            }
        }

        /// <summary>
        /// このインスタンスを表す文字列を表す<see cref="string"/>文字列を返します。
        /// </summary>
        /// <returns>このインスタンスを表す<see cref="string"/>文字列。</returns>
        public override string ToString()
        {
            // Unlike ToOrderString, this prints the raw state-unit values, with no unit
            // conversion.
            string expression = string.Empty;
            expression += ParameterTokens.L1 + "=" + _length[0].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L2 + "=" + _length[1].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L3 + "=" + _length[2].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L4 + "=" + _length[3].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.L5 + "=" + _length[4].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.W1 + "=" + _width[0].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.W2 + "=" + _width[1].ToString("e") + this._dataSeparator;
            expression += ParameterTokens.Thickness + "=" + _thickness.ToString("e") + this._dataSeparator;
            expression += ParameterTokens.YoungsModulus + "=" + _youngsModulus.ToString("e") + this._dataSeparator;
            expression += ParameterTokens.Density + "=" + _density.ToString("e") + this._dataSeparator;
            expression += ParameterTokens.Resistivity + "=" + _resistivity.ToString("e");
            return expression;
        }

        /// <summary>
        /// 指定した2つのパラメータが等しいかどうかを調べます。
        /// </summary>
        /// <param name="left">左辺の<see cref="EcpDoubleFoldedSpring1Parameter"/>。</param>
        /// <param name="right">右辺の<see cref="EcpDoubleFoldedSpring1Parameter"/>。</param>
        /// <returns><paramref name="left"/>と<paramref name="right"/>が同じ場合はtrue、それ以外はfalse。</returns>
        public static bool operator ==(EcpDoubleFoldedSpring1Parameter left, EcpDoubleFoldedSpring1Parameter right)
        {
            // ReferenceEquals also returns true when both sides are null, so null == null holds.
            if (object.ReferenceEquals(left, right)) { return true; }
            // Casting to object uses the reference comparison, so this check does not recurse into
            // this operator.
            if ((object)left == null || (object)right == null) { return false; }
            // Two distinct instances compare by value through Equals.
            return left.Equals(right);
        }

        /// <summary>
        /// 指定した2つのパラメータが等しくないかどうかを調べます。
        /// </summary>
        /// <param name="left">左辺の<see cref="EcpDoubleFoldedSpring1Parameter"/>。</param>
        /// <param name="right">右辺の<see cref="EcpDoubleFoldedSpring1Parameter"/>。</param>
        /// <returns><paramref name="left"/>と<paramref name="right"/>が異なる場合はtrue、それ以外はfalse。</returns>
        public static bool operator !=(EcpDoubleFoldedSpring1Parameter left, EcpDoubleFoldedSpring1Parameter right)
        {
            // Defined as the negation of ==, so the two operators always agree, including for
            // null.
            return !(left == right);
        }

        /// <summary>
        /// 厚みを表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double Thickness
        {
            get { return _thickness; }
            set
            {
                // A negative value throws before anything is stored, so the field keeps its
                // previous value. The setter does not recompute the bounding box, so UpdateBounds
                // must be called to refresh Z.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                // Assigning the current value again is a no-op and raises no OnChanged.
                if (value != this._thickness)
                {
                    this._thickness = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第1の梁の長さを表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double FirstLength
        {
            get { return _length[0]; }
            set
            {
                // Like every setter here, it rejects negatives and notifies only on a real change.
                // This length adds to the X size of the bounding box.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._length[0])
                {
                    this._length[0] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第1の梁の幅を表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double FirstWidth
        {
            get { return _width[0]; }
            set
            {
                // This width adds five times its value to the Y size of the bounding box.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._width[0])
                {
                    this._width[0] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第2の梁の長さを表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double SecondLength
        {
            get { return _length[1]; }
            set
            {
                // This length counts twice in the Y size of the bounding box.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._length[1])
                {
                    this._length[1] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第2の梁の幅を表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double SecondWidth
        {
            get { return _width[1]; }
            set
            {
                // Validated like the others, but this width is not used in the bounding-box
                // formula.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._width[1])
                {
                    this._width[1] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第3の梁の長さを表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double ThirdLength
        {
            get { return _length[2]; }
            set
            {
                // This length is subtracted from the X size, so a large value can make that size
                // smaller.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._length[2])
                {
                    this._length[2] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第4の梁の長さを表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double ForthLength
        {
            get { return _length[3]; }
            set
            {
                // This length counts twice in the Y size, together with the second length.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._length[3])
                {
                    this._length[3] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 第5の梁の長さを表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double FifthLength
        {
            get { return _length[4]; }
            set
            {
                // This length adds to the X size, together with the first length.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._length[4])
                {
                    this._length[4] = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// ヤング係数を表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double YoungsModulus
        {
            get { return _youngsModulus; }
            set
            {
                // Zero is accepted and only negatives are rejected. Parse stores its converted
                // values through this setter.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._youngsModulus)
                {
                    this._youngsModulus = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 密度を表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double Density
        {
            get { return _density; }
            set
            {
                // A negative value met by Parse raises this exception, which Parse reports as a
                // format error for the Density key.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._density)
                {
                    this._density = value;
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// 抵抗率を表す<see cref="double"/>値を取得、もしくは設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">valueが負の数です。</exception>
        public double Resistivity
        {
            get { return _resistivity; }
            set
            {
                // Only the sign is checked, because resistivity undergoes no unit conversion
                // anywhere here.
                if (value < 0) { throw new ArgumentOutOfRangeException(); }
                if (value != this._resistivity)
                {
                    this._resistivity = value;
                    this.OnChanged();
                }
            }
        }
    }
}
