/*
 * Holds one alignment link as five values: an alignment number and a node number on this side,
 * plus the joined component's name, alignment number and node number. It gives them value
 * semantics. Equality compares all five fields, with the name compared by string value. The hash
 * XORs the same five fields, so equal instances hash alike.
 */
namespace Obmenix.Mems.Libraries.Data.Ecp {
	public struct ComponentAlignmentInfo {
		private int _alignmentNumber;
		private int _nodeNumber;
		private string _jointComponentName;
		private int _jointAlignmentNumber;
		private int _jointNodeNumber;

		public ComponentAlignmentInfo(int alignmentNumber, int nodeNumber, string jointComponentName,
				int jointAlignmentNumber, int jointNodeNumber) {
			_alignmentNumber = alignmentNumber;
			_nodeNumber = nodeNumber;
			_jointComponentName = jointComponentName;
			_jointAlignmentNumber = jointAlignmentNumber;
			_jointNodeNumber = jointNodeNumber;
		}
		public override bool Equals(object obj) {
			if (obj == null || obj.GetType() != typeof(ComponentAlignmentInfo)) {
				return false;
			}
			// Delegates to operator ==, so both equality routes share one field-by-field
			// comparison.
			return this == (ComponentAlignmentInfo)obj;
		}
		public override int GetHashCode() {
			return (_alignmentNumber.GetHashCode() ^ _nodeNumber.GetHashCode() ^
					_jointComponentName.GetHashCode() ^ _jointAlignmentNumber.GetHashCode() ^
					_jointNodeNumber.GetHashCode());
		}
		public override string ToString() {
			// With values 1, 2, "A", 3, 4 this yields "1, 2, A, 3, 4".
			return ToString(", ");
		}
		public string ToString(string separator) {
			return (_alignmentNumber.ToString() + separator + _nodeNumber.ToString() + separator +
					_jointComponentName + separator + _jointAlignmentNumber.ToString() + separator +
					_jointNodeNumber.ToString());
		}

		#region

		/// <summary>
		/// Returns false at the first field that differs; the order of the checks does not change
		/// the result.
		/// </summary>
		public static bool operator==(ComponentAlignmentInfo left, ComponentAlignmentInfo right) {
			if (left._alignmentNumber != right._alignmentNumber) {
				return false;
			}
			if (left._nodeNumber != right._nodeNumber) {
				return false;
			}
			if (left._jointComponentName != right._jointComponentName) {
				return false;
			}
			if (left._jointAlignmentNumber != right._jointAlignmentNumber) {
				return false;
			}
			if (left._jointNodeNumber != right._jointNodeNumber) {
				return false;
			}

			return true;
		}
		public static bool operator !=(ComponentAlignmentInfo left, ComponentAlignmentInfo right) {
			return !(left == right);
		}

		#endregion

		#region

		/// <summary>
		/// Each setter writes its field directly; because this is a struct, a change made on a copy
		/// does not reach the original.
		/// </summary>
		public int AlignmentNumber {
			get {
				return _alignmentNumber;
			}
			set {
				_alignmentNumber = value;
			}
		}
		public int JointAlignmentNumber {
			get {
				return _jointAlignmentNumber;
			}
			set {
				_jointAlignmentNumber = value;
			}
		}
		public string JointComponentName {
			get {
				return _jointComponentName;
			}
			set {
				_jointComponentName = value;
			}
		}
		public int JointNodeNumber {
			get {
				return _jointNodeNumber;
			}
			set {
				_jointNodeNumber = value;
			}
		}
		public int NodeNumber {
			get {
				return _nodeNumber;
			}
			set {
				_nodeNumber = value;
			}
		}

		#endregion
	}
}
