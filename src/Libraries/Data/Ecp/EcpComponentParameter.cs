/*
 * Abstract base for a component's geometry parameters: it fixes the component type at
 * construction, holds the bounding boxes that subclasses rebuild in UpdateBounds, and raises
 * Changed for the owning component to relay. Equality is by value: the same runtime type, the same
 * component type and the same boxes in the same order, with subclasses comparing their own fields
 * on top.
 */
using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public abstract class EcpComponentParameter
    {
        public event EventHandler Changed;

        protected EcpComponentParameter(EcpComponentType componentType)
        {
            _type = componentType;
            _boundingBoxes = new BoundingBox3dCollection();
        }

        /// <summary>
        /// The base returns null; subclasses override it to return a full copy.
        /// </summary>
        public virtual EcpComponentParameter Copy()
        {
            return null;
        }

        /// <summary>
        /// Boxes are compared pairwise by index, so the same boxes in a different order are not
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            EcpComponentParameter parameter = (EcpComponentParameter)obj;

            if (parameter._type != _type)
            {
                return false;
            }

            int count = _boundingBoxes.Count;

            if (count != parameter._boundingBoxes.Count)
            {
                return false;
            }

            BoundingBox3d[] bounds = { BoundingBox3d.Empty, BoundingBox3d.Empty };
            for (int ptr = 0; ptr < count; ptr++)
            {
                bounds[0] = _boundingBoxes[ptr];
                bounds[1] = parameter._boundingBoxes[ptr];
                if (bounds[0] != bounds[1])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// XOR does not depend on order, so objects that are equal under Equals always hash alike;
        /// two identical boxes cancel each other out.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = _type.GetHashCode();

            foreach (BoundingBox3d bounds in _boundingBoxes)
            {
                hash = hash ^ bounds.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// The reference check covers two nulls, and the casts to object keep the null tests from
        /// calling this operator again.
        /// </summary>
        public static bool operator ==(EcpComponentParameter left, EcpComponentParameter right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            if ((object)left == null || (object)right == null)
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(EcpComponentParameter left, EcpComponentParameter right)
        {
            return !(left == right);
        }

        internal BoundingBox3dCollection BoundingBoxes
        {
            get { return _boundingBoxes; }
        }

        /// <summary>
        /// Starts from Empty and calls Union with each stored box in turn; returns Empty when there
        /// are no boxes, as before the first UpdateBounds.
        /// </summary>
        public BoundingBox3d Bounds
        {
            get
            {
                if (_boundingBoxes == null || _boundingBoxes.Count == 0)
                {
                    return BoundingBox3d.Empty;
                }

                BoundingBox3d result = BoundingBox3d.Empty;

                foreach (BoundingBox3d bounds in _boundingBoxes)
                {
                    result.Union(bounds);
                }

                return result;
            }
        }

        public EcpComponentType ComponentType
        {
            get { return _type; }
        }

        /// <summary>
        /// Text that subclasses place between fields in their string output.
        /// </summary>
        public string DataSeparator
        {
            get { return _dataSeparator; }
            set { _dataSeparator = value; }
        }

        public abstract GeometryAlignmentTableData[] AlignmentData { get; }

        public abstract string ToOrderString(OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder);

        public abstract void UpdateBounds();

        public abstract void UpdateBounds(Point3d location);

        protected string _dataSeparator = ", ";

        #region 各種フィールド
        /// <summary>
        /// Readonly, so a parameter's type cannot change after construction.
        /// </summary>
        private readonly EcpComponentType _type;

        /// <summary>
        /// Filled by subclasses in UpdateBounds; the order of entries is part of equality.
        /// </summary>
        protected BoundingBox3dCollection _boundingBoxes;
        #endregion

        protected virtual void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
