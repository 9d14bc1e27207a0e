/*
 * Turns an EcpDataSet into an SslDataSet of solids. For each component, ConvertFrom looks up a
 * converter by component type and has it build the solid from the component parameter. It then
 * moves the vertices to the component's location and, when needed, applies the component's
 * rotation or flip and the data set's view direction. Finally it adds the solid to the result.
 * _dataSet holds the source only while ConvertFrom runs.
 */
using System;
using System.Windows.Forms;

using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl {
	public class SslDataConverter : IDataConverter {
		protected DataSetBase _dataSet;

		protected DebuggingSupporter _debuggingSupporter;

		public SslDataConverter() {
		}

		#region IDataConverter メンバ

		public virtual bool CanConvertFrom(System.Type sourceType) {
			if (sourceType == typeof(EcpDataSet)) {
				return true;
			}
			return false;
		}
		public virtual bool CanConvertTo(System.Type destinationType) {
			if (destinationType == typeof(EcpDataSet)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns null for a null data set or one that is not an EcpDataSet.
		/// </summary>
		public virtual DataSetBase ConvertFrom(DataSetBase dataSet) {
			if (dataSet == null) {
				return null;
			}

			DataSetBase result = null;

			if (dataSet is EcpDataSet) {
				_dataSet = dataSet;

				SslDataSet ssd = new SslDataSet();
				SslSolidData sslSolidData = null;

				EcpDataSet ecpDataSet = dataSet as EcpDataSet;
				EcpComponentCollection components = ecpDataSet.EcpComponents;
				EcpComponentParameter parameter = null;
				EcpDataConverter converter = null;

				int count = 0;
				Vector3d newVertex = Vector3d.Zero;
				Vector3d[] newVertices = null;
				Vector3d absLocation = Vector3d.Zero;
				ViewDirection viewDirection = ecpDataSet.ViewDirection;
				GeometricRotateFlipType flipType = GeometricRotateFlipType.RotateNoneFlipNone;
				string name = string.Empty;

				foreach (EcpComponent ec in components) {
					// Null components, and component types with no converter, are skipped
					// silently. A solid that cannot be built stops the whole conversion with a
					// NotSupportedException naming the component.
					if (ec == null) {
						continue;
					}

					flipType = ec.RotateFlipType;

					converter = EcpDataConverter.GetDataConverterFromType(ec.ComponentType);
					if (converter == null) {
						continue;
					}
					converter.DebuggingSupporter = _debuggingSupporter;

					parameter = ec.ComponentParameter;
					sslSolidData = converter.CreateSolidData(parameter);
					if (sslSolidData == null) {
						throw new NotSupportedException("コンポーネント \"" + ec.Name + "\" の3D CAD ファイルの出力に失敗しました。\n"
								+ "パラメータ値の内容を確認してください。");
					}

					absLocation = (Vector3d)parameter.Bounds.MinLocation;

					count = sslSolidData.NumberOfVertex;
					newVertices = new Vector3d[count];

					// Each vertex is first moved by the component's minimum bound corner.
					// RotateFlip and then TransformViewDirection are applied to the moved point
					// only when a rotation, a flip or a non-XY view is in effect; otherwise
					// translation alone is used.
					if (flipType != GeometricRotateFlipType.RotateNoneFlipNone || viewDirection != ViewDirection.XY) {
						for (int i = 0; i < count; ++i) {
							newVertex = sslSolidData.Vertices[i];
							newVertex += absLocation;
							newVertex = Vector3d.RotateFlip(newVertex, flipType, false);
							newVertices[i] = Vector3d.TransformViewDirection(newVertex, viewDirection, true);
						}
					} else {
						for (int i = 0; i < count; ++i) {
							newVertex = sslSolidData.Vertices[i];
							newVertices[i] = newVertex;
							newVertices[i] = newVertex + absLocation;
						}
					}

					// The solid's own vertex list is replaced, so the returned shapes hold the
					// moved coordinates.
					sslSolidData.Vertices.Clear();
					sslSolidData.Vertices.AddRange(newVertices);
					ssd.Shapes.Add(sslSolidData);

				}

				result = ssd;
			}

			_dataSet = null;
			return result;
		}
		public virtual DataSetBase ConvertTo(DataSetBase dataSet, System.Type destinationType) {
			return null;
		}

		#endregion

		#region Properties

		public DebuggingSupporter DebuggingSupporter {
			get {
				return _debuggingSupporter;
			}
			set {
				_debuggingSupporter = value;
			}
		}

		#endregion
	}
}
