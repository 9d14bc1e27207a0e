/*
 * Holds a shape's kind and its list of 3D vertices, and gives subclasses in-place transforms and a
 * bounding box over those vertices. RotateFlip, TransformViewDirection and Translate each read
 * every vertex, pass it through a Vector3d operation and store the result back at the same index.
 * The list's order and count do not change, so numbers that refer to vertex positions stay valid.
 * Subclasses must supply Copy.
 */
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl {
	public abstract class SslShapeData{
		#region Filed
		protected SslShapeType _shapeType;
		protected Vector3dCollection _vertices;
		#endregion
		#region Constructor
		protected SslShapeData(SslShapeType shapeType){
			_shapeType = shapeType;
			_vertices = new Vector3dCollection();
		}
		#endregion
		#region Method
        public abstract SslShapeData Copy ();
		public virtual void RotateFlip(GeometricRotateFlipType rotateFlipType, bool invert){
			int cnt = _vertices.Count;
			Vector3d v3d = Vector3d.Zero;
			for(int i=0; i<cnt; i++){
				v3d = _vertices[i];
				_vertices[i] = Vector3d.RotateFlip(v3d, rotateFlipType, invert);
			}
		}
		public virtual void TransformViewDirection(ViewDirection viewDirection, bool invert){
			int cnt = _vertices.Count;
			Vector3d v3d = Vector3d.Zero;
			for(int i=0; i<cnt; i++){
				v3d = _vertices[i];
				_vertices[i] = Vector3d.TransformViewDirection(v3d, viewDirection, invert);
			}
		}
		/// <summary>
		/// Delegates to the vector overload, so a subclass that overrides that overload changes
		/// this one too.
		/// </summary>
		public virtual void Translate(double x, double y, double z){
			this.Translate(new Vector3d(x, y, z));
		}
		public virtual void Translate(Vector3d vector){
			int cnt = _vertices.Count;
			Vector3d v3d = Vector3d.Zero;
			for(int i=0; i<cnt; i++){
				v3d = _vertices[i];
				_vertices[i] = v3d + vector;
			}
		}
		#endregion
		#region Property
		public virtual BoundingBox3d Bounds{
            get {
                // The minimum starts at MaxVector and the maximum at MinVector, so the first
                // vertex replaces both; with no vertices they stay at those values.
                Vector3d min = Vector3d.MaxVector, max = Vector3d.MinVector;

                foreach (Vector3d v in _vertices) {
                    if (v.X < min.X)
                        min.X = v.X;

                    if (v.Y < min.Y)
                        min.Y = v.Y;

                    if (v.Z < min.Z)
                        min.Z = v.Z;

                    if (v.X > max.X)
                        max.X = v.X;

                    if (v.Y > max.Y)
                        max.Y = v.Y;

                    if (v.Z > max.Z)
                        max.Z = v.Z;
                }

                // A single vertex, or vertices all at one point, makes min equal max and gives an
                // empty box. A flat shape, such as a square whose Z values are all equal, still
                // yields a box with zero depth.
                if (_vertices.Count == 0 || min == max)
                    return BoundingBox3d.Empty;
                else
                    return new BoundingBox3d(min, max);
            }
        }

		public int NumberOfVertex{
			get { return _vertices.Count; }
		}
		public SslShapeType ShapeType{
			get { return _shapeType; }
		}
		public Vector3dCollection Vertices{
			get { return _vertices; }
		}
		#endregion
    }
}
