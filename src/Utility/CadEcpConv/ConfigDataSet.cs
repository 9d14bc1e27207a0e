/*
 * Holds values read from the application settings: three default material constants and the naming
 * symbols for each component type and each rotate/flip type. Names are built and read back with
 * the same symbols: IssueComponentName makes "<type symbol>_NNN" plus an optional "_<rotate
 * symbol>", while MatchComponentTypeSymbol reads the type from a prefix and
 * MatchRotateFlipTypeSymbol the rotate/flip from the part after the last underscore, so files
 * named like issued names import with the right type and orientation. Per-type counters persist
 * between calls until ResetComponentCount, which CadEcpConvForm calls before each auto-rename
 * pass.
 */
using System;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Utility.CadEcpConv.Properties;

namespace Obmenix.Mems.Utility.CadEcpConv
{
	public partial class CadEcpConvForm
	{
		public sealed class ConfigDataSet
		{
			#region 定数
			/// <summary>
			/// Size of the counter array, which is indexed by the numeric value of each component
			/// type, so every type handled by IssueComponentName must have a value below 15.
			/// </summary>
			private const int _NUMBER_COMPONENTS = 15;
			#endregion

			#region プライベートフィールド
			//""とは環境情報XMLより取得
			private double _density;								//密度
			private double _poissonsRatio;							//ポアソン比
			private double _youngsModulus;							//ヤング率
			private string _componentTypeSymbol_Comb;				//櫛歯コンポーネント
			private string _componentTypeSymbol_Anchor;				//アンカーコンポーネント
			private string _componentTypeSymbol_Beam;				//片持ちビーム
			private string _componentTypeSymbol_Oshape;				//O型コンポーネント
			private string _componentTypeSymbol_Df1;				//第1折り曲げバネ
			private string _componentTypeSymbol_Df2;				//第2折り曲げバネ
			private string _componentTypeSymbol_Mass;				//錘コンポーネント
			private string _componentTypeSymbol_Mframe;				//錘枠コンポーネント
			private string _componentTypeSymbol_Eplate;				//電極板コンポーネント
			private string _componentTypeSymbol_Pbeam;				//圧電アクチュエータ
			private string _componentTypeSymbol_Mag;				//磁気駆動アクチュエータ
			private string _componentTypeSymbol_Acplate;			//音響放射板
			private string _componentTypeSymbol_Acchan;				//音響キャビティ細流路
			private string _componentTypeSymbol_Accont;				//音響キャビティ大空間
			private string _componentTypeSymbol_Acpipe;				//音響ダクト
			private string _rotateFlipTypeSymbol_CCW90;				//左90°回転
			private string _rotateFlipTypeSymbol_CW90;				//右90°回転
			private string _rotateFlipTypeSymbol_Rotate180FlipNone;	//180°回転のみ
			private string _rotateFlipTypeSymbol_RotateNoneFlipX;	//X軸で裏返しのみ
			private string _rotateFlipTypeSymbol_RotateNoneFlipY;	//Y軸で裏返しのみ
			private string _rotateFlipTypeSymbol_CCW90FlipX;		//左90°回転してX軸で裏返し
			private string _rotateFlipTypeSymbol_CCW90FlipY;		//左90°回転してY軸で裏返し

			/// <summary>
			/// 入力順に読み込んだコンポーネントファイルの種類のカウント格納配列
			/// </summary>
			private int[] _countComponents;
			#endregion

			#region パブリックメソッド
			/// <summary>
			/// インスタンス化時に環境情報Settingsの内容をロード・格納します。
			/// </summary>
			public ConfigDataSet()
			{
				// Loads every symbol and material value and creates zeroed counters, so the object
				// is ready for use as soon as it is built.
				InitializeDataSet();
			}

