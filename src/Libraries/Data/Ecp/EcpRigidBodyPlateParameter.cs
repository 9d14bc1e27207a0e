/*
 * Holds a rigid body plate's length, width, thickness and density. It parses them from "key=value"
 * text, formats them back, and keeps one bounding box in step with the dimensions. Parse converts
 * values into state units through DataStateManager and stores them through the property setters,
 * which reject negatives and raise OnChanged only on a real change. ToOrderString does the reverse
 * conversion. Equality, hashing and Copy cover the four values together with what the base class
 * holds.
 */
using System;

using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp {
	public sealed class EcpRigidBodyPlateParameter : EcpComponentParameter {
		/// <summary>
		/// These are the keys Parse matches. ToString and ToOrderString write the same keys as
		/// literals, so a change here must be mirrored there.
		/// </summary>
		public sealed class ParameterTokens {
			public const string Length = "L";
			public const string Width = "W";
			public const string Thickness = "T";
			public const string Density = "Density";
		}

		#region Data Members

		private double _length;
		private double _width;
		private double _thickness;
		private double _density;

		#endregion

		public EcpRigidBodyPlateParameter()
			: base(EcpComponentType.RigidBodyPlate) {
		}

		#region  Parse

		public static EcpRigidBodyPlateParameter Parse(string source, OrderType lengthOrder,
				OrderType weightOrder) {
			string parameter = string.Empty;
			string data = string.Empty;
			// Splitting on spaces and '=' turns "L=1 W = 2" into L, 1, W, 2, so spacing around '='
			// does not matter. The loop stops one short of the end, so a trailing key with no
			// value is ignored.
			string[] data1 = source.Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			int count = data1.Length - 1;

			double val = 0;

			EcpRigidBodyPlateParameter result = new EcpRigidBodyPlateParameter();
			for (int i = 0; i < count; ++i) {
				parameter = data1[i].Trim();
				if (parameter == string.Empty) {
					continue;
				}
				// Takes the next item as the value and skips past it.
				data = data1[++i].Trim();

				try {
					// An unknown key matches no case and raises no error; its value token is still
					// skipped.
					switch (parameter) {
						case EcpRigidBodyPlateParameter.ParameterTokens.Length:
							val = double.Parse(data);
							val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
							result.Length = val;
							break;

						case EcpRigidBodyPlateParameter.ParameterTokens.Width:
							val = double.Parse(data);
							val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
							result.Width = val;
							break;

						case EcpRigidBodyPlateParameter.ParameterTokens.Thickness:
							val = double.Parse(data);
							val = DataStateManager.ConvertToStateUnit(val, UnitType.Length, lengthOrder);
							result.Thickness = val;
							break;

						case EcpRigidBodyPlateParameter.ParameterTokens.Density:
							val = double.Parse(data);
							// Density is converted with -3 and 1 alongside the length and weight
							// orders. This matches ToOrderString, which applies the weight order
							// and then the length order with -3.
							val = DataStateManager.ConvertToStateUnit(val, lengthOrder, weightOrder, -3, 1);
							result.Density = val;
							break;
					}
				} catch {
					string error = parameter;
					error += "の記述形式に誤りがあります。";
					throw new EcpFormatErrorException(error);
				}
			}

			return result;
		}

		#endregion

		#region ICopiable

		/// <summary>
		/// Fields are written directly rather than through the setters, so building the copy raises
		/// no OnChanged. The bounding boxes are added one by one into the copy's own collection.
		/// </summary>
		public override EcpComponentParameter Copy() {
			EcpRigidBodyPlateParameter newParameter = new EcpRigidBodyPlateParameter();

			foreach (BoundingBox3d bound in _boundingBoxes) {
				newParameter._boundingBoxes.Add(bound);
			}

			newParameter._dataSeparator = _dataSeparator;
			newParameter._density = _density;
			newParameter._length = _length;
			newParameter._thickness = _thickness;
			newParameter._width = _width;

			return newParameter;
		}
		/// <summary>
		/// Requires the same runtime type and base equality before comparing the four values with
		/// exact double equality.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null || obj.GetType() != GetType()) {
				return false;
			}
			if (!base.Equals(obj)) {
				return false;
			}

			EcpRigidBodyPlateParameter right = (EcpRigidBodyPlateParameter)obj;
			if (right._length != _length) {
				return false;
			}
			if (right._width != _width) {
				return false;
			}
			if (right._thickness != _thickness) {
				return false;
			}
			if (right._density != _density) {
				return false;
			}

			return true;
		}
		public override int GetHashCode() {
			int hashCode = base.GetHashCode();
			hashCode ^= _length.GetHashCode();
			hashCode ^= _width.GetHashCode();
			hashCode ^= _thickness.GetHashCode();
			hashCode ^= _density.GetHashCode();

			return hashCode;
		}

		#endregion

		#region ToString

		public override string ToOrderString(OrderType lengthOrder, OrderType weightOrder,
				OrderType timeOrder) {
			double length = _length;
			double width = _width;
			double thickness = _thickness;
			double density = _density;

			length = DataStateManager.ConvertFromStateUnit(length, UnitType.Length, lengthOrder);
			width = DataStateManager.ConvertFromStateUnit(width, UnitType.Length, lengthOrder);
			thickness = DataStateManager.ConvertFromStateUnit(thickness, UnitType.Length, lengthOrder);
			density = DataStateManager.ConvertFromStateUnit(density, UnitType.Weight, weightOrder);
			density = DataStateManager.ConvertFromStateUnit(density, UnitType.Length, lengthOrder, -3);

			string result = string.Empty;
			// Each value is written in exponential format, for example 0.001 as "1.000000e-003".
			// Values are joined by _dataSeparator, with no separator after Density.
			result += "L=" + length.ToString("e") + _dataSeparator;
			result += "W=" + width.ToString("e") + _dataSeparator;
			result += "T=" + thickness.ToString("e") + _dataSeparator;
			result += "Density=" + density.ToString("e");

			return result;
		}
		/// <summary>
		/// Uses the same layout as ToOrderString, but prints the stored state-unit values without
		/// conversion.
		/// </summary>
		public override string ToString() {
			string result = string.Empty;
			result += "L=" + _length.ToString("e") + _dataSeparator;
			result += "W=" + _width.ToString("e") + _dataSeparator;
			result += "T=" + _thickness.ToString("e") + _dataSeparator;
			result += "Density=" + _density.ToString("e");

			return result;
		}

		#endregion

		#region オーバーライド

		/// <summary>
		/// With exactly one box, its current minimum corner is kept as the location; with no box or
		/// several boxes, the origin is used.
		/// </summary>
		public override void UpdateBounds() {
			if (_boundingBoxes.Count == 1) {
				UpdateBounds(_boundingBoxes[0].MinLocation);
			} else {
				UpdateBounds(Point3d.Zero);
			}
		}
		/// <summary>
		/// Adds an empty box when none exists so that index 0 can be replaced. It then rebuilds box
		/// 0 from length, width and thickness and raises OnChanged only when the box differs. Any
		/// further boxes are left untouched.
		/// </summary>
		public override void UpdateBounds(Point3d location) {
			int boxCount = _boundingBoxes.Count;
			if (boxCount < 1) {
				_boundingBoxes.Add(BoundingBox3d.Empty);
			}

			Size3d size = new Size3d(_length, _width, _thickness);
			BoundingBox3d newBox = new BoundingBox3d(location, size);
			if (newBox != _boundingBoxes[0]) {
				_boundingBoxes[0] = newBox;

				OnChanged();
			}
		}

		#endregion

		#region == !=

		/// <summary>
		/// The same reference, including two nulls, counts as equal, and a single null does not;
		/// otherwise Equals decides.
		/// </summary>
		public static bool operator==(EcpRigidBodyPlateParameter left, EcpRigidBodyPlateParameter right) {
			if (object.ReferenceEquals(left, right)) {
				return true;
			}
			if ((object)left == null || (object)right == null) {
				return false;
			}
			return left.Equals(right);
		}
		public static bool operator !=(EcpRigidBodyPlateParameter left, EcpRigidBodyPlateParameter right) {
			return !(left == right);
		}

		#endregion

		#region GeometryAlignmentTable

		/// <summary>
		/// A new array is built on every access, so a caller can alter it without affecting later
		/// reads.
		/// </summary>
		public override GeometryAlignmentTableData[] AlignmentData {
			get {
				return new GeometryAlignmentTableData[] {
					// 吊り方向から見て 右面
					new GeometryAlignmentTableData(EcpComponentType.RigidBodyPlate, 1,
							1, 4, 1, ConfigurationNumberType.Multi),
					// 吊り方向から見て 上後面
					new GeometryAlignmentTableData(EcpComponentType.RigidBodyPlate, 1,
							2, 1, 1, ConfigurationNumberType.Multi),
					// 吊り方向から見て 左面
					new GeometryAlignmentTableData(EcpComponentType.RigidBodyPlate, 1,
							3, 2, 1, ConfigurationNumberType.Multi),
					// 吊り方向から見て 下正面
					new GeometryAlignmentTableData(EcpComponentType.RigidBodyPlate, 1,
							4, 3, 1, ConfigurationNumberType.Multi),
				};
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// A negative value throws ArgumentOutOfRangeException, while zero is allowed; setting the
		/// current value raises no OnChanged. Width, Thickness and Density follow the same rule.
		/// </summary>
		public double Length {
			get {
				return _length;
			}
			set {
				if (value < 0) { throw new ArgumentOutOfRangeException(); }
				if (value != _length) {
					_length = value;
					OnChanged();
				}
			}
		}
		public double Width {
			get {
				return _width;
			}
			set {
				if (value < 0) { throw new ArgumentOutOfRangeException(); }
				if (value != _width) {
					_width = value;
					OnChanged();
				}
			}
		}
		public double Thickness {
			get {
				return _thickness;
			}
			set {
				if (value < 0) { throw new ArgumentOutOfRangeException(); }
				if (value != _thickness) {
					_thickness = value;
					OnChanged();

				}
			}
		}
		public double Density {
			get {
				return _density;
			}
			set {
				if (value < 0) { throw new ArgumentOutOfRangeException(); }
				if (value != _density) {
					_density = value;
					OnChanged();
				}
			}
		}

		#endregion
	}
}
