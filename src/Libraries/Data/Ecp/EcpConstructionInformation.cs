/*
 * Holds the size parameters for two component kinds: an acoustic container (a frame with a cave)
 * and a two-sided comb. Each class reads a "name=value" text, converts each value into the
 * internal state unit with DataStateManager and stores it through property setters that reject
 * negatives and raise OnChanged. ToOrderString reverses the conversion to write text back, and
 * ToString writes the raw stored values. UpdateBounds turns the stored sizes into two boxes in the
 * inherited _boundingBoxes list, which the bounds properties, Copy and Equals then read. Setters
 * do not rebuild the boxes, so UpdateBounds must be called after the sizes change.
 */
namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// 音響コンテナ
	/// </summary>
	public sealed class EcpAcousticContainerParameter : EcpComponentParameter
	{
	/* インスタンスフィールド定義 */
	/// <summary>
	/// 穴全長
	/// </summary>
	private double _caveLength;
	/// <summary>
	/// 穴磁路幅
	/// </summary>
	private double _caveWidth;
	/// <summary>
	/// 穴厚さ
	/// </summary>
	private double _caveDepth;
	/// <summary>
	/// 枠幅
	/// </summary>
	private double _frameWidth;
	/// <summary>
	/// 枠厚さ
	/// </summary>
	private double _frameDepth;


	/* コンストラクタ定義 */
	/// <summary>
	/// 音響コンテナのパラメータを初期化します。
	/// </summary>
	/// <seealso cref="EcpAcousticContainerParameter"/>
	public EcpAcousticContainerParameter() : base(EcpComponentType.AcousticContainer)
	{
	}


	/* 静的メソッド定義 */
	/// <summary>
	/// アクティブパターンのソース書式を解析し、音響コンテナのパラメータを返します。
	/// </summary>
	/// <param name="source">解析する文字列。</param>
	/// <param name="lengthOrder">解析に使用する長さの単位。</param>
	/// <param name="weightOrder">解析に使用する重さの単位。</param>
	/// <param name="timeOrder">解析に使用する時間の単位。</param>
	/// <returns>音響コンテナのパラメータ。</returns>
	/// <exception cref="EcpFormatErrorException"/>
	public static EcpAcousticContainerParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
	{
		// The text is split on spaces and '=' with empty entries dropped, so names and values
		// alternate. For example, "Wc=1.0 Lc=2.0" becomes ["Wc","1.0","Lc","2.0"].
		string tokenName = string.Empty;
		string tokenValue = string.Empty;
		string[] pair = source.Split(new char[] { ' ', '=' }, System.StringSplitOptions.RemoveEmptyEntries);
		// Stopping one short of the length means a name at the very end with no value after it is
		// ignored and never read past the array. With four entries, pairLength is 3 and the loop
		// reads names at 0 and 2.
		int pairLength = pair.Length - 1;
		double parameterValue = 0.0;

		EcpAcousticContainerParameter parameter = new EcpAcousticContainerParameter();

		for (int i = 0; i < pairLength; i++)
		{
			tokenName = pair[i].Trim();     // 要素名を取得
			// An entry made only of other whitespace, such as a tab, trims to empty and is skipped
			// without using up the next entry as its value.
			if (tokenName == string.Empty) continue;

			// The pre-increment takes the value and moves i onto it, so the loop's own i++ lands
			// on the next name.
			tokenValue = pair[++i].Trim();

			// 読込
			try
			{
				// There is no default case, so unknown names and their values are skipped
				// silently. A name given twice keeps its later value, because each case assigns
				// through the setter again.
				switch (tokenName)
				{
				case "Wc":
				  parameterValue = System.Double.Parse(tokenValue);
				  // Lengths are converted from the caller's unit into the state unit before
				  // storing. ToOrderString applies the matching ConvertFromStateUnit on the way
				  // out.
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
					// The setter throws for negative values. That throw happens inside the try, so
					// a negative input is reported as a format error like a bad number.
					parameter.CaveLength = parameterValue;
				  break;

				case "Lc":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.CaveWidth = parameterValue;
					break;

				case "ThiC":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.CaveDepth = parameterValue;
					break;

				case "Lf":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.FrameWidth = parameterValue;
					break;

				case "ThiF":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.FrameDepth = parameterValue;
					break;
				}
			}
			catch
			{
				// Any failure in parsing, conversion or a setter is replaced here by
				// EcpFormatErrorException whose message starts with the token name. The original
				// exception is not attached to it.
				string message = tokenName;
				message += "の記述形式に誤りがあります。";
				throw new EcpFormatErrorException(message);
			}
		}

		// Names missing from the text leave their fields at 0.0. The bounding boxes are not built
		// here, so CaveBounds and FrameBounds return Empty until UpdateBounds is called.
		return parameter;
	}


	/* インスタンスメソッド定義 */
	/// <summary>
	/// パラメータの複製を返します。
	/// </summary>
	/// <returns>パラメータの複製。</returns>
	public override EcpComponentParameter Copy()
	{
		// The copy takes the same boxes in the same order, so the bounds properties give the same
		// results without a new UpdateBounds call.
		EcpAcousticContainerParameter parameter = new EcpAcousticContainerParameter();

		foreach (Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d bounding in _boundingBoxes)
		{
			parameter._boundingBoxes.Add(bounding);
		}
		// Fields are written directly instead of through the setters. This skips the negative
		// check and raises no OnChanged on the new instance.
		parameter._caveDepth = this._caveDepth;
		parameter._caveLength = this._caveLength;
		parameter._caveWidth = this._caveWidth;
		parameter._dataSeparator = this._dataSeparator;
		parameter._frameDepth = this._frameDepth;
		parameter._frameWidth = this._frameWidth;

		return parameter;
	}
	/// <summary>
	/// 指定したオブジェクトと現在のインスタンスが等価であるかを評価します。
	/// </summary>
	/// <param name="obj">現在のインスタンスと比較するオブジェクト。</param>
	/// <returns>指定したオブジェクトのインスタンスと現在のインスタンスの値が等しい場合は true、それ以外の場合は false。</returns>
	public override bool Equals(object obj)
	{
		// This requires the exact runtime type, so only another EcpAcousticContainerParameter can
		// be equal.
		if (obj == null || obj.GetType() != GetType()) return false;
		// State held by the base class is compared first. Only then are the five sizes compared.
		if (!base.Equals(obj)) return false;

		EcpAcousticContainerParameter parameter = (EcpAcousticContainerParameter)obj;
		// Doubles are compared exactly, with no tolerance. Values that went out through
		// ToOrderString's six-decimal format and back through Parse may no longer match.
		if (parameter._caveLength != this._caveLength) return false;
		if (parameter._caveWidth != this._caveWidth) return false;
		if (parameter._caveDepth != this._caveDepth) return false;
		if (parameter._frameWidth != this._frameWidth) return false;
		if (parameter._frameDepth != this._frameDepth) return false;

		return true;
	}
	/// <summary>
	/// オブジェクトのハッシュ関数を求めます。継承先で等価の比較を変えた場合は、こちらも変更する必要があります。
	/// </summary>
	/// <returns>ハッシュ関数の値。</returns>
	public override int GetHashCode()
	{
		// XOR of the base hash and each size hash. Equal instances hash alike as long as the base
		// hash follows the base Equals.
		int hash = base.GetHashCode();
		hash ^= this._caveLength.GetHashCode();
		hash ^= this._caveWidth.GetHashCode();
		hash ^= this._caveDepth.GetHashCode();
		hash ^= this._frameWidth.GetHashCode();
		hash ^= this._frameDepth.GetHashCode();
		return hash;
	}
	
	/// <summary>
	/// このインスタンスが表す値を指定された順序に従って文字列に変換します。
	/// </summary>
	/// <param name="lengthOrder">長さの単位。</param>
	/// <param name="weightOrder">重さの単位。</param>
	/// <param name="timeOrder">時間の単位。</param>
	/// <returns>このインスタンスの値。</returns>
	public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
	{
		// Conversion works on local copies, so the stored state-unit values stay unchanged.
		double caveLength = this._caveLength;
		double caveWidth = this._caveWidth;
		double caveDepth = this._caveDepth;
		double frameWidth = this._frameWidth;
		double frameDepth = this._frameDepth;

		caveLength = DataStateManager.ConvertFromStateUnit(caveLength, UnitType.Length, lengthOrder);
		caveWidth = DataStateManager.ConvertFromStateUnit(caveWidth, UnitType.Length, lengthOrder);
		caveDepth = DataStateManager.ConvertFromStateUnit(caveDepth, UnitType.Length, lengthOrder);
		frameWidth = DataStateManager.ConvertFromStateUnit(frameWidth, UnitType.Length, lengthOrder);
		frameDepth = DataStateManager.ConvertFromStateUnit(frameDepth, UnitType.Length, lengthOrder);

		string source = string.Empty;
		// "e" writes scientific notation with six decimals, for example 0.000125 as
		// "1.250000e-004". Parse splits only on spaces and '=', so this text reads back only when
		// _dataSeparator is made of those characters.
		source += "Wc=" + caveLength.ToString("e") + this._dataSeparator;
		source += "Lc=" + caveWidth.ToString("e") + this._dataSeparator;
		source += "ThiC=" + caveDepth.ToString("e") + this._dataSeparator;
		source += "Lf=" + frameWidth.ToString("e") + this._dataSeparator;
		// The last pair has no separator after it. The keys match the names Parse accepts, so the
		// output can be fed back in.
		source += "ThiF=" + frameDepth.ToString("e");

		return source;
	}
	/// <summary>
	/// このインスタンスが表す値を文字列に変換します。
	/// </summary>
	/// <returns>このインスタンスの値。</returns>
	public override string ToString()
	{
		// Same layout as ToOrderString, but with the stored state-unit values and no conversion.
		string source = string.Empty;
		source += "Wc=" + this._caveLength.ToString("e") + this._dataSeparator;
		source += "Lc=" + this._caveWidth.ToString("e") + this._dataSeparator;
		source += "ThiC=" + this._caveDepth.ToString("e") + this._dataSeparator;
		source += "Lf=" + this._frameWidth.ToString("e") + this._dataSeparator;
		source += "ThiF=" + this._frameDepth.ToString("e");

		return source;
	}

	/// <summary>
	/// 現在の境界ボックスを再計算します。
	/// </summary>
	public override void UpdateBounds()
	{
		// With both boxes already present, the frame box's corner is reused as the origin, so a
		// rebuild keeps the container where it was. Otherwise the origin is Point3d.Zero.
		if (this._boundingBoxes.Count == 2)
		{
			this.UpdateBounds(_boundingBoxes[0].MinLocation);
		}
		else
		{
			this.UpdateBounds(Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d.Zero);
		}
	}
	/// <summary>
	/// 指定した位置を起点とした境界ボックスを求めます。
	/// </summary>
	/// <param name="location">起点となる位置。</param>
	public override void UpdateBounds(Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d location)
	{
		// 境界ボックスがなければ作成
		int count = this._boundingBoxes.Count;
		bool isChanged = false;
		// The list is padded to two entries with Empty so that indexes 0 and 1 can be assigned
		// below. Entries past index 1 are left alone.
		if (count < 2)
		{
			for (int i = count; i < 2; i++)
			{
				this._boundingBoxes.Add(Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d.Empty);
			}
		}

		// 境界ボックスの更新
		// 枠
		Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d size = new Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d(this._frameWidth, this._caveLength, this._frameDepth);
		// The frame box starts at location and spans frameWidth in X, caveLength in Y and
		// frameDepth in Z.
		Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d bounding = new Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d(location, size);
		// A box is replaced, and a change recorded, only when the new box differs from the stored
		// one. A rebuild with the same sizes therefore raises no event.
		if (bounding != this._boundingBoxes[0])
		{
			// 枠は音響コンテナの最小地点である。
			this._boundingBoxes[0] = bounding;
			isChanged = true;
		}
		// 穴
		Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d caveLocation = new Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d(location.X + 0.5 * (_frameWidth - this._caveWidth), location.Y, location.Z + 0.5 * (this._frameDepth - this._caveDepth));
		// The cave origin computed just above centres the cave in X and Z inside the frame, and it
		// shares the frame's Y start and length. For example, frameWidth 10 and caveWidth 6 give
		// an X offset of 2, and frameDepth 4 and caveDepth 2 give a Z offset of 1. A cave wider
		// than the frame gives a negative offset and sticks out of the frame.
		size = new Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d(this._caveWidth, this._caveLength, this._caveDepth);
		bounding = new Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d(caveLocation, size);
		if (bounding != this._boundingBoxes[1])
		{
			this._boundingBoxes[1] = bounding;
			isChanged = true;
		}
		// At most one OnChanged is raised, even when both boxes changed.
		if (isChanged) OnChanged();
	}
	
	/// <summary>
	/// 指定したインスタンスの値が等しいかどうかを評価し、等しいかどうかを示す値を返します。
	/// </summary>
	/// <param name="left">比較対象。</param>
	/// <param name="right">比較対象。</param>
	/// <returns>left と right が等しい場合は true、それ以外の場合は false。</returns>
	public static bool operator ==(EcpAcousticContainerParameter left, EcpAcousticContainerParameter right)
	{
		// Two nulls, or the same reference, count as equal. Exactly one null counts as unequal.
		// Otherwise Equals decides, so the sizes and the base state are compared.
		if (object.ReferenceEquals(left, right)) return true;
		if (!object.ReferenceEquals(left, null) && !object.ReferenceEquals(right, null))
		{
			return left.Equals(right);
		}
		return false;
	}
	/// <summary>
	/// 指定したインスタンスの値が等しくないかどうかを評価し、等しくないかどうかを示す値を返します。
	/// </summary>
	/// <param name="left">比較対象。</param>
	/// <param name="right">比較対象。</param>
	/// <returns>left と right が等しくない場合は true、それ以外の場合は false。</returns>
	public static bool operator !=(EcpAcousticContainerParameter left, EcpAcousticContainerParameter right)
	{ return !(left == right); }


	/* インスタンスプロパティ定義 */
	/// <summary>
	/// 入力テーブルを取得します。
	/// </summary>
	public override GeometryAlignmentTableData[] AlignmentData
	{
		get 
		{
			// A new array is built on every read, so a caller changing it does not affect later
			// reads. The contents are fixed and do not depend on this instance's sizes.
			GeometryAlignmentTableData[] alignmentData = new GeometryAlignmentTableData[4];
			alignmentData[0] = new GeometryAlignmentTableData(EcpComponentType.AcousticContainer, 1, 1, 2, 2, ConfigurationNumberType.Single);
			alignmentData[1] = new GeometryAlignmentTableData(EcpComponentType.AcousticContainer, 1, 2, 0, 0, ConfigurationNumberType.None);
			alignmentData[2] = new GeometryAlignmentTableData(EcpComponentType.AcousticContainer, 1, 3, 1, 1, ConfigurationNumberType.Single);
			alignmentData[3] = new GeometryAlignmentTableData(EcpComponentType.AcousticContainer, 1, 4, 0, 0, ConfigurationNumberType.None);
			return alignmentData;
		}
	}
		/// <summary>
		/// 穴の境界設定を取得します。
		/// </summary>
		public Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d CaveBounds
		{
			get 
			{
			  // Returns Empty until UpdateBounds has created both boxes. Index 1 holds the cave
			  // and index 0 the frame.
			  if (this._boundingBoxes == null || _boundingBoxes.Count  < 2) return Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d.Empty;
			  return this._boundingBoxes[1];
			}
		}
		/// <summary>
		/// 穴全長を取得または設定します。
		/// </summary>
		public double CaveLength
		{
			get { return this._caveLength; }
			set
			{
				// Zero is allowed and negatives throw. Setting the current value again raises no
				// OnChanged. The boxes are not rebuilt here.
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._caveLength)
				{
					this._caveLength = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 穴磁路幅を取得または設定します。
		/// </summary>
		public double CaveWidth
		{
			get { return this._caveWidth; }
			set
			{
				// Same rule as CaveLength. This width sets the cave box's X size and its centring
				// offset in UpdateBounds.
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._caveWidth)
				{
					this._caveWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 穴厚さを取得または設定します。
		/// </summary>
		public double CaveDepth
		{
			get { return this._caveDepth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._caveDepth)
				{
					this._caveDepth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 枠の境界設定を取得します。
		/// </summary>
		public Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d FrameBounds
		{
			get 
			{
			  if (this._boundingBoxes == null || this._boundingBoxes.Count < 2) return Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d.Empty;
			  return this._boundingBoxes[0];
			}
		}
		/// <summary>
		/// 枠幅を取得または設定します。
		/// </summary>
		public double FrameWidth
		{
			get { return this._frameWidth; }
			set
			{
				// Frame width sets the frame box's X size and, with CaveWidth, the cave's X
				// offset.
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._frameWidth)
				{
					this._frameWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 枠厚さを取得または設定します。
		/// </summary>
		public double FrameDepth
		{
			get { return this._frameDepth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._frameDepth)
				{
					this._frameDepth = value;
					OnChanged();
				}
			}
		}


  /* 静的インナークラス定義 */
	/// <summary>
	/// アクティブパターンのソース書式で使用する要素名のみを定義しています。
	/// </summary>
	public sealed class ParameterTokens
	{
		/// <summary>
		/// These constants match the literal keys in Parse and ToOrderString. Those methods use the
		/// literals, not these constants, so a renamed key must be changed in all three places.
		/// </summary>
		public const string CaveLength = "Wc";
		public const string CaveWidth = "Lc";
		public const string CaveDepth = "ThiC";
		public const string FrameWidth = "Lf";
		public const string FrameDepth = "ThiF";
	}
}

/// <summary>
/// 2方向のくしをモデル化しています。
/// </summary>
public sealed class EcpTwoTerminalCombParameter : EcpComponentParameter
{
	/* インスタンスフィールド定義 */
	/// <summary>
	/// 上側ギャップ幅。 (Gap1)
	/// </summary>
	private double _upperGapWidth;
	/// <summary>
	/// 下側ギャップ幅。 (Gap2)
	/// </summary>
	private double _lowerGapWidth;
	/// <summary>
	/// 上下櫛重複開始位置。 (X0)
	/// </summary>
	private double _overlappedInitialWidth;
	/// <summary>
	/// All sizes below are kept in the state unit. Parse converts into it and ToOrderString
	/// converts out of it.
	/// </summary>
	private double _combLength;
	private double _combWidth;
	private double _upperCombThickness;
	private double _lowerCombThickness;
	private double _length;
	private double _upperWidth;
	private double _lowerWidth;
	/// <summary>
	/// Read from "Num" as an integer and written back without unit conversion.
	/// </summary>
	private int _repeatCombNumber;
	/// <summary>
	/// Exposed as HeightFromBase and read and written under the key "Hm".
	/// </summary>
	private double _baseHeight;
	/// <summary>
	/// Kept in the state unit produced by the density conversion in Parse.
	/// </summary>
	private double _density;
	/// <summary>
	/// Stored exactly as parsed. No unit conversion is applied to it in either direction.
	/// </summary>
	private double _biasVolt;


	/* コンストラクタ定義 */
	/// <summary>
	/// 2方向くしのパラメータを初期化します。
	/// </summary>
	public EcpTwoTerminalCombParameter() : base(EcpComponentType.TwoTerminalComb)
	{
	}


	/* 静的メソッド定義 */
	/// <summary>
	/// アクティブパターンのソース書式を解析し、2方向くしのパラメータを返します。
	/// </summary>
	/// <param name="source">解析する文字列。</param>
	/// <param name="lengthOrder">解析に使用する長さの単位。</param>
	/// <param name="weightOrder">解析に使用する重さの単位。</param>
	/// <returns>2方向くしのパラメータ。</returns>
	/// <exception cref="EcpFormatErrorException"/>
	public static EcpTwoTerminalCombParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder)
	{
		string tokenName = string.Empty;
		string tokenValue = string.Empty;
		// Same name/value walk as the acoustic container. The same keys "Wc" and "Lc" map to
		// different fields here (comb width and comb length) than in that class.
		string[] pair = source.Split(new char[] { ' ', '=' }, System.StringSplitOptions.RemoveEmptyEntries);
		int pairLength = pair.Length - 1;
		double parameterValue = 0.0;

		EcpTwoTerminalCombParameter parameter = new EcpTwoTerminalCombParameter();

		for (int i = 0; i < pairLength; i++)
		{
			tokenName = pair[i].Trim();     // 要素名を取得
			if (tokenName == string.Empty) continue;

			tokenValue = pair[++i].Trim();

			// 読込
			try
			{
				switch (tokenName)
				{
				case "Lm":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
					parameter.Length = parameterValue;
				  break;

				case "Wm1":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.UpperWidth = parameterValue;
					break;

				case "Wm2":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.LowerWidth = parameterValue;
					break;

				case "BiasVolt":
				  parameterValue = System.Double.Parse(tokenValue);
					// BiasVolt is stored as given, without unit conversion. The setter still
					// rejects negative values.
					parameter.BiasVolt = parameterValue;
					break;

				case "Lc":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.CombLength = parameterValue;
					break;

				case "Thi1":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.UpperCombThickness = parameterValue;
					break;

				case "Thi2":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.LowerCombThickness = parameterValue;
					break;

				case "Wc":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.CombWidth = parameterValue;
					break;

				case "Density":
				  parameterValue = System.Double.Parse(tokenValue);
				  // Density goes through an overload that takes both the length and the weight
				  // unit, with -3 and 1. ToOrderString undoes it in two steps, weight first and
				  // then length with -3, so both sides must change together.
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, lengthOrder, weightOrder, -3, 1);
					parameter.Density = parameterValue;
				  break;

				case "Gap1":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.UpperGapWidth = parameterValue;
					break;

				case "Gap2":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.LowerGapWidth = parameterValue;
					break;

				case "Hm":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.HeightFromBase = parameterValue;
					break;

				case "Num":
					// Read with int.Parse and no unit conversion, so a text such as "2.0" fails
					// and becomes a format error.
					parameter.RepeatCombNumber = int.Parse(tokenValue);
					break;

				case "X0":
				  parameterValue = System.Double.Parse(tokenValue);
				  parameterValue = DataStateManager.ConvertToStateUnit(parameterValue, UnitType.Length, lengthOrder);
				  parameter.OverlappedInitialWidth = parameterValue;
					break;
				}
			}
			catch
			{
				// Any failure for a token is reported here as EcpFormatErrorException naming that
				// token.
				string message = tokenName;
				message += "の記述形式に誤りがあります。";
				throw new EcpFormatErrorException(message);
			}
		}

		// Missing names leave zero values. The two comb boxes are built only when UpdateBounds is
		// called.
		return parameter;
	}
	/// <summary>
	/// パラメータの複製を返します。
	/// </summary>
	/// <returns>パラメータの複製。</returns>
	public override EcpComponentParameter Copy()
	{
		// The boxes are copied in order, so LeftBounds and RightBounds on the copy match the
		// original.
		EcpTwoTerminalCombParameter parameter = new EcpTwoTerminalCombParameter();

		foreach (Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d bounding in _boundingBoxes)
		{
			parameter._boundingBoxes.Add(bounding);
		}
		// Direct field writes skip the setters' negative check and raise no OnChanged on the copy.
		parameter._baseHeight = this._baseHeight;
		parameter._biasVolt = this._biasVolt;
		parameter._combLength = this._combLength;
		parameter._combWidth = this._combWidth;
		parameter._dataSeparator = this._dataSeparator;
		parameter._density = this._density;
		parameter._length = this._length;
		parameter._lowerCombThickness = this._lowerCombThickness;
		parameter._lowerGapWidth = this._lowerGapWidth;
		parameter._lowerWidth = this._lowerWidth;
		parameter._overlappedInitialWidth = this._overlappedInitialWidth;
		parameter._repeatCombNumber = this._repeatCombNumber;
		parameter._upperCombThickness = this._upperCombThickness;
		parameter._upperGapWidth = this._upperGapWidth;
		parameter._upperWidth = this._upperWidth;

		return parameter;
	}
	/// <summary>
	/// 指定したオブジェクトと現在のインスタンスが等価であるかを評価します。
	/// </summary>
	/// <param name="obj">現在のインスタンスと比較するオブジェクト。</param>
	/// <returns>指定したオブジェクトのインスタンスと現在のインスタンスの値が等しい場合は true、それ以外の場合は false。</returns>
	public override bool Equals(object obj)
	{
		if (obj == null || obj.GetType() != GetType()) return false;
		// Base state is compared first, then all fourteen fields. The doubles are compared
		// exactly.
		if (!base.Equals(obj)) return false;

		EcpTwoTerminalCombParameter parameter = (EcpTwoTerminalCombParameter)obj;
		if (parameter._upperGapWidth != this._upperGapWidth) return false;
		if (parameter._lowerGapWidth != this._lowerGapWidth) return false;
		if (parameter._overlappedInitialWidth != this._overlappedInitialWidth) return false;
		if (parameter._combLength != this._combLength) return false;
		if (parameter._combWidth != this._combWidth) return false;
		if (parameter._upperCombThickness != this._upperCombThickness) return false;
		if (parameter._lowerCombThickness != this._lowerCombThickness) return false;
		if (parameter._length != this._length) return false;
		if (parameter._upperWidth != this._upperWidth) return false;
		if (parameter._lowerWidth != this._lowerWidth) return false;
		if (parameter._repeatCombNumber != this._repeatCombNumber) return false;
		if (parameter._baseHeight != this._baseHeight) return false;
		if (parameter._density != this._density) return false;
		if (parameter._biasVolt != this._biasVolt) return false;

		return true;
	}
	/// <summary>
	/// オブジェクトのハッシュ関数を求めます。継承先で等価の比較を変えた場合は、こちらも変更する必要があります。
	/// </summary>
	/// <returns>ハッシュ関数の値。</returns>
	public override int GetHashCode()
	{
		// XOR of the base hash and all fields, including the integer repeat count.
		int hash = base.GetHashCode();
		hash ^= this._upperGapWidth.GetHashCode();
		hash ^= this._lowerGapWidth.GetHashCode();
		hash ^= this._overlappedInitialWidth.GetHashCode();
		hash ^= this._combLength.GetHashCode();
		hash ^= this._combWidth.GetHashCode();
		hash ^= this._upperCombThickness.GetHashCode();
		hash ^= this._lowerCombThickness.GetHashCode();
		hash ^= this._length.GetHashCode();
		hash ^= this._upperWidth.GetHashCode();
		hash ^= this._lowerWidth.GetHashCode();
		hash ^= this._repeatCombNumber.GetHashCode();
		hash ^= this._baseHeight.GetHashCode();
		hash ^= this._density.GetHashCode();
		hash ^= this._biasVolt.GetHashCode();
		return hash;
	}
	
	/// <summary>
	/// このインスタンスが表す値を指定された順序に従って文字列に変換します。
	/// </summary>
	/// <param name="lengthOrder">長さの単位。</param>
	/// <param name="weightOrder">重さの単位。</param>
	/// <param name="timeOrder">時間の単位。</param>
	/// <returns>このインスタンスの値。</returns>
	public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
	{
		double upperGapWidth = this._upperGapWidth;
		double lowerGapWidth = this._lowerGapWidth;
		double overlappedInitialWidth = this._overlappedInitialWidth;
		double combLength = this._combLength;
		double combWidth = this._combWidth;
		double upperCombThickness = this._upperCombThickness;
		double lowerCombThickness = this._lowerCombThickness;
		double length = this._length;
		double upperWidth = this._upperWidth;
		double lowerWidth = this._lowerWidth;
		// The field _baseHeight appears here and in the output as "Hm".
		double heightFromBase = this._baseHeight;
		double density = this._density;
		double biasVolt = this._biasVolt;

		upperGapWidth = DataStateManager.ConvertFromStateUnit(upperGapWidth, UnitType.Length, lengthOrder);
		lowerGapWidth = DataStateManager.ConvertFromStateUnit(lowerGapWidth, UnitType.Length, lengthOrder);
		overlappedInitialWidth = DataStateManager.ConvertFromStateUnit(overlappedInitialWidth, UnitType.Length, lengthOrder);
		combLength = DataStateManager.ConvertFromStateUnit(combLength, UnitType.Length, lengthOrder);
		combWidth = DataStateManager.ConvertFromStateUnit(combWidth, UnitType.Length, lengthOrder);
		upperCombThickness = DataStateManager.ConvertFromStateUnit(upperCombThickness, UnitType.Length, lengthOrder);
		lowerCombThickness = DataStateManager.ConvertFromStateUnit(lowerCombThickness, UnitType.Length, lengthOrder);
		length = DataStateManager.ConvertFromStateUnit(length, UnitType.Length, lengthOrder);
		upperWidth = DataStateManager.ConvertFromStateUnit(upperWidth, UnitType.Length, lengthOrder);
		lowerWidth = DataStateManager.ConvertFromStateUnit(lowerWidth, UnitType.Length, lengthOrder);
		heightFromBase = DataStateManager.ConvertFromStateUnit(heightFromBase, UnitType.Length, lengthOrder);
		// Density is converted for weight first, then for length with -3. This mirrors the single
		// combined call in Parse.
		density = DataStateManager.ConvertFromStateUnit(density, UnitType.Weight, weightOrder);
		density = DataStateManager.ConvertFromStateUnit(density, UnitType.Length, lengthOrder, -3);

		string source = string.Empty;
		source += "Gap1=" + upperGapWidth.ToString("e") + this._dataSeparator;
		source += "Gap2=" + lowerGapWidth.ToString("e") + this._dataSeparator;
		source += "X0=" + overlappedInitialWidth.ToString("e") + this._dataSeparator;
		source += "Lc=" + combLength.ToString("e") + this._dataSeparator;
		source += "Wc=" + combWidth.ToString("e") + this._dataSeparator;
		source += "Thi1=" + upperCombThickness.ToString("e") + this._dataSeparator;
		source += "Thi2=" + lowerCombThickness.ToString("e") + this._dataSeparator;
		source += "Lm=" + length.ToString("e") + this._dataSeparator;
		source += "Wm1=" + upperWidth.ToString("e") + this._dataSeparator;
		source += "Wm2=" + lowerWidth.ToString("e") + this._dataSeparator;
		// Written as a plain integer, not in "e" format, so int.Parse in Parse can read it back.
		source += "Num=" + _repeatCombNumber.ToString() + this._dataSeparator;
		source += "Hm=" + heightFromBase.ToString("e") + this._dataSeparator;
		source += "Density=" + density.ToString("e") + this._dataSeparator;
		// BiasVolt is written without conversion, which matches Parse reading it without
		// conversion. No separator follows the last pair.
		source += "BiasVolt=" + biasVolt.ToString("e");

		return source;
	}
	/// <summary>
	/// このインスタンスが表す値を文字列に変換します。
	/// </summary>
	/// <returns>このインスタンスの値。</returns>
	public override string ToString()
	{
		// Same key order as ToOrderString, with stored state-unit values. Density and the lengths
		// are left unconverted.
		string source = string.Empty;
		source += "Gap1=" + this._upperGapWidth.ToString("e") + this._dataSeparator;
		source += "Gap2=" + this._lowerGapWidth.ToString("e") + this._dataSeparator;
		source += "X0=" + this._overlappedInitialWidth.ToString("e") + this._dataSeparator;
		source += "Lc=" + this._combLength.ToString("e") + this._dataSeparator;
		source += "Wc=" + this._combWidth.ToString("e") + this._dataSeparator;
		source += "Thi1=" + this._upperCombThickness.ToString("e") + this._dataSeparator;
		source += "Thi2=" + this._lowerCombThickness.ToString("e") + this._dataSeparator;
		source += "Lm=" + this._length.ToString("e") + this._dataSeparator;
		source += "Wm1=" + this._upperWidth.ToString("e") + this._dataSeparator;
		source += "Wm2=" + this._lowerWidth.ToString("e") + this._dataSeparator;
		source += "Num=" + _repeatCombNumber.ToString() + this._dataSeparator;
		source += "Hm=" + this._baseHeight.ToString("e") + this._dataSeparator;
		source += "Density=" + this._density.ToString("e") + this._dataSeparator;
		source += "BiasVolt=" + _biasVolt.ToString("e");

		return source;
	}

	/// <summary>
	/// 現在の境界ボックスを再計算します。
	/// </summary>
	public override void UpdateBounds()
	{
		// Reuses the left box's corner as the origin when both boxes exist, so a rebuild keeps
		// position. Otherwise it starts at Point3d.Zero.
		if (this._boundingBoxes.Count == 2)
		{
			this.UpdateBounds(_boundingBoxes[0].MinLocation);
		}
		else
		{
			this.UpdateBounds(Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d.Zero);
		}
	}
	/// <summary>
	/// 指定した位置を起点とした境界ボックスを求めます。
	/// </summary>
	/// <param name="location">起点となる位置。</param>
	public override void UpdateBounds(Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d location)
	{
		// 境界ボックスがなければ作成
		int count = this._boundingBoxes.Count;
		bool isChanged = false;
		// Pads the list to two entries so that indexes 0 and 1 can be assigned.
		if (count < 2)
		{
			for (int i = count; i < 2; i++)
			{
				this._boundingBoxes.Add(Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d.Empty);
			}
		}

		// 境界ボックスの更新
		// 左コム
		Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d size = new Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d(this._lowerWidth + this._combLength, this._length, this._lowerCombThickness);
		// The left box starts at location and spans lowerWidth plus combLength in X, length in Y
		// and lowerCombThickness in Z. Gap widths, comb width, repeat count, base height, density
		// and bias do not affect either box.
		Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d bounding = new Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d(location, size);
		if (bounding != this._boundingBoxes[0])
		{
			this._boundingBoxes[0] = bounding;
			isChanged = true;
		}
		// 右コム
		Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d rightLocation = new Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d(location.X + this._lowerWidth + this._combLength - this._overlappedInitialWidth, location.Y, location.Z);
		// The right box starts past the left box's far X edge, pulled back by the overlap X0,
		// shown in rightLocation just above. For example, lowerWidth 20, combLength 50 and X0 40
		// put it at X+30, overlapping the left box, which ends at X+70, by 40. It uses the
		// upper-side width and thickness.
		size = new Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d(this._upperWidth + this._combLength, this._length, this._upperCombThickness);
		bounding = new Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d(rightLocation, size);
		if (bounding != this._boundingBoxes[1])
		{
			this._boundingBoxes[1] = bounding;
			isChanged = true;
		}
		// One OnChanged is raised, and only when at least one box actually changed.
		if (isChanged) OnChanged();
	}
	
	/// <summary>
	/// 指定したインスタンスの値が等しいかどうかを評価し、等しいかどうかを示す値を返します。
	/// </summary>
	/// <param name="left">比較対象。</param>
	/// <param name="right">比較対象。</param>
	/// <returns>left と right が等しい場合は true、それ以外の場合は false。</returns>
	public static bool operator ==(EcpTwoTerminalCombParameter left, EcpTwoTerminalCombParameter right)
	{
		// Reference match or two nulls is equal, one null is unequal, and anything else goes to
		// Equals.
		if (object.ReferenceEquals(left, right)) return true;
		if (!object.ReferenceEquals(left, null) && !object.ReferenceEquals(right, null))
		{
			return left.Equals(right);
		}
		return false;
	}
	/// <summary>
	/// 指定したインスタンスの値が等しくないかどうかを評価し、等しくないかどうかを示す値を返します。
	/// </summary>
	/// <param name="left">比較対象。</param>
	/// <param name="right">比較対象。</param>
	/// <returns>left と right が等しくない場合は true、それ以外の場合は false。</returns>
	public static bool operator !=(EcpTwoTerminalCombParameter left, EcpTwoTerminalCombParameter right)
	{ return !(left == right); }


	/* インスタンスプロパティ定義 */
	/// <summary>
	/// 入力テーブルを取得します。
	/// </summary>
	public override GeometryAlignmentTableData[] AlignmentData
	{
		get 
		{
			// A fresh eight-entry array is built on every read. The values are fixed and do not
			// depend on this instance's fields.
			GeometryAlignmentTableData[] alignmentData = new GeometryAlignmentTableData[8];
			alignmentData[0] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 1, 1, 6, 2, ConfigurationNumberType.Multi);
			alignmentData[1] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 1, 2, 5, 2, ConfigurationNumberType.Multi);
			alignmentData[2] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 1, 3, 4, 2, ConfigurationNumberType.Multi);
			alignmentData[3] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 1, 4, 0, 2, ConfigurationNumberType.Multi);
			alignmentData[4] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 2, 1, 3, 1, ConfigurationNumberType.Multi);
			alignmentData[5] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 2, 2, 0, 1, ConfigurationNumberType.Multi);
			alignmentData[6] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 2, 3, 1, 1, ConfigurationNumberType.Multi);
			alignmentData[7] = new GeometryAlignmentTableData(EcpComponentType.TwoTerminalComb, 2, 4, 2, 1, ConfigurationNumberType.Multi);
			return alignmentData;
		}
	}
		/// <summary>
		/// 入力電圧のバイアスを取得または設定します。
		/// </summary>
		public double BiasVolt
		{
			get { return this._biasVolt; }
			set
			{
				// Negative bias is rejected here as well as through Parse. Zero is allowed.
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._biasVolt)
				{
					this._biasVolt = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 横腕長さを取得または設定します。
		/// </summary>
		public double CombLength
		{
			get { return this._combLength; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._combLength)
				{
					this._combLength = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 櫛の幅を取得または設定します。
		/// </summary>
		public double CombWidth
		{
			get { return this._combWidth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._combWidth)
				{
					this._combWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 密度を取得または設定します。
		/// </summary>
		public double Density
		{
			get { return this._density; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._density)
				{
					this._density = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// ベース高さを取得または設定します。
		/// </summary>
		public double HeightFromBase
		{
			get { return this._baseHeight; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._baseHeight)
				{
					this._baseHeight = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 左側コムの境界ボックスを取得します。
		/// </summary>
		public Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d LeftBounds
		{
			get 
			{
			  // Returns Empty until UpdateBounds has created both boxes. Index 0 is the left comb.
			  if (this._boundingBoxes == null || this._boundingBoxes.Count < 2) return Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d.Empty;
			  return this._boundingBoxes[0];
			}
		}
		/// <summary>
		/// ベース長さを取得または設定します。
		/// </summary>
		public double Length
		{
			get { return this._length; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._length)
				{
					this._length = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 下側コム厚さを取得または設定します。
		/// </summary>
		public double LowerCombThickness
		{
			get { return this._lowerCombThickness; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._lowerCombThickness)
				{
					this._lowerCombThickness = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 下側ギャップ幅を取得または設定します。 (Gap2)
		/// </summary>
		public double LowerGapWidth
		{
			get { return this._lowerGapWidth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._lowerGapWidth)
				{
					this._lowerGapWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 下側はじからみの幅を取得または設定します。
		/// </summary>
		public double LowerWidth
		{
			get { return this._lowerWidth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._lowerWidth)
				{
					this._lowerWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 上下櫛重複開始位置を取得または設定します。 (X0)
		/// </summary>
		public double OverlappedInitialWidth
		{
			get { return this._overlappedInitialWidth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._overlappedInitialWidth)
				{
					this._overlappedInitialWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// くし繰り返し数を取得または設定します。
		/// </summary>
		public int RepeatCombNumber
		{
			get { return this._repeatCombNumber; }
			set
			{
				// Zero repeats are accepted. Only negative counts throw.
				if (value < 0) throw new System.ArgumentOutOfRangeException();
				if (value != this._repeatCombNumber)
				{
					this._repeatCombNumber = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 右側コムの境界ボックスを取得します。
		/// </summary>
		public Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d RightBounds
		{
			get 
			{
			  // Returns Empty until both boxes exist. Index 1 is the right comb, placed using X0.
			  if (this._boundingBoxes == null || this._boundingBoxes.Count < 2) return Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d.Empty;
			  return this._boundingBoxes[1];
			}
		}
		/// <summary>
		/// 上側コム厚さを取得または設定します。
		/// </summary>
		public double UpperCombThickness
		{
			get { return this._upperCombThickness; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._upperCombThickness)
				{
					this._upperCombThickness = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 上側ギャップ幅を取得または設定します。 (Gap1)
		/// </summary>
		public double UpperGapWidth
		{
			get { return this._upperGapWidth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._upperGapWidth)
				{
					this._upperGapWidth = value;
					OnChanged();
				}
			}
		}
		/// <summary>
		/// 上側はじからみの幅を取得または設定します。
		/// </summary>
		public double UpperWidth
		{
			get { return this._upperWidth; }
			set
			{
				if (value < 0.0) throw new System.ArgumentOutOfRangeException();
				if (value != this._upperWidth)
				{
					this._upperWidth = value;
					OnChanged();
				}
			}
		}


		/* 静的インナークラス定義 */
	/// <summary>
	/// アクティブパターンのソース書式で使用する要素名のみを定義しています。
	/// </summary>
	public sealed class ParameterTokens
	{
		/// <summary>
		/// These match the literal keys used by Parse and ToOrderString, which do not read these
		/// constants. "Lc" and "Wc" stand for different fields here than in the acoustic
		/// container's tokens.
		/// </summary>
		public const string UpperGapWidth = "Gap1";
		public const string LowerGapWidth = "Gap2";
		public const string X0 = "X0";
		public const string CombLength = "Lc";
		public const string CombWidth = "Wc";
		public const string UpperCombThickness = "Thi1";
		public const string LowerCombThickness = "Thi2";
		public const string BaseLength = "Lm";
		public const string UpperBaseWidth = "Wm1";
		public const string LowerBaseWidth = "Wm2";
		public const string RepeatNumber = "Num";
		public const string HeightFromBase = "Hm";
		public const string Density = "Density";
		public const string BiasVolt = "BiasVolt";
	}
}
}