			/// <summary>
			/// 渡された ComponentType 列挙型に対応する SymbolPrefix を返却します。
			/// 該当する object がない場合は string.Empty を返却します。
			/// </summary>
			/// <param name="componentType"></param>
			/// <returns></returns>
			public string GetComponentTypeSymbol(EcpComponentType componentType)
			{
				// None and any type without a case return an empty string.
				switch(componentType)
				{
				case EcpComponentType.TwoTerminalComb:
					return _componentTypeSymbol_Comb;
				case EcpComponentType.Anchor:
					return _componentTypeSymbol_Anchor;
				case EcpComponentType.BeamSpring:
					return _componentTypeSymbol_Beam;
				case EcpComponentType.OTypeSpring:
					return _componentTypeSymbol_Oshape;
				case EcpComponentType.DoubleFoldedSpring1:
					return _componentTypeSymbol_Df1;
				case EcpComponentType.DoubleFoldedSpring2:
					return _componentTypeSymbol_Df2;
				case EcpComponentType.RigidBodyPlate:
					return _componentTypeSymbol_Mass;
				case EcpComponentType.RigidBodyFrame:
					return _componentTypeSymbol_Mframe;
				case EcpComponentType.ElectrostaticParallelMonotony:
					return _componentTypeSymbol_Eplate;
				case EcpComponentType.PiezoelectricDrivingBeam:
					return _componentTypeSymbol_Pbeam;
				case EcpComponentType.MagneticDrivingBeam:
					return _componentTypeSymbol_Mag;
				case EcpComponentType.AcousticActuator:
					return _componentTypeSymbol_Acplate;
				case EcpComponentType.AcousticChannel:
					return _componentTypeSymbol_Acchan;
				case EcpComponentType.AcousticContainer:
					return _componentTypeSymbol_Accont;
				case EcpComponentType.AcousticPipe:
					return _componentTypeSymbol_Acpipe;
				default:
					return string.Empty;
				}
			}

			/// <summary>
			/// 渡された GeometricRotateFlipType 列挙型に対応する SymbolPrefix を返却します。
			/// 該当する object がない場合は string.Empty を返却します。
			/// </summary>
			/// <param name="rotateFlipType"></param>
			/// <returns></returns>
			public string GetRotateFlipTypeSymbol(GeometricRotateFlipType rotateFlipType)
			{
				// RotateNoneFlipNone has no case and returns an empty string, which is how
				// unrotated components get names without a suffix.
				switch(rotateFlipType)
				{
				case GeometricRotateFlipType.Rotate90FlipNone:
					return _rotateFlipTypeSymbol_CCW90;
				case GeometricRotateFlipType.Rotate270FlipNone:
					return _rotateFlipTypeSymbol_CW90;
				case GeometricRotateFlipType.Rotate180FlipNone:
					return _rotateFlipTypeSymbol_Rotate180FlipNone;
				case GeometricRotateFlipType.RotateNoneFlipX:
					return _rotateFlipTypeSymbol_RotateNoneFlipX;
				case GeometricRotateFlipType.RotateNoneFlipY:
					return _rotateFlipTypeSymbol_RotateNoneFlipY;
				case GeometricRotateFlipType.Rotate90FlipX:
					return _rotateFlipTypeSymbol_CCW90FlipX;
				case GeometricRotateFlipType.Rotate90FlipY:
					return _rotateFlipTypeSymbol_CCW90FlipY;
				default:
					return string.Empty;
				}
			}

