using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// <para>EcpRigidBodyFrameParameter は、S−ベクターテンプレートに基づいたEcpのフレーム要素用のパラメータを管理するクラスです。</para>
	/// <para>File description: EcpRigidBodyFrameParameter is the class that manages parameter for frame element
	/// of Ecp based on S-Vector template.</para>
	/// </summary>
	public sealed class EcpRigidBodyFrameParameter : EcpComponentParameter
	{
		#region private variables

		/// <summary>
		/// 剛体フレーム要素の内部長さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _innerLength;

		/// <summary>
		/// 剛体フレーム要素の外部長さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _outerLength;

		/// <summary>
		/// 剛体フレーム要素の内部幅を保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _innerWidth;

		/// <summary>
		/// 剛体フレーム要素の外部幅を保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _outerWidth;

		/// <summary>
		/// 剛体フレーム要素の厚さを保持します。単位は「cm」（デフォルト値）。
		/// </summary>
		private double _thickness;

		/// <summary>
		/// 剛体フレーム要素の密度を保持します。単位は「g/cm3」（デフォルト値）。
		/// </summary>
		private double _density;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// デフォルトの値でインスタンスを初期化します。
		/// </summary>
		public EcpRigidBodyFrameParameter()
			: base(EcpComponentType.RigidBodyFrame)
		{ }

		#endregion

		/// <summary>
		/// <para>テキストを入力形式に合わせて中身を解析して EcpRigidBodyFrameParameter にして返します。</para>
		/// <para>Parse text data to type of "EcpRigidBodyFrameParameter", and return the parameter data.</para>
		/// </summary>
		/// <param name="source">解析するテキストデータ。</param>
		/// <param name="lengthOrder">解析する文字列中に含まれると想定する長さを表す単位の位数種別。</param>
		/// <param name="weightOrder">解析する文字列中に含まれると想定する質量を表す単位の位数種別。</param>
		/// <returns>解析結果。</returns>
		public static EcpRigidBodyFrameParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder)
		{
			string formatErrorElementName = string.Empty;
			string control = string.Empty;
			// Tokens and values are both split on spaces and on '=', so "Li=1.0e-3 Lo=2.0e-3"
			// becomes alternating name and value entries; a name with no value after it is never
			// read.
			string[] targetArray = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			// The loop stops one short of the end so the value lookup at targetArray[++i] cannot
			// run past the array; a lone trailing name is dropped silently.
			int tcount = targetArray.Length - 1;

			double v = 0.0;
			EcpRigidBodyFrameParameter temp = new EcpRigidBodyFrameParameter();
			for (int i = 0; i < tcount; i++)
			{
				formatErrorElementName = targetArray[i].Trim();
				// Empty entries from doubled spaces or a space beside '=' are dropped by the split;
				// entries that are blank after trimming are skipped so pairing stays aligned on the
				// next real name.
				if (formatErrorElementName == string.Empty) { continue; }

				// The pre-increment consumes the value entry, so together with the loop's i++ each
				// pass moves forward two entries.
				control = targetArray[++i].Trim();
				try
				{
					// A name that matches no token is ignored, but its following entry is still
					// consumed as its value.
					switch (formatErrorElementName)
					{
						case ParameterTokens.Density:
							// double.Parse uses the current culture, so a decimal comma or point
							// in the text must match the machine's number format.
							v = double.Parse(control);

							// 換算 g/cm3 --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, lengthOrder, weightOrder, -3, 1);

							// 代入
							temp.Density = v;
							break;
						case ParameterTokens.InnerLength:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.InnerLength = v;
							break;
						case ParameterTokens.InnerWidth:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.InnerWidth = v;
							break;
						case ParameterTokens.OuterLength:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.OuterLength = v;
							break;
						case ParameterTokens.OuterWidth:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.OuterWidth = v;
							break;
						case ParameterTokens.Thickness:
							v = double.Parse(control);

							// 換算 cm --> 内部単位系
							v = DataStateManager.ConvertToStateUnit(v, UnitType.Length, lengthOrder);

							// 代入
							temp.Thickness = v;
							break;
					}
				}
				catch
				{
					// Any failure, whether a bad number or a negative value rejected by a setter,
					// is reported under the element name alone; the inner exception is not kept.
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
			EcpRigidBodyFrameParameter temp = new EcpRigidBodyFrameParameter();
			// BoundingBox3d is copied element by element into the new instance's own list, so
			// adding or removing boxes on the copy leaves this one unchanged.
			foreach (BoundingBox3d bounds in _boundingBoxes)
			{
				temp._boundingBoxes.Add(bounds);
			}

			// Fields are set directly rather than through the properties, so the copy raises no
			// change event and skips the negative-value checks.
			temp._dataSeparator = this._dataSeparator;
			temp._density = this._density;
			temp._innerLength = this._innerLength;
			temp._innerWidth = this._innerWidth;
			temp._outerLength = this._outerLength;
			temp._outerWidth = this._outerWidth;
			temp._thickness = this._thickness;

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

			// Shared base state is compared first; only then are the frame dimensions and density
			// compared, using exact floating-point equality.
			if (!base.Equals(obj)) { return false; }

			// convert for comparison
			EcpRigidBodyFrameParameter t = (EcpRigidBodyFrameParameter)obj;

			if (t._innerLength != this._innerLength) { return false; }
			if (t._innerWidth != this._innerWidth) { return false; }
			if (t._outerLength != this._outerLength) { return false; }
			if (t._outerWidth != this._outerWidth) { return false; }
			if (t._thickness != this._thickness) { return false; }
			if (t._density != this._density) { return false; }
			return true;
		}

		/// <summary>
		/// <para>このオブジェクトのハッシュコードを取得します。</para>
		/// <para>Gets the hashcode to identify this object.</para>
		/// </summary>
		/// <returns>このインスタンスのハッシュコード。</returns>
		public override int GetHashCode()
		{
			// Starts from the base hash and XORs each field, so objects that compare equal always
			// produce the same value.
			int retval = base.GetHashCode();

			retval ^= this._innerLength.GetHashCode();
			retval ^= this._innerWidth.GetHashCode();
			retval ^= this._outerLength.GetHashCode();
			retval ^= this._outerWidth.GetHashCode();
			retval ^= this._thickness.GetHashCode();
			retval ^= this._density.GetHashCode();
			return retval;
		}

		/// <summary>
		/// <para>オブジェクトを、指定した長さの位数および質量の位数と時間（速度の場合）の位数の単位系に合わせた文字列データに変換します。</para>
		/// <para>Converts object to string data that is unit system of the set length, weight, and
		/// time in arguments.</para>
		/// </summary>
		/// <param name="lengthOrder">出力する長さの位数方。</param>
		/// <param name="weightOrder">出力する質量の位数。</param>
		/// <param name="timeOrder">未使用引数</param>
		/// <returns>作成した文字列。</returns>
		public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			// 現在値を格納
			double iLength = this._innerLength;
			double oLength = this._outerLength;
			double iWidth = this._innerWidth;
			double oWidth = this._outerWidth;
			double thickness = this._thickness;
			double density = this._density;  // 剛体フレーム要素の密度

			// 換算 件の単位系 --> cm
			iLength = DataStateManager.ConvertFromStateUnit(iLength, UnitType.Length, lengthOrder);
			oLength = DataStateManager.ConvertFromStateUnit(oLength, UnitType.Length, lengthOrder);
			iWidth = DataStateManager.ConvertFromStateUnit(iWidth, UnitType.Length, lengthOrder);
			oWidth = DataStateManager.ConvertFromStateUnit(oWidth, UnitType.Length, lengthOrder);
			thickness = DataStateManager.ConvertFromStateUnit(thickness, UnitType.Length, lengthOrder);
			// Density is converted in two steps, weight first and then length with exponent -3,
			// giving the same g/cm3 form that Parse reads back.
			density = DataStateManager.ConvertFromStateUnit(density, UnitType.Weight, weightOrder);	  // g単位系に統一
			density = DataStateManager.ConvertFromStateUnit(density, UnitType.Length, lengthOrder, (-3)); // cm3単位系に統一

			// 書式適用
			string retval = string.Empty;
			// The names and '=' match the Parse tokens, so this output can be parsed again if the
			// separator is a space.
			retval += ParameterTokens.InnerLength + "=" + iLength.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.OuterLength + "=" + oLength.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.InnerWidth + "=" + iWidth.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.OuterWidth + "=" + oWidth.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Thickness + "=" + thickness.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Density + "=" + density.ToString("e");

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
			// Writes internal-unit values with no conversion, so unlike ToOrderString the numbers
			// depend on the internal unit system.
			retval += ParameterTokens.InnerLength + "=" + this._innerLength.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.OuterLength + "=" + this._outerLength.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.InnerWidth + "=" + this._innerWidth.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.OuterWidth + "=" + this._outerWidth.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Thickness + "=" + this._thickness.ToString("e") + this._dataSeparator;
			retval += ParameterTokens.Density + "=" + this._density.ToString("e");

			// return
			return retval;
		}

		/// <summary>
		/// 現在のパラメータを元に、境界ボックスの座標を(0,0,0)で更新します。
		/// </summary>
		public override void UpdateBounds()
		{
			// 第一要素を指定して更新
			if (_boundingBoxes.Count == 2)
			{
				// With both boxes present the outer box's minimum corner is reused, so the
				// position is kept while the sizes follow the current dimensions; otherwise the
				// frame is placed at the origin.
				this.UpdateBounds(this._boundingBoxes[0].MinLocation);
				return;
			}

			// 座標を(0,0,0)で更新
			this.UpdateBounds(Point3d.Zero);
		}
		/// <summary>
		/// 現在のパラメータを元に、境界ボックスの座標を更新します。
		/// </summary>
		public override void UpdateBounds(Point3d location)
		{
			int count = this._boundingBoxes.Count;
			bool isChanged = false;
			if (count < 2)
			{
				// Pads to exactly two boxes so that index 0, the outer box, and index 1, the inner
				// box, are always present before they are written.
				for (int i = count; i < 2; ++i) { this._boundingBoxes.Add(BoundingBox3d.Empty); }
			}

			// OuterBox
			Size3d dim = new Size3d(this._outerLength, this._outerWidth, this._thickness);
			BoundingBox3d outerBounds = new BoundingBox3d(location, dim);

			// 更新
			if (outerBounds != this._boundingBoxes[0])
			{
				this._boundingBoxes[0] = outerBounds;
				isChanged = true;
			}


			// InnerBox
			Point3d loc =
					new Point3d(location.X + ((this._outerLength - this._innerLength) * 0.5),
								location.Y + ((this._outerWidth - this._innerWidth) * 0.5),
								location.Z);
			// The inner box is centred in the outer one in X and Y. For example, Lo=10 and Li=6
			// put the inner box 2 in from the outer edge.
			dim = new Size3d(this._innerLength, this._innerWidth, this._thickness);
			BoundingBox3d innerBounds = new BoundingBox3d(loc, dim);

			// 更新
			if (innerBounds != this._boundingBoxes[1])
			{
				this._boundingBoxes[1] = innerBounds;
				// Change is raised once at the end even when both boxes changed, and not at all
				// when neither did.
				isChanged = true;
			}

			// 変更イベント送出
			if (isChanged)
			{ this.OnChanged(); }
		}

		/// <summary>
		/// 指定した EcpRigidBodyFrameParameter が等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="left">比較するオブジェクト。</param>
		/// <param name="right">比較するオブジェクト。</param>
		/// <returns>判定結果。</returns>
		public static bool operator ==(EcpRigidBodyFrameParameter left, EcpRigidBodyFrameParameter right)
		{
			// 同じオブジェクトへの参照(つまり2つがnull)、又は両方ともnullならtrue
			if (object.ReferenceEquals(left, right)) { return true; }

			// どちらか一方がnullならfalse
			if (((object)left == null) || ((object)right == null)) { return false; }

			// Null and same-reference cases are handled above, so Equals is called only on a
			// non-null left operand.
			return left.Equals(right);
		}

		/// <summary>
		/// 指定した EcpRigidBodyFrameParameter が等しいかどうかを示す値を返します。
		/// </summary>
		/// <param name="left">比較するオブジェクト。</param>
		/// <param name="right">比較するオブジェクト。</param>
		/// <returns>判定結果。</returns>
		public static bool operator !=(EcpRigidBodyFrameParameter left, EcpRigidBodyFrameParameter right)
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
				// Eight entries: two groups, 1 and 2, each holding positions 1 to 4 with
				// configuration Multi.
				GeometryAlignmentTableData[] retval = new GeometryAlignmentTableData[8];
				retval[0] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 1, 1, 4, 1, ConfigurationNumberType.Multi);
				retval[1] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 1, 2, 1, 1, ConfigurationNumberType.Multi);
				retval[2] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 1, 3, 2, 1, ConfigurationNumberType.Multi);
				retval[3] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 1, 4, 3, 1, ConfigurationNumberType.Multi);
				retval[4] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 2, 1, 8, 1, ConfigurationNumberType.Multi);
				retval[5] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 2, 2, 5, 1, ConfigurationNumberType.Multi);
				retval[6] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 2, 3, 6, 1, ConfigurationNumberType.Multi);
				retval[7] = new GeometryAlignmentTableData(
						EcpComponentType.RigidBodyFrame, 2, 4, 7, 1, ConfigurationNumberType.Multi);
				return retval;
			}
		}

		/// <summary>
		/// 剛体フレーム要素の密度を取得、もしくは設定します。
		/// </summary>
		public double Density
		{
			get { return _density; }
			set
			{
				// Negative values are rejected; setting an equal value raises no change event.
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _density)
				{
					_density = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 剛体フレーム要素の内部を囲む、図形の絶対位置と大きさを取得します。存在していないときは Empty を返します。
		/// </summary>
		public BoundingBox3d InnerBounds
		{
			get
			{
				// Both bounds report Empty until UpdateBounds has created the two boxes.
				if (_boundingBoxes == null || _boundingBoxes.Count < 2) { return BoundingBox3d.Empty; }
				return _boundingBoxes[1];
			}
		}

		/// <summary>
		/// 剛体フレーム要素の内部長さを取得、もしくは設定します。
		/// </summary>
		public double InnerLength
		{
			get { return _innerLength; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _innerLength)
				{
					_innerLength = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 剛体フレーム要素の内部幅を取得、もしくは設定します。
		/// </summary>
		public double InnerWidth
		{
			get { return _innerWidth; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _innerWidth)
				{
					_innerWidth = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 剛体フレーム要素の外部を囲む、図形の絶対位置と大きさを取得します。存在していないときは Empty を返します。
		/// </summary>
		public BoundingBox3d OuterBounds
		{
			get
			{
				if (_boundingBoxes == null || _boundingBoxes.Count < 2) { return BoundingBox3d.Empty; }
				return _boundingBoxes[0];
			}
		}

		/// <summary>
		/// 剛体フレーム要素の外部長さを取得、もしくは設定します。
		/// </summary>
		public double OuterLength
		{
			get { return _outerLength; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _outerLength)
				{
					_outerLength = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 剛体フレーム要素の外部幅を取得、もしくは設定します。
		/// </summary>
		public double OuterWidth
		{
			get { return _outerWidth; }
			set
			{
				if (value < 0.0) { throw new ArgumentOutOfRangeException(); }
				if (value != _outerWidth)
				{
					_outerWidth = value;
					this.OnChanged();
				}
			}
		}

		/// <summary>
		/// 剛体フレーム要素の厚さを取得、もしくは設定します。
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

		#endregion


		/// <summary>
		/// <para>parseの際、tagデータの解析に使用するトークンを集めたクラス。</para>
		/// <para>Class gathering tokens used for analysis of tag data.</para>
		/// </summary>
		public sealed class ParameterTokens
		{
			/// <summary>剛体フレーム要素の内部長さ。</summary>
			public const string InnerLength = "Li";

			/// <summary>剛体フレーム要素の外部長さ。</summary>
			public const string OuterLength = "Lo";

			/// <summary>剛体フレーム要素の内部幅。</summary>
			public const string InnerWidth = "Wi";

			/// <summary>剛体フレーム要素の外部幅。</summary>
			public const string OuterWidth = "Wo";

			/// <summary>剛体フレーム要素の厚さ。</summary>
			public const string Thickness = "Thi";

			/// <summary>剛体フレーム要素の密度。</summary>
			public const string Density = "Density";
		}
	}
}
