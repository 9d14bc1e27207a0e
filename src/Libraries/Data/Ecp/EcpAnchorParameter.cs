using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// <para>EcpAnchorParameter は、Anchorコンポーネントに適用するパラメータを管理するクラスです。</para>
	/// <para>File description: EcpAnchorParameter is the class that manages parameter for Anchor component.</para>
	/// </summary>
	public sealed class EcpAnchorParameter : EcpComponentParameter
	{
		#region private variables

		/// <summary>
		/// アンカー要素の長さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _length;

		/// <summary>
		/// アンカー要素の幅を保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _width;

		/// <summary>
		/// アンカー要素の厚さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _thickness;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// デフォルトの値でインスタンスを初期化します。
		/// </summary>
		public EcpAnchorParameter()
			: base(EcpComponentType.Anchor)
		{ }

		#endregion

		/// <summary>
		/// <para>テキストを入力形式に合わせて中身を解析して EcpAnchorParameter にして返します。</para>
		/// <para>Parse text data to type of "EcpAnchorParameter", and return the parameter data.</para>
		/// </summary>
		/// <param name="source">解析するテキストデータ。</param>
		/// <param name="lengthOrder">解析する文字列中に含まれると想定する長さを表す単位の位数種別。</param>
		/// <returns>解析結果。</returns>
		public static EcpAnchorParameter Parse(string source, OrderType lengthOrder)
		{
			string formatErrorElementName = string.Empty;
			string control = string.Empty;
			// Tokens and values are split on spaces and '='; length, width and thickness are all
			// converted with lengthOrder only.
			string[] targetArray = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			// Stops one short of the end so that a name at the very end has no value read past the
			// array.
			int tcount = targetArray.Length - 1;

			double v = 0.0;
			EcpAnchorParameter temp = new EcpAnchorParameter();
			for (int i = 0; i < tcount; i++)
			{
				formatErrorElementName = targetArray[i].Trim();
				if (formatErrorElementName == string.Empty) { continue; }

				// Consumes the value entry; a name that matches no token still has its value
				// skipped.
				control = targetArray[++i].Trim();
				try
				{
					switch (formatErrorElementName)
					{
						case ParameterTokens.Length:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.Length = v;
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
					}
				}
				catch
				{
					// Covers number format errors as well as negatives thrown by the setters.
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
			EcpAnchorParameter temp = new EcpAnchorParameter();
			foreach (BoundingBox3d bounds in _boundingBoxes)
			{
				temp._boundingBoxes.Add(bounds);
			}

			// Direct field copies skip validation and raise no change event.
			temp._dataSeparator = this._dataSeparator;
			temp._length = this._length;
			temp._thickness = this._thickness;
			temp._width = this._width;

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
			EcpAnchorParameter t = (EcpAnchorParameter)obj;

			if (t._length != this._length) { return false; }
			if (t._width != this._width) { return false; }
			if (t._thickness != this._thickness) { return false; }
			return true;
		}

		/// <summary>
		/// <para>このオブジェクトのハッシュコードを取得します。</para>
		/// <para>Gets the hashcode to identify this object.</para>
		/// </summary>
		/// <returns>このインスタンスのハッシュコード。</returns>
		public override int GetHashCode()
		{
			// Base hash XORed with the three dimensions, matching the fields compared in Equals.
			int retval = base.GetHashCode();

			retval ^= this._length.GetHashCode();
			retval ^= this._width.GetHashCode();
			retval ^= this._thickness.GetHashCode();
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

			// 換算 件の単位系 --> cm
			length = DataStateManager.ConvertFromStateUnit(length, UnitType.Length, lengthOrder);
			width = DataStateManager.ConvertFromStateUnit(width, UnitType.Length, lengthOrder);
			thickness = DataStateManager.ConvertFromStateUnit(thickness, UnitType.Length, lengthOrder);

			// 書式適用
			string retval = string.Empty;
			// The Thickness token here is "Thi", not "T" as for the beam spring, so text cannot be
			// reused across the two types.
			retval += ParameterTokens.Length + "=" + length.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Width + "=" + width.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Thickness + "=" + thickness.ToString("e");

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
			retval += ParameterTokens.Thickness + "=" + this._thickness.ToString("e");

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
				// Reuses the existing box's minimum corner so the anchor keeps its position when
				// its size is refreshed.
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
				// Guarantees index 0 exists before it is compared and replaced.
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
		/// 指定した EcpAnchorParameter が等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="left">比較するオブジェクト。</param>
		/// <param name="right">比較するオブジェクト。</param>
		/// <returns>判定結果。</returns>
		public static bool operator ==(EcpAnchorParameter left, EcpAnchorParameter right)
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
		/// 指定した EcpAnchorParameter が等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="left">比較するオブジェクト。</param>
		/// <param name="right">比較するオブジェクト。</param>
		/// <returns>判定結果。</returns>
		public static bool operator !=(EcpAnchorParameter left, EcpAnchorParameter right)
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
				// Four positions in group 1, all Multi, in the same layout as the frame's first
				// group.
				GeometryAlignmentTableData[] retval = new GeometryAlignmentTableData[4];
				retval[0] = new GeometryAlignmentTableData(
						EcpComponentType.Anchor, 1, 1, 4, 1, ConfigurationNumberType.Multi);
				retval[1] = new GeometryAlignmentTableData(
						EcpComponentType.Anchor, 1, 2, 1, 1, ConfigurationNumberType.Multi);
				retval[2] = new GeometryAlignmentTableData(
						EcpComponentType.Anchor, 1, 3, 2, 1, ConfigurationNumberType.Multi);
				retval[3] = new GeometryAlignmentTableData(
						EcpComponentType.Anchor, 1, 4, 3, 1, ConfigurationNumberType.Multi);
				return retval;
			}
		}

		/// <summary>
		/// アンカー要素の長さを取得、もしくは設定します。
		/// </summary>
		public double Length
		{
			get { return _length; }
			set
			{
				// Zero is allowed; only negatives throw, and equal values raise no change event.
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _length)
				{
					_length = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// アンカー要素の厚さを取得、もしくは設定します。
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
		/// アンカー要素の幅を取得、もしくは設定します。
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
			public const string Thickness = "Thi";
		}
	}
}