			/// <summary>
			/// コンポーネントごとのインデックスをカウントアップして名前を返却します
			/// </summary>
			/// <param name="componentType"></param>
			/// <returns></returns>
			public string IssueComponentName(EcpComponentType componentType)
			{
				// Each case raises its counter before reading it, so the first name issued for a
				// type after a reset ends in 001.
				string name = string.Empty;
				int count = 0;
				switch(componentType)
				{
				case EcpComponentType.TwoTerminalComb:
					_countComponents[(int)EcpComponentType.TwoTerminalComb]++;
					count = _countComponents[(int)EcpComponentType.TwoTerminalComb];
					name = _componentTypeSymbol_Comb;
					break;
				case EcpComponentType.Anchor:
					_countComponents[(int)EcpComponentType.Anchor]++;
					count = _countComponents[(int)EcpComponentType.Anchor];
					name = _componentTypeSymbol_Anchor;
					break;
				case EcpComponentType.BeamSpring:
					_countComponents[(int)EcpComponentType.BeamSpring]++;
					count = _countComponents[(int)EcpComponentType.BeamSpring];
					name = _componentTypeSymbol_Beam;
					break;
				case EcpComponentType.OTypeSpring:
					_countComponents[(int)EcpComponentType.OTypeSpring]++;
					count = _countComponents[(int)EcpComponentType.OTypeSpring];
					name = _componentTypeSymbol_Oshape;
					break;
				case EcpComponentType.DoubleFoldedSpring1:
					_countComponents[(int)EcpComponentType.DoubleFoldedSpring1]++;
					count = _countComponents[(int)EcpComponentType.DoubleFoldedSpring1];
					name = _componentTypeSymbol_Df1;
					break;
				case EcpComponentType.DoubleFoldedSpring2:
					_countComponents[(int)EcpComponentType.DoubleFoldedSpring2]++;
					count = _countComponents[(int)EcpComponentType.DoubleFoldedSpring2];
					name = _componentTypeSymbol_Df2;
					break;
				case EcpComponentType.RigidBodyPlate:
					_countComponents[(int)EcpComponentType.RigidBodyPlate]++;
					count = _countComponents[(int)EcpComponentType.RigidBodyPlate];
					name = _componentTypeSymbol_Mass;
					break;
				case EcpComponentType.RigidBodyFrame:
					_countComponents[(int)EcpComponentType.RigidBodyFrame]++;
					count = _countComponents[(int)EcpComponentType.RigidBodyFrame];
					name = _componentTypeSymbol_Mframe;
					break;
				case EcpComponentType.ElectrostaticParallelMonotony:
					_countComponents[(int)EcpComponentType.ElectrostaticParallelMonotony]++;
					count = _countComponents[(int)EcpComponentType.ElectrostaticParallelMonotony];
					name = _componentTypeSymbol_Eplate;
					break;
				case EcpComponentType.PiezoelectricDrivingBeam:
					_countComponents[(int)EcpComponentType.PiezoelectricDrivingBeam]++;
					count = _countComponents[(int)EcpComponentType.PiezoelectricDrivingBeam];
					name = _componentTypeSymbol_Pbeam;
					break;
				case EcpComponentType.MagneticDrivingBeam:
					_countComponents[(int)EcpComponentType.MagneticDrivingBeam]++;
					count = _countComponents[(int)EcpComponentType.MagneticDrivingBeam];
					name = _componentTypeSymbol_Mag;
					break;
				case EcpComponentType.AcousticActuator:
					_countComponents[(int)EcpComponentType.AcousticActuator]++;
					count = _countComponents[(int)EcpComponentType.AcousticActuator];
					name = _componentTypeSymbol_Acplate;
					break;
				case EcpComponentType.AcousticChannel:
					_countComponents[(int)EcpComponentType.AcousticChannel]++;
					count = _countComponents[(int)EcpComponentType.AcousticChannel];
					name = _componentTypeSymbol_Acchan;
					break;
				case EcpComponentType.AcousticContainer:
					_countComponents[(int)EcpComponentType.AcousticContainer]++;
					count = _countComponents[(int)EcpComponentType.AcousticContainer];
					name = _componentTypeSymbol_Accont;
					break;
				case EcpComponentType.AcousticPipe:
					_countComponents[(int)EcpComponentType.AcousticPipe]++;
					count = _countComponents[(int)EcpComponentType.AcousticPipe];
					name = _componentTypeSymbol_Acpipe;
					break;
				default:
					// None and other unlisted types get an empty name and no counter change.
					return string.Empty;
				}
				// Pads to three digits: 1 gives "_001", 12 gives "_012", 150 gives "_150"; from
				// 1000 on the number is written in full, e.g. "_1000".
				if(count < 10)
				{
					name = name + @"_00" + count;
				}
				else if(count < 100)
				{
					name = name + @"_0" + count;
				}
				else
				{
					name = name + @"_" + count;
				}
				return name;
			}

			/// <summary>
			/// 渡されたComponentType,RotateFlipType列挙型に対応したコンポーネント名を
			/// 新たにインデックスをカウントアップして返却
			/// </summary>
			/// <param name="componentType"></param>
			/// <param name="rotateFlipType"></param>
			/// <returns></returns>
			public string IssueComponentName(EcpComponentType componentType,
				GeometricRotateFlipType rotateFlipType)
			{
				// Always consumes one number for the type. Example: the second call for a type
				// with a rotate symbol gives the type symbol, then "_002", then "_" and the rotate
				// symbol.
				string name = IssueComponentName(componentType);
				string suffix = GetRotateFlipTypeSymbol(rotateFlipType);
				if(suffix != string.Empty)
				{
					name = name + @"_" + suffix;
				}
				return name;
			}

