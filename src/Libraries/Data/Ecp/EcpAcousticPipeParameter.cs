/*
 * Holds the four sizes of an acoustic pipe component (pipe length, pipe radius, frame width and
 * frame depth) and converts them to and from tagged text and two bounding boxes. Parse reads Lh,
 * Rh, Lf and ThiF pairs and converts each length into the state unit. ToOrderString writes the
 * same tags back after converting out of that unit. UpdateBounds keeps _boundingBoxes at the frame
 * box followed by the pipe box, the order that FrameBounds and PipeBounds read. The setters and
 * UpdateBounds raise OnChanged only when a stored value actually changes.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Point3d = Obmenix.Mems.Libraries.Geometry.Geometry3D.Point3d;
using Size3d = Obmenix.Mems.Libraries.Geometry.Geometry3D.Size3d;
using BoundingBox3d = Obmenix.Mems.Libraries.Geometry.Geometry3D.BoundingBox3d;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// ダンピング(音響管)の固有パラメータを格納するクラスです。
	/// </summary>
	public sealed class EcpAcousticPipeParameter : EcpComponentParameter
	{
		/// <summary>
		/// コンポーネント固有パラメータのタグ文字列
		/// </summary>
		public sealed class ParameterTokens
		{
			/// <summary>
			/// 長さを表すタグ文字列
			/// </summary>
			public const string PipeLength = "Lh";
			/// <summary>
			/// 半径を表すタグ文字列
			/// </summary>
			public const string PipeRadius = "Rh";
			/// <summary>
			/// ダンピング枠の幅を表すタグ文字列
			/// </summary>
			public const string FrameWidth = "Lf";
			/// <summary>
			/// ダンピング枠の深さを表すタグ文字列
			/// </summary>
			public const string FrameDepth = "ThiF";

			/// <summary>
			/// EcpAcousticPipeParameterの<see cref="ParameterTokens"/>クラスのデフォルト コンストラクタです。
			/// </summary>
			public ParameterTokens()
			{
			}
		}

		// 固有パラメータ
		private double _pipeLength;
		/// <summary>
		/// All four sizes are held in the state unit, since Parse converts into it and
		/// ToOrderString converts out of it.
		/// </summary>
		private double _pipeRadius;
		private double _frameWidth;
		private double _frameDepth;

		#region EcpAcousticPipeParameterクラスのコンストラクション
		/// <summary>
		/// EcpAcousticPipeParameterクラスの新しいインスタンスを初期化します。
		/// </summary>
		public EcpAcousticPipeParameter()
			: base(EcpComponentType.AcousticPipe)
		{
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 音響管パラメータの位置決め情報を取得します。
		/// </summary>
		public override GeometryAlignmentTableData[] AlignmentData
		{
			get
			{
				// A new array is built on every read, so a caller that changes it does not affect
				// later reads.
				GeometryAlignmentTableData[] datum = new GeometryAlignmentTableData[4];
				datum[0] = new GeometryAlignmentTableData(EcpComponentType.AcousticPipe, 1, 1, 2, 2, ConfigurationNumberType.Single);
				datum[1] = new GeometryAlignmentTableData(EcpComponentType.AcousticPipe, 1, 2, 0, 0, ConfigurationNumberType.None);
				datum[2] = new GeometryAlignmentTableData(EcpComponentType.AcousticPipe, 1, 3, 1, 1, ConfigurationNumberType.Single);
				datum[3] = new GeometryAlignmentTableData(EcpComponentType.AcousticPipe, 1, 4, 0, 0, ConfigurationNumberType.None);
				return datum;
			}
		}

		/// <summary>
		/// ダンピング枠の領域を表す境界ボックスを取得します。
		/// </summary>
		public BoundingBox3d FrameBounds
		{
			get
			{
				// Anything other than exactly two boxes, including a null list, gives
				// BoundingBox3d.Empty instead of a partial result.
				if (_boundingBoxes == null || _boundingBoxes.Count != 2)
				{
					return BoundingBox3d.Empty;
				}
				return this._boundingBoxes[0];
			}
		}

		/// <summary>
		/// ダンピング枠の厚さを取得または設定します。
		/// </summary>
		public double FrameDepth
		{
			get
			{
				return this._frameDepth;
			}
			set
			{
				// Negative sizes are rejected and zero is accepted; the other size setters follow
				// the same rule.
				if (value < 0.0)
				{
					throw new ArgumentOutOfRangeException();
				}
				// Assigning the current value again raises no OnChanged.
				if (value != this._frameDepth)
				{
					this._frameDepth = value;
					OnChanged();
				}
			}
		}

		/// <summary>
		/// ダンピング枠の幅を取得または設定します。
		/// </summary>
		public double FrameWidth
		{
			get
			{
				return this._frameWidth;
			}
			set
			{
				if (value < 0.0)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._frameWidth)
				{
					this._frameWidth = value; 
					OnChanged();
				}
			}
		}

		/// <summary>
		/// ダンピング(音響管)の領域を表す境界ボックスを取得します。
		/// </summary>
		public BoundingBox3d PipeBounds
		{
			get
			{
				// This uses the same two-box rule as FrameBounds, with entry 1 holding the pipe
				// box.
				if (_boundingBoxes == null || _boundingBoxes.Count != 2)
				{
					return BoundingBox3d.Empty;
				}
				return this._boundingBoxes[1];
			}
		}

		/// <summary>
		/// ダンピング(音響管)の長さを取得または設定します。
		/// </summary>
		public double PipeLength
		{
			get
			{
				return _pipeLength;
			}
			set
			{
				if (value < 0.0)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._pipeLength)
				{
					this._pipeLength = value;
					OnChanged();
				}
			}
		}

		/// <summary>
		/// ダンピング(音響管)の半径を取得または設定します。
		/// </summary>
		public double PipeRadius
		{
			get
			{
				return _pipeRadius;
			}
			set
			{
				if (value < 0.0)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != this._pipeRadius)
				{
					this._pipeRadius = value;
					OnChanged();
				}
			}
		}
		#endregion

		#region Parse メソッド

		/// <summary>
		/// 指定された文字列を解析して<see cref="EcpAcousticPipeParameter"/>オブジェクトに変換します。
		/// </summary>
		/// <param name="source">解析の対象となる文字列</param>
		/// <param name="lengthOrder">長さの単位を除く接頭語</param>
		/// <param name="weightOrder">重さの単位を除く接頭語</param>
		/// <param name="timeOrder">時間の単位を除く接頭語</param>
		/// <returns>
		/// <paramref name="source"/>に等しい<see cref="EcpAcousticPipeParameter"/>オブジェクト
		/// </returns>
		/// <exception cref="EcpFormatErrorException">
		/// <paramref name="source"/>が<see cref="EcpAcousticPipeParameter"/>へ変換できるフォーマットになっていない。
		/// </exception>
		public new static EcpAcousticPipeParameter Parse(string source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			string dataString = string.Empty;
			string dataValue = string.Empty;
			// Splitting on both spaces and '=' flattens the text into alternating tag and value
			// tokens, so "Lh=10 Rh=2" becomes Lh, 10, Rh, 2.
			string[] dataPairs = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			// The loop stops one short of the last token because each pass takes a pair; with an
			// odd number of tokens, the last lone token is ignored.
			int length = dataPairs.Length - 1;
			double dataNumeric = 0.0;
			EcpAcousticPipeParameter result = new EcpAcousticPipeParameter();
			for (int i = 0; i < length; i++)
			{
				dataString = dataPairs[i].Trim();
				// RemoveEmptyEntries already drops empty tokens, so this skips only a token made
				// of other whitespace, such as a tab.
				if (dataString == string.Empty)
				{
					continue;
				}
				// The pre-increment moves i onto the value and the loop's own i++ moves it to the
				// next tag; in the example above, the tags are read at indexes 0 and 2.
				dataValue = dataPairs[++i].Trim();
				try
				{
					// An unknown tag falls through the switch and is ignored, and a repeated tag
					// overwrites the earlier value.
					switch (dataString)
					{
						case "Lh":
							dataNumeric = double.Parse(dataValue);
							// The value is read in the given length order and stored in the state
							// unit.
							dataNumeric = DataStateManager.ConvertToStateUnit(dataNumeric, UnitType.Length, lengthOrder);
							result.PipeLength = dataNumeric;
							break;
						case "Rh":
							dataNumeric = double.Parse(dataValue);
							dataNumeric = DataStateManager.ConvertToStateUnit(dataNumeric, UnitType.Length, lengthOrder);
							result.PipeRadius = dataNumeric;
							break;
						case "Lf":
							dataNumeric = double.Parse(dataValue);
							dataNumeric = DataStateManager.ConvertToStateUnit(dataNumeric, UnitType.Length, lengthOrder);
							result.FrameWidth = dataNumeric;
							break;
						case "ThiF":
							dataNumeric = double.Parse(dataValue);
							dataNumeric = DataStateManager.ConvertToStateUnit(dataNumeric, UnitType.Length, lengthOrder);
							result.FrameDepth = dataNumeric;
							break;
					}
				}
				catch
				{
					// Any failure, such as an unparsable number or a negative value rejected by a
					// setter, is reported as EcpFormatErrorException with the tag in the message.
					string error = dataString;
					error += "の記述形式に誤りがあります。";
					throw new EcpFormatErrorException(error);
				}
			}
			return result;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 現在のインスタンスの複製を生成し返します。
		/// </summary>
		/// <returns></returns>
		public override EcpComponentParameter Copy()
		{
			// The fields are written directly and bypass the setters, so the copy raises no
			// OnChanged and skips the negative checks; the bounding boxes and the data separator
			// are carried over as well.
			EcpAcousticPipeParameter clone = new EcpAcousticPipeParameter();
			foreach (BoundingBox3d boundingBox in this._boundingBoxes)
			{
				clone._boundingBoxes.Add(boundingBox);
			}
			clone._dataSeparator = this._dataSeparator;
			clone._frameDepth = this._frameDepth;
			clone._frameWidth = this._frameWidth;
			clone._pipeLength = this._pipeLength;
			clone._pipeRadius = this._pipeRadius;
			return clone;
		}

		/// <summary>
		/// 現在のインスタンスと指定されたオブジェクトとが等しいかどうか判定します。
		/// </summary>
		/// <param name="obj">現在のインスタンスと比較するオブジェクト</param>
		/// <returns>
		/// 現在のインスタンスと指定されたオブジェクトとが等しいとき、true
		/// そうでないとき、false
		/// </returns>
		public override bool Equals(object obj)
		{
			// The exact-type test means only another EcpAcousticPipeParameter can be equal, and
			// base.Equals must agree before the four sizes are compared.
			if ((obj == null) || (obj.GetType() != this.GetType()))
			{
				return false;
			}
			if (!base.Equals(obj))
			{
				return false;
			}
			EcpAcousticPipeParameter param = (EcpAcousticPipeParameter)obj;
			// The sizes use exact floating-point comparison, so values that differ only by
			// rounding count as unequal.
			if (param._pipeLength != this._pipeLength)
			{
				return false;
			}
			if (param._pipeRadius != this._pipeRadius)
			{
				return false;
			}
			if (param._frameWidth != this._frameWidth)
			{
				return false;
			}
			if (param._frameDepth != this._frameDepth)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 現在のインスタンスのハッシュ コードを計算します。
		/// </summary>
		/// <returns>
		/// 現在のインスタンスのハッシュ コードを32ビット符号付整数で返します。
		/// </returns>
		public override int GetHashCode()
		{
			// The base hash is combined by XOR with each of the four sizes that Equals compares.
			int hashCode = base.GetHashCode();
			hashCode ^= this._pipeLength.GetHashCode();
			hashCode ^= this._pipeRadius.GetHashCode();
			hashCode ^= this._frameWidth.GetHashCode();
			hashCode ^= this._frameDepth.GetHashCode();
			return hashCode;
		}


		/// <summary>
		/// 数値表記の単位形式を指定して現在の値を表す<see cref="string"/>に変換します。
		/// </summary>
		/// <param name="lengthOrder">長さの単位を除く接頭語</param>
		/// <param name="weightOrder">重さの単位を除く接頭語</param>
		/// <param name="timeOrder">時間の単位を除く接頭語</param>
		/// <returns>現在の値に等しい文字列</returns>
		public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder)
		{
			double dataNumeric;
			dataNumeric = _pipeLength;
			// Each size is converted from the state unit to the requested order and written in "e"
			// exponential notation, so 15 appears as 1.500000e+001.
			dataNumeric = DataStateManager.ConvertFromStateUnit(dataNumeric, UnitType.Length, lengthOrder);
			string lh = dataNumeric.ToString("e");
			dataNumeric = _pipeRadius;
			dataNumeric = DataStateManager.ConvertFromStateUnit(dataNumeric, UnitType.Length, lengthOrder);
			string rh = dataNumeric.ToString("e");
			dataNumeric = _frameWidth;
			dataNumeric = DataStateManager.ConvertFromStateUnit(dataNumeric, UnitType.Length, lengthOrder);
			string lf = dataNumeric.ToString("e");
			dataNumeric = _frameDepth;
			dataNumeric = DataStateManager.ConvertFromStateUnit(dataNumeric, UnitType.Length, lengthOrder);
			string thif = dataNumeric.ToString("e");
			string temp = string.Empty;
			// The pairs are joined by _dataSeparator, with none after the last one, and use the
			// tags that Parse reads.
			temp = temp + "Lh=" + lh + _dataSeparator;
			temp = temp + "Rh=" + rh + _dataSeparator;
			temp = temp + "Lf=" + lf + _dataSeparator;
			temp = temp + "ThiF=" + thif;
			return temp;
		}


		/// <summary>
		/// 現在の値を表す<see cref="string"/>に変換します。
		/// </summary>
		/// <returns>現在の値を表す文字列</returns>
		public override string ToString()
		{
			string temp = string.Empty;
			// Unlike ToOrderString, this writes the stored state-unit values without converting
			// them.
			temp = temp + "Lh=" + _pipeLength.ToString("e") + _dataSeparator;
			temp = temp + "Rh=" + _pipeRadius.ToString("e") + _dataSeparator;
			temp = temp + "Lf=" + _frameWidth.ToString("e") + _dataSeparator;
			temp = temp + "ThiF=" + _frameDepth.ToString("e");
			return temp;
		}

		/// <summary>
		/// コンポーネント パラメータで保持する境界ボックスを更新します。
		/// </summary>
		public override void UpdateBounds()
		{
			// When both boxes exist, the frame box's minimum corner is kept as the location so
			// only the sizes are refreshed; otherwise the boxes are rebuilt at the origin.
			if (_boundingBoxes.Count == 2)
			{
				this.UpdateBounds(_boundingBoxes[0].MinLocation);
			}
			else
			{
				this.UpdateBounds(Point3d.Zero);
			}
		}

		/// <summary>
		/// 指定された位置ベクトルからコンポーネント位置を決定し
		/// コンポーネント パラメータで保持する境界ボックスを更新します。
		/// </summary>
		/// <param name="location">コンポーネント位置</param>
		public override void UpdateBounds(Point3d location)
		{
			int count = _boundingBoxes.Count;
			bool changed = false;
			if (count < 2)
			{
				// The list is padded with empty boxes so that indexes 0 and 1 exist before they
				// are compared and replaced.
				for (int i = count; i < 2; i++)
				{
					_boundingBoxes.Add(BoundingBox3d.Empty);
				}
			}
			// The frame box spans the frame width in X, the pipe length in Y and the frame depth
			// in Z.
			Size3d newSize = new Size3d(this._frameWidth, this._pipeLength, this._frameDepth);
			BoundingBox3d newBounds = new BoundingBox3d(location, newSize);
			if (newBounds != _boundingBoxes[0])
			{
				_boundingBoxes[0] = newBounds;
				changed = true;
			}
			// The pipe box has a square cross-section of side 2 × radius, centred on the frame in
			// X and Z: a frame width of 10, a depth of 6 and a radius of 1 at the origin give a
			// corner at (4, 0, 2) and a size of (2, length, 2).
			Point3d pipeLocation = new Point3d(
				location.X + 0.5 * this._frameWidth - this._pipeRadius, location.Y, 
				location.Z + 0.5 * this._frameDepth - this._pipeRadius);
			newSize = new Size3d(2.0 * this._pipeRadius, _pipeLength, 2.0 * this._pipeRadius); 
			newBounds = new BoundingBox3d(pipeLocation, newSize); 
			if (newBounds != _boundingBoxes[1])
			{
				_boundingBoxes[1] = newBounds; 
				changed = true;
			}
			// One OnChanged covers both boxes, and none is raised if neither box changed.
			if (changed)
			{
				OnChanged();
			}
		}

		/// <summary>
		/// 2つの指定された<see cref="EcpAcousticPipeParameter"/>オブジェクトが等しいかどうか判定します。
		/// </summary>
		/// <param name="left">左辺値音響管パラメータ</param>
		/// <param name="right">右辺値音響管パラメータ</param>
		/// <returns>
		/// 2つの指定された<see cref="EcpAcousticPipeParameter"/>オブジェクトが等しいとき、true
		/// そうでないとき、false
		/// </returns>
		public static bool operator ==(EcpAcousticPipeParameter left, EcpAcousticPipeParameter right)
		{
			// Reference equality also covers the case where both sides are null.
			if (object.ReferenceEquals(left, right))
			{
				return true;
			}
			// The casts to object keep these null tests from calling this operator again.
			if (((object)left == null) || ((object)right == null))
			{
				return false;
			}
			return left.Equals(right);
		}

		/// <summary>
		/// 2つの指定された<see cref="EcpAcousticPipeParameter"/>オブジェクトが等しくないかどうか判定します。
		/// </summary>
		/// <param name="left">左辺値音響管パラメータ</param>
		/// <param name="right">右辺値音響管パラメータ</param>
		/// <returns>
		/// 2つの指定された<see cref="EcpAcousticPipeParameter"/>オブジェクトが等しくないとき、true
		/// そうでないとき、false
		/// </returns>
		public static bool operator !=(EcpAcousticPipeParameter left, EcpAcousticPipeParameter right)
		{
			// Defining this through == means the two operators always give opposite answers.
			return !(left == right);
		}
		#endregion
	}
}
