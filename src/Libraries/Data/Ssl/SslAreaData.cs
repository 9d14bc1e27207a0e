/*
 * Stores an area shape as an outer boundary, kept in the base class's _vertices, plus a collection
 * of inner boundary polygons. Copy, RotateFlip and Translate each handle the outer vertices or
 * call the base class first, then apply the same work to every inner polygon. This keeps the inner
 * outlines aligned with the outer one.
 */
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl
{
    /// <summary>
    /// SSL領域ベースのデータを格納するクラスです。
    /// </summary>
    public sealed class SslAreaData : SslShapeData
    {
        /// <summary>
        /// 内側輪郭を表すポリゴンのデータが格納されたコレクションクラスです。
        /// </summary>
        private SslPolyDataCollection _innerBoundary;

        /// <summary>
        /// <see cref="SslAreaData"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public SslAreaData()
            : base(SslShapeType.Area)
        {
            // The inner collection is created here, so a new instance starts with an empty
            // collection rather than null.
            this._innerBoundary = new SslPolyDataCollection();
        }

        /// <summary>
        /// このインスタンスの複製を生成して返します。
        /// </summary>
        public override SslShapeData Copy()
        {
            SslAreaData clone = new SslAreaData();
            foreach (Vector3d vertex in this._vertices)
            {
                clone.Vertices.Add(vertex);
            }
            // Each inner polygon is rebuilt as a new SslPolyData with its own vertex list, so
            // transforming the copy does not move this instance's inner polygons.
            foreach (SslPolyData innerBoundary in this._innerBoundary)
            {
                SslPolyData cloneBoundary = new SslPolyData();
                foreach (Vector3d vertex in innerBoundary.Vertices)
                {
                    cloneBoundary.Vertices.Add(vertex);
                }
                clone.InnerBoundary.Add(cloneBoundary);
            }
            return clone;
        }

        /// <summary>
        /// 軸を中心にして回転、あるいは指定した軸の鏡像を現在のインスタンスから作成します。
        /// </summary>
        /// <param name="rotateFlipType">
        /// <see cref="GeometricRotateFlipType"/>列挙体の値
        /// </param>
        /// <param name="invert">法線ベクトルを反転するかどうか</param>
        public override void RotateFlip(GeometricRotateFlipType rotateFlipType, bool invert)
        {
            // The base call handles the outer boundary; each inner polygon then gets the same
            // rotate/flip type and invert flag so that all outlines stay in step.
            base.RotateFlip(rotateFlipType, invert);
            SslPolyData innerBoundary = null;
            for (int i = 0, count = this._innerBoundary.Count; i < count; i++)
            {
                innerBoundary = this._innerBoundary[i];
                innerBoundary.RotateFlip(rotateFlipType, invert);
            }
        }

        /// <summary>
        /// 現在のインスタンスの座標を指定したベクトルだけ変換します。
        /// </summary>
        /// <param name="x">x軸に沿っているオフセット ベクトル</param>
        /// <param name="y">y軸に沿っているオフセット ベクトル</param>
        /// <param name="z">z軸に沿っているオフセット ベクトル</param>
        public override void Translate(double x, double y, double z)
        {
            // This routes to the vector overload so that the inner polygons move too.
            this.Translate(new Vector3d(x, y, z));
        }

        /// <summary>
        /// 現在のインスタンスの座標を指定したベクトルだけ変換します。
        /// </summary>
        /// <param name="vector">オフセット ベクトル</param>
        public override void Translate(Vector3d vector)
        {
            base.Translate(vector);
            SslPolyData innerBoundary = null;
            for (int i = 0, count = this._innerBoundary.Count; i < count; i++)
            {
                innerBoundary = this._innerBoundary[i];
                innerBoundary.Translate(vector);
            }
        }

        /// <summary>
        /// 領域ベース SSL の内側輪郭ポリゴンの個数
        /// </summary>
        public int NumberOfInnerBoundary
        {
            get
            {
                return this._innerBoundary.Count;
            }
        }

        /// <summary>
        /// SslPolyDataオブジェクトを格納するコレクションを取得します。
        /// </summary>
        public SslPolyDataCollection InnerBoundary
        {
            get
            {
                // The live collection is returned, so adding or removing polygons through it
                // changes this shape.
                return this._innerBoundary;
            }
        }

        /// <summary>
        /// SSLのXZ平面形状を表す3次元ベクトルのコレクションを取得します。
        /// </summary>
        public Vector3dCollection OuterBoundary
        {
            get
            {
                // This returns the base _vertices collection itself rather than a copy, so edits
                // through it change the shape's outline.
                return this._vertices;
            }
        }
    }
}