			/// <summary>
			/// 渡された string から ComponentType列挙型に該当する要素があれば、
			/// その列挙型を返却。なければ、ComponentType.None を返却する。
			/// </summary>
			/// <param name="source"></param>
			/// <returns></returns>
			public EcpComponentType MatchComponentTypeSymbol(string source)
			{
				// Matching ignores case and tests whether the source starts with each symbol in a
				// fixed order; the first match wins, so when one symbol begins with another, the
				// one tested first takes those names.
				string symbol = source.ToUpper();
				if(symbol.IndexOf(this._componentTypeSymbol_Comb.ToUpper()) == 0)
				{
					return EcpComponentType.TwoTerminalComb;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Anchor.ToUpper()) == 0)
				{
					return EcpComponentType.Anchor;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Beam.ToUpper()) == 0)
				{
					return EcpComponentType.BeamSpring;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Oshape.ToUpper()) == 0)
				{
					return EcpComponentType.OTypeSpring;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Df1.ToUpper()) == 0)
				{
					return EcpComponentType.DoubleFoldedSpring1;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Df2.ToUpper()) == 0)
				{
					return EcpComponentType.DoubleFoldedSpring2;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Mass.ToUpper()) == 0)
				{
					return EcpComponentType.RigidBodyPlate;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Mframe.ToUpper()) == 0)
				{
					return EcpComponentType.RigidBodyFrame;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Eplate.ToUpper()) == 0)
				{
					return EcpComponentType.ElectrostaticParallelMonotony;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Pbeam.ToUpper()) == 0)
				{
					return EcpComponentType.PiezoelectricDrivingBeam;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Mag.ToUpper()) == 0)
				{
					return EcpComponentType.MagneticDrivingBeam;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Acplate.ToUpper()) == 0)
				{
					return EcpComponentType.AcousticActuator;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Acchan.ToUpper()) == 0)
				{
					return EcpComponentType.AcousticChannel;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Accont.ToUpper()) == 0)
				{
					return EcpComponentType.AcousticContainer;
				}
				if(symbol.IndexOf(this._componentTypeSymbol_Acpipe.ToUpper()) == 0)
				{
					return EcpComponentType.AcousticPipe;
				}
				return EcpComponentType.None;
			}
			
			/// <summary>
			/// 渡された string から GeometricRotateFlipType列挙型に該当する要素が
			/// あれば、その列挙型を返却。なければ、GeometricRotateFlipType.Noneを返却する。
			/// </summary>
			/// <param name="source"></param>
			/// <returns></returns>
			public GeometricRotateFlipType MatchRotateFlipTypeSymbol(string source)
			{
				// No underscore, an underscore only at the start, or one at the very end means no
				// rotate/flip. Example: "part_XY" gives suffix "XY", compared without regard to
				// case.
				int index = source.LastIndexOf('_');
				if(index < 1 || index == source.Length - 1)
				{
					return GeometricRotateFlipType.RotateNoneFlipNone;
				}
				string suffix = source.Substring(index + 1).ToUpper();
				if(suffix == _rotateFlipTypeSymbol_CCW90.ToUpper())
				{
					return GeometricRotateFlipType.Rotate90FlipNone;
				}
				if(suffix == _rotateFlipTypeSymbol_CW90.ToUpper())
				{
					return GeometricRotateFlipType.Rotate270FlipNone;
				}
				if(suffix == _rotateFlipTypeSymbol_Rotate180FlipNone.ToUpper())
				{
					return GeometricRotateFlipType.Rotate180FlipNone;
				}
				if(suffix == _rotateFlipTypeSymbol_RotateNoneFlipX.ToUpper())
				{
					return GeometricRotateFlipType.RotateNoneFlipX;
				}
				if(suffix == _rotateFlipTypeSymbol_RotateNoneFlipY.ToUpper())
				{
					return GeometricRotateFlipType.RotateNoneFlipY;
				}
				if(suffix == _rotateFlipTypeSymbol_CCW90FlipX.ToUpper())
				{
					return GeometricRotateFlipType.Rotate90FlipX;
				}
				if(suffix == _rotateFlipTypeSymbol_CCW90FlipY.ToUpper())
				{
					return GeometricRotateFlipType.Rotate90FlipY;
				}
				// A suffix matching no symbol, such as the counter in "part_001", counts as no
				// rotate/flip.
				return GeometricRotateFlipType.RotateNoneFlipNone;
			}

			/// <summary>
			/// インスタンス化時にSettingsから情報をロードする
			/// </summary>
			private void InitializeDataSet()
			{
				// A fresh array starts every counter at zero.
				_countComponents = new int[_NUMBER_COMPONENTS];
				_density = Utility.CadEcpConv.Properties.CadEcpConv.Default.Density;
				_poissonsRatio = Utility.CadEcpConv.Properties.CadEcpConv.Default.PoissonsRatio;
				_youngsModulus = Utility.CadEcpConv.Properties.CadEcpConv.Default.YoungsModulus;
				_componentTypeSymbol_Acchan = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Acchan;
				_componentTypeSymbol_Accont = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Accont;
				_componentTypeSymbol_Acpipe = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Acpipe;
				_componentTypeSymbol_Acplate = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Acplate;
				_componentTypeSymbol_Anchor = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Anchor;
				_componentTypeSymbol_Beam = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Beam;
				_componentTypeSymbol_Comb = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Comb;
				_componentTypeSymbol_Df1 = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Df1;
				_componentTypeSymbol_Df2 = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Df2;
				_componentTypeSymbol_Eplate = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Eplate;
				_componentTypeSymbol_Mag = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Mag;
				_componentTypeSymbol_Mass = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Mass;
				_componentTypeSymbol_Mframe = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Mframe;
				_componentTypeSymbol_Oshape = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Oshape;
				_componentTypeSymbol_Pbeam = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.ComponentTypeSymbol_Pbeam;
				_rotateFlipTypeSymbol_CW90 = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_CW90;
				_rotateFlipTypeSymbol_CCW90 = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_CCW90;
				_rotateFlipTypeSymbol_CCW90FlipX = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_CCW90FlipX;
				_rotateFlipTypeSymbol_CCW90FlipY = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_CCW90FlipY;
				_rotateFlipTypeSymbol_Rotate180FlipNone = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_Rotate180FlipNone;
				_rotateFlipTypeSymbol_RotateNoneFlipX = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_RotateNoneFlipX;
				_rotateFlipTypeSymbol_RotateNoneFlipY = Utility.CadEcpConv.Properties.CadEcpConv.Default
					.RotateFlipTypeSymbol_RotateNoneFlipY;
			}

			/// <summary>
			/// 全てのコンポーネントのカウント値を0でリセットする
			/// </summary>
			public void ResetComponentCount()
			{
				// Clears all 15 counters, so the next name issued for each type ends in 001 again.
				for(int countIndex = 0; countIndex < _NUMBER_COMPONENTS; countIndex++)
				{
					_countComponents[countIndex] = 0;
				}
			}

			/// <summary>
			/// 渡された他の文字列に対し、指定されたコンポーネントタイプ接頭辞を前に付加して返却
			/// </summary>
			/// <param name="source"></param>
			/// <param name="componentType"></param>
			/// <returns></returns>
			public string AddComponentTypeSymbol(string source, EcpComponentType componentType)
			{
				// Joins the symbol and the source with no separator, e.g. the type symbol followed
				// directly by "x"; an unlisted type leaves the source unchanged.
				string prefix = GetComponentTypeSymbol(componentType);
				prefix += source;
				return prefix;
			}

			/// <summary>
			/// 渡された他の文字列に対し、指定された回転タイプ接頭辞を後に付加して返却
			/// </summary>
			/// <param name="source"></param>
			/// <param name="rotateFlipType"></param>
			/// <returns></returns>
			public string AddRotateFlipTypeSymbol(string source, GeometricRotateFlipType rotateFlipType)
			{
				string suffix = source;
				// Adds the underscore even when the symbol is empty, so RotateNoneFlipNone turns
				// "x" into "x_"; MatchRotateFlipTypeSymbol reads a trailing underscore as no
				// rotate/flip.
				suffix = suffix + @"_" + GetRotateFlipTypeSymbol(rotateFlipType);
				return suffix;
			}
			#endregion

			#region プロパティ
			/// <summary>
			/// コンポーネント密度
			/// </summary>
			public double Density
			{
				// Used by SetDefaultMaterialValue to replace zero densities.
				get{return _density;}
			}

			/// <summary>
			/// コンポーネントポアソン比
			/// </summary>
			public double PoissonsRatio
			{
				// Used only for the acoustic actuator default.
				get{return _poissonsRatio;}
			}

			/// <summary>
			/// コンポーネントヤング率
			/// </summary>
			public double YoungsModulus
			{
				// Used for every component type that has a Young's modulus field.
				get{return _youngsModulus;}
			}
			#endregion
		}
	}
}
