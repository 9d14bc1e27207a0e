/*
 * A polyline shape whose Copy builds a new instance and appends each vertex of this one to it.
 */
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl {
	public sealed class SslPolyData : SslShapeData {
		public SslPolyData()
			: base(SslShapeType.Polyline) {
		}

		#region ICopiable メンバ

		public override SslShapeData Copy() {
			SslPolyData npd = new SslPolyData();
			foreach (Vector3d v in _vertices) {
				npd.Vertices.Add(v);
			}
			return npd;
		}

		#endregion
	}
}
