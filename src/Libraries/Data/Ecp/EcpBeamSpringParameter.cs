using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// <para>EcpBeamSpringParameter は、EcpBeamSpringコンポーネントに適用するパラメータを管理するクラスです。</para>
	/// <para>File description: EcpBeamSpringParameter is the class that manages parameter for EcpBeamSpring component.</para>
	/// </summary>
	public sealed class EcpBeamSpringParameter : EcpComponentParameter
	{
		#region private variables

		/// <summary>
		/// 梁要素の長さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _length;

		/// <summary>
		/// 梁要素の幅を保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _width;

		/// <summary>
		/// 梁要素の厚さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _thickness;

		/// <summary>
		/// 梁要素のヤング率を保持します。単位は「g/cm/s2 = 0.1 Pa」（デフォルト値）。
		/// </summary>
		private double _youngsModulus;

		/// <summary>
		///梁要素の密度を保持します。単位は「g/cm3」（デフォルト値）。
		/// </summary>
		private double _density;

		/// <summary>
		/// 梁要素の抵抗率を保持します。単位は「Ω・cm」（デフォルト値）。
		/// </summary>
		private double _resistivity;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// デフォルトの値でインスタンスを初期化します。
		/// </summary>
		public EcpBeamSpringParameter()
			: base(EcpComponentType.BeamSpring)
		{ }

		#endregion

		/// <summary>
		/// <para>テキストを入力形式に合わせて中身を解析して EcpBeamSpringParameter にして返します。</para>
		/// <para>Parse text data to type of "EcpBeamSpringParameter", and return the parameter data.</para>
		/// </summary>
		/// <param name="source">解析するテキストデータ。</param>
		/// <param name="lengthOrder">解析する文字列中に含まれると想定する長さを表す単位の位数種別。</param>
		/// <param name="weightOrder">解析する文字列中に含まれると想定する質量を表す単位の位数種別。</param>
		/// <param name="timeOrder">解析する文字列中に含まれると想定する時間を表す単位の位数種別。</param>
		/// <returns>解析結果。</returns>
		public static EcpBeamSpringParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			string formatErrorElementName = string.Empty;
			string control = string.Empty;
			// Same name/value pairing as the other Parse methods: split on spaces and '=', with
			// empty entries skipped.
			string[] targetArray = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			int tcount = targetArray.Length - 1;

			double v = 0.0;
			EcpBeamSpringParameter temp = new EcpBeamSpringParameter();
			for (int i = 0; i < tcount; i++)
			{
				formatErrorElementName = targetArray[i].Trim();
				if (formatErrorElementName == string.Empty) { continue; }

				// Moves past the value entry, so each loop pass handles one name and its value.
				control = targetArray[++i].Trim();
				try
				{
					switch (formatErrorElementName)
					{
						case ParameterTokens.Density:
							v = double.Parse(control);

							// 換算 g/cm3 --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, lengthOrder, weightOrder, -3, 1);

							// 代入
							temp.Density = v;
							break;
						case ParameterTokens.Length:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.Length = v;
							break;
						case ParameterTokens.Resistivity:
							v = double.Parse(control);

							// 代入
							temp.Resistivity = v;
							break;
						case ParameterTokens.Thickness:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.Thickness = v;
							break;
						case ParameterTokens.Width:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.Width = v;
							break;
						case ParameterTokens.YoungsModulus:
							v = double.Parse(control);

							// 換算 g/cm/s2 --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(
									v, lengthOrder, weightOrder, timeOrder, -1, 1, -2);

							// 代入
							temp.YoungsModulus = v;
							break;
					}
				}
				catch
				{
					// Parse and range errors, including negatives rejected by the setters, both
					// surface as a format error for this element name.
					formatErrorElementName += "の記述形式に誤りがあります。";
					throw new EcpFormatErrorException(formatErrorElementName);
				}
			}

			// 結果を返す
			return temp;
		}

		/// <summary>
		/// <para>現在のオブジェクトと同じ値を持つ新しいオブジェクトのインスタンスを作成して返します。</para>
		/// <para>Make and return an instance of a new object with same value with this object.</para>
		/// </summary>
		/// <returns>コピーしたインスタンス。</returns>
		public override EcpComponentParameter Copy()
		{
			EcpBeamSpringParameter temp = new EcpBeamSpringParameter();
			foreach (BoundingBox3d bounds in _boundingBoxes)
			{
				temp._boundingBoxes.Add(bounds);
			}

			// Fields are assigned directly, so copying raises no change event.
			temp._dataSeparator = this._dataSeparator;
			temp._density = this._density;
			temp._length = this._length;
			temp._resistivity = this._resistivity;
			temp._thickness = this._thickness;
			temp._width = this._width;
			temp._youngsModulus = this._youngsModulus;

			// 結果を返す
			return temp;
		}

		/// <summary>
		/// <para>このオブジェクトとオブジェクト obj が等しいかどうかを判断します。</para>
		/// <para>Compare this object with the specific object, and returns value that indicates whether the 2 objects.</para>
		/// </summary>
		/// <param name="obj">判断対象のオブジェクト。</param>
		/// <returns>判断結果。</returns>
		public override bool Equals(object obj)
		{
			//return false if the object is null or isn't of this type
			if (obj == null || obj.GetType() != this.GetType()) { return false; }

			if (!base.Equals(obj)) { return false; }

			// convert for comparison
			EcpBeamSpringParameter t = (EcpBeamSpringParameter)obj;

			if (t._length != this._length) { return false; }
			if (t._width != this._width) { return false; }
			if (t._thickness != this._thickness) { return false; }
			if (t._youngsModulus != this._youngsModulus) { return false; }
			if (t._density != this._density) { return false; }
			if (t._resistivity != this._resistivity) { return false; }
			return true;
		}

		/// <summary>
		/// <para>このオブジェクトのハッシュコードを取得します。</para>
		/// <para>Gets the hashcode to identify this object.</para>
		/// </summary>
		/// <returns>このインスタンスのハッシュコード。</returns>
		public override int GetHashCode()
		{
			int retval = base.GetHashCode();
			// This plain assignment replaces the base hash instead of combining with it, so only
			// the six fields feed the result.
			retval = this._length.GetHashCode();
			retval ^= this._width.GetHashCode();
			retval ^= this._thickness.GetHashCode();
			retval ^= this._youngsModulus.GetHashCode();
			retval ^= this._density.GetHashCode();
			retval ^= this._resistivity.GetHashCode();
			return retval;
		}

		/// <summary>
		/// <para>オブジェクトを、指定した長さの位数および質量の位数と時間（速度の場合）の位数の単位系に合わせた文字列データに変換します。</para>
		/// <para>Converts object to string data that is unit system of the set length, weight, and
		/// time in arguments.</para>
		/// </summary>
		/// <param name="lengthOrder">出力する長さの位数方。</param>
		/// <param name="weightOrder">出力する質量の位数。</param>
		/// <param name="timeOrder">出力する時間の位数。</param>
		/// <returns>作成した文字列。</returns>
		public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			// 現在値を格納
			double length = this._length;
			double width = this._width;
			double thickness = this._thickness;
			double youngsModulus = this._youngsModulus;
			double density = this._density;
			// Resistivity is not converted, which matches Parse reading it without conversion.
			double resistivity = this._resistivity;

			// 換算 件の単位系 --> cm
			length = DataStateManager.ConvertFromStateUnit(length, UnitType.Length, lengthOrder);
			width = DataStateManager.ConvertFromStateUnit(width, UnitType.Length, lengthOrder);
			thickness = DataStateManager.ConvertFromStateUnit(thickness, UnitType.Length, lengthOrder);
			// g/cm/s2単位系に統一
			youngsModulus = DataStateManager.ConvertFromStateUnit(
					youngsModulus, lengthOrder, weightOrder, timeOrder, -1, 1, -2);

			// g/cm3単位系に統一
			density = DataStateManager.ConvertFromStateUnit(
					density, lengthOrder, weightOrder, -3, 1);

			// 書式適用
			string retval = string.Empty;
			retval += ParameterTokens.Length + "=" + length.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Width + "=" + width.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Thickness + "=" + thickness.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.YoungsModulus + "=" + youngsModulus.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Density + "=" + density.ToString("e") + this._dataSeparator;
			// Output uses the Parse tokens and '=', so it can be read back using the same unit
			// orders.
			retval += ParameterTokens.Resistivity + "=" + resistivity.ToString("e");

			// return
			return retval;
		}

		/// <summary>
		/// <para>現在のオブジェクトを表す文字列を返します。</para>
		/// <para>Returns a string that represents  this object.</para>
		/// </summary>
		/// <returns>現在のオブジェクトを表す文字列。</returns>
		public override string ToString()
		{
			// 書式適用
			string retval = string.Empty;
			retval += ParameterTokens.Length + "=" + this._length.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Width + "=" + this._width.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Thickness + "=" + this._thickness.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.YoungsModulus + "=" + this._youngsModulus.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Density + "=" + this._density.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Resistivity + "=" + this._resistivity.ToString("e");

			// return
			return retval;
		}

		/// <summary>
		/// 現在のパラメータを元に、境界ボックスの座標を(0,0,0)で更新します。
		/// </summary>
		public override void UpdateBounds()
		{
			// 第一要素を指定して更新
			if (_boundingBoxes.Count == 1)
			{
				// With one box present its minimum corner is reused as the location, keeping the
				// position while the size is refreshed.
				this.UpdateBounds(this._boundingBoxes[0].MinLocation);
				return;
			}

			// 座標を(0,0,0)で更新
			this.UpdateBounds(Point3d.Zero);
		}

		/// <summary>
		/// 現在のパラメータを元に、境界ボックスの座標を更新します。
		/// </summary>
		/// <param name="location">基準となる座標</param>
		public override void UpdateBounds(Point3d location)
		{
			int count = this._boundingBoxes.Count;
			if (count < 1)
			{
				// Makes sure index 0 exists before it is compared and written.
				this._boundingBoxes.Add(BoundingBox3d.Empty);
			}

			Size3d dim = new Size3d(this._length, this._width, this._thickness);
			BoundingBox3d bounds = new BoundingBox3d(location, dim);

			// 更新
			if (bounds != this._boundingBoxes[0])
			{
				this._boundingBoxes[0] = bounds;

				// 変更イベント送出
				this.OnChanged();
			}
		}

		/// <summary>
		/// 指定した EcpBeamSpringParameter が等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="left">比較するオブジェクト。</param>
		/// <param name="right">比較するオブジェクト。</param>
		/// <returns>判定結果。</returns>
		public static bool operator ==(EcpBeamSpringParameter left, EcpBeamSpringParameter right)
		{
			// 同じオブジェクトへの参照(つまり2つがnull)、又は両方ともnullならtrue
			if (object.ReferenceEquals(left, right))
			{ return true; }

			// どちらか一方がnullならfalse
			if (((object)left == null) || ((object)right == null))
			{ return false; }

			return left.Equals(right);
		}

		/// <summary>
		/// 指定した EcpBeamSpringParameter が等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="left">比較するオブジェクト。</param>
		/// <param name="right">比較するオブジェクト。</param>
		/// <returns>判定結果。</returns>
		public static bool operator !=(EcpBeamSpringParameter left, EcpBeamSpringParameter right)
		{
			return !(left == right);
		}

		#region プロパティ

		/// <summary>
		/// <para>(継承です。説明は、継承元を参照下さい。)
		/// 接続情報の配置を定めたテーブルデータを取得します。</para>
		/// </summary>
		public override GeometryAlignmentTableData[] AlignmentData
		{
			get
			{
				// Four entries at positions 1 to 4 of group 1; positions 1 and 3 carry zeros and
				// None, and 2 and 4 are Single.
				GeometryAlignmentTableData[] retval = new GeometryAlignmentTableData[4];
				retval[0] = new GeometryAlignmentTableData(
						EcpComponentType.BeamSpring, 1, 1, 0, 0, ConfigurationNumberType.None);
				retval[1] = new GeometryAlignmentTableData(
						EcpComponentType.BeamSpring, 1, 2, 1, 1, ConfigurationNumberType.Single);
				retval[2] = new GeometryAlignmentTableData(
						EcpComponentType.BeamSpring, 1, 3, 0, 0, ConfigurationNumberType.None);
				retval[3] = new GeometryAlignmentTableData(
						EcpComponentType.BeamSpring, 1, 4, 2, 2, ConfigurationNumberType.Single);
				return retval;
			}
		}

		/// <summary>
		/// 梁要素の密度を取得、もしくは設定します。
		/// </summary>
		public double Density
		{
			get { return _density; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _density)
				{
					_density = value;
					this.OnChanged();
				}
			}
		}


		/// <summary>
		/// 梁要素の長さを取得、もしくは設定します。
		/// </summary>
		public double Length
		{
			get { return _length; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _length)
				{
					_length = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 梁要素の抵抗率を取得、もしくは設定します。
		/// </summary>
		public double Resistivity
		{
			get { return _resistivity; }
			set
			{
				// Resistivity, like the dimensions, may be zero but not negative.
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _resistivity)
				{
					_resistivity = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 梁要素の厚さを取得、もしくは設定します。
		/// </summary>
		public double Thickness
		{
			get { return _thickness; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _thickness)
				{
					_thickness = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 梁要素の幅を取得、もしくは設定します。
		/// </summary>
		public double Width
		{
			get { return _width; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _width)
				{
					_width = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 梁要素のヤング率を取得、もしくは設定します。
		/// </summary>
		public double YoungsModulus
		{
			get { return _youngsModulus; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _youngsModulus)
				{
					_youngsModulus = value;
					this.OnChanged();
				}
			}
		}

		#endregion

		/// <summary>
		/// <para>parseの際、tagデータの解析に使用するトークンを集めたクラス。</para>
		/// <para>Class gathering tokens used for analysis of tag data.</para>
		/// </summary>
		public sealed class ParameterTokens
		{
			/// <summary>長さ。</summary>
			public const string Length = "L";

			/// <summary>幅。</summary>
			public const string Width = "W";

			/// <summary>厚さ。</summary>
			public const string Thickness = "T";

			/// <summary>ヤング率。</summary>
			public const string YoungsModulus = "Young";

			/// <summary>密度。</summary>
			public const string Density = "Density";

			/// <summary>抵抗率。</summary>
			public const string Resistivity = "Resistivity";
		}
	}
}
