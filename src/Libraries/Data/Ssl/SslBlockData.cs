/*
 * Holds the material data of one block (Young's modulus, Poisson's ratio, density and a material
 * number) plus a collection of face numbers. Copy produces an instance whose face-number
 * collection is separate from the source's, so later edits to one do not reach the other.
 */
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl
{
    public class SslBlockData
    {
        #region フィールド
        protected double _youngsModulus;
        protected double _poissonsRatio;
        protected double _density;
        protected NumberCollection _faceNumber;
        /// <summary>
        /// Defaults to 1 for the parameterless constructor. The int constructor stores its argument
        /// unchecked, so it can hold 0 or a negative value that the MaterialNumber setter would
        /// reject.
        /// </summary>
        protected int _materialNumber = 1;
        #endregion
        #region コンストラクタ
        public SslBlockData()
        {
            _faceNumber = new NumberCollection();
        }

        public SslBlockData(int materialNumber)
        {
            _materialNumber = materialNumber;
            _faceNumber = new NumberCollection();
        }
        #endregion

        #region インスタンスメソッド
        /// <summary>
        /// Passes the material number through the constructor, bypassing the setter check, and
        /// copies face numbers one by one into the new instance's own collection.
        /// </summary>
        public virtual SslBlockData Copy()
        {
            SslBlockData data = new SslBlockData(_materialNumber);
            data._youngsModulus = _youngsModulus;
            data._poissonsRatio = _poissonsRatio;
            data._density = _density;
            foreach (int i in _faceNumber)
            {
                data.FaceNumber.Add(i);
            }
            return data;
        }
        #endregion
        #region インスタンスプロパティ
        /// <summary>
        /// Unlike MaterialNumber, the material values have no range checks.
        /// </summary>
        public double Density
        {
            get
            {
                return _density;
            }
            set
            {
                _density = value;
            }
        }

        /// <summary>
        /// Has no setter: the collection object stays the same for the instance's life, and callers
        /// change its contents in place.
        /// </summary>
        public NumberCollection FaceNumber
        {
            get
            {
                return _faceNumber;
            }
        }

        public int MaterialNumber
        {
            get
            {
                return _materialNumber;
            }
            set
            {
                // Only positive material numbers are accepted.
                if (value <= 0)
                {
                    throw new System.ArgumentOutOfRangeException();
                }
                _materialNumber = value;
            }
        }

        public double PoissonsRatio
        {
            get
            {
                return _poissonsRatio;
            }
            set
            {
                _poissonsRatio = value;
            }
        }

        public double YoungsModulus
        {
            get
            {
                return _youngsModulus;
            }
            set
            {
                _youngsModulus = value;
            }
        }
        #endregion
    }
}
