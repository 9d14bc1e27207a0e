/*
 * Converts between a rigid body frame's parameters and solid geometry. CreateSolidData builds an
 * outer and an inner shape from three-stroke tables and combines them with
 * SslSolidData.IncludeSolid. In the other direction, GetBoundingBoxes collects two bounds from
 * block 0 and GetComponentParameter reads the dimensions back from them. GetBoundingBoxes must
 * therefore fill _boundingBoxes before GetComponentParameter indexes it.
 */
using System;
using System.Windows.Forms;

using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp {
	public sealed class EcpRigidBodyFrameDataConverter : EcpDataConverter {
		public EcpRigidBodyFrameDataConverter()
			: base(EcpComponentType.RigidBodyFrame) {
		}

		#region Inner

		/// <summary>
		/// Returns null for any parameter that is not a frame. Otherwise it returns three strokes:
		/// +X by inner length, +Y by inner width, then -X by inner length.
		/// </summary>
		internal override StrokeDataCollection GetInnerStrokeTable(EcpComponentParameter parameter) {
			EcpRigidBodyFrameParameter p = parameter as EcpRigidBodyFrameParameter;
			if (p == null) {
				return null;
			}

			StrokeDataCollection colStrokeData = new StrokeDataCollection();
			colStrokeData.AddRange(new StrokeData[] {
				new StrokeData(0, DirectionFlag.PlusX, p.InnerLength),
				new StrokeData(1, DirectionFlag.PlusY, p.InnerWidth),
				new StrokeData(2, DirectionFlag.MinusX, p.InnerLength),
			});

			return colStrokeData;
		}

		#endregion

		#region Outer

		internal override StrokeDataCollection GetOuterStrokeTable(EcpComponentParameter parameter) {
			EcpRigidBodyFrameParameter p = parameter as EcpRigidBodyFrameParameter;
			if (p == null) {
				return null;
			}

			StrokeDataCollection colStrokeData = new StrokeDataCollection();
			colStrokeData.AddRange(new StrokeData[] {
				new StrokeData(0, DirectionFlag.PlusX, p.OuterLength),
				new StrokeData(1, DirectionFlag.PlusY, p.OuterWidth),
				new StrokeData(2, DirectionFlag.MinusX, p.OuterLength),
			});

			return colStrokeData;
		}

		#endregion

		#region SslSolidData

		/// <summary>
		/// Returns null when the parameter is null, when any of its bounding boxes is empty, when
		/// it is not a frame, or when either stroke analysis fails.
		/// </summary>
		internal override SslSolidData CreateSolidData(EcpComponentParameter parameter) {
			if (parameter == null) {
				return null;
			}

			foreach (BoundingBox3d bound in parameter.BoundingBoxes) {
				if (bound.IsEmpty) {
					return null;
				}
			}

			EcpRigidBodyFrameParameter p = parameter as EcpRigidBodyFrameParameter;
			if (p == null) {
				return null;
			}

			double t = p.Thickness;

			// outerIslandType
			StrokeDataCollection colStrokeData = GetOuterStrokeTable(parameter);
			int count = colStrokeData.Count;
			SslSolidData outerIslandType = AnalyzeStrokeData(colStrokeData, new Vector3d(0, 0, t), t);

			// innerIslandType
			colStrokeData = GetInnerStrokeTable(parameter);
			count = colStrokeData.Count;
			// These offsets centre the inner outline in the outer one. An outer 10 by 6 with an
			// inner 8 by 4 gives hl = 1 and hw = 1, so the inner shape starts at (1, 1, t).
			double hl = 0.5 * (p.OuterLength - p.InnerLength);
			double hw = 0.5 * (p.OuterWidth - p.InnerWidth);
			SslSolidData innerIslandType = AnalyzeStrokeData(colStrokeData, new Vector3d(hl, hw, t), t);

			// exec
			if (outerIslandType == null || innerIslandType == null) {
				return null;
			}
			SslSolidData solidData = SslSolidData.IncludeSolid(outerIslandType, innerIslandType);

			// Density
			solidData.Blocks[0].Density = p.Density;

			// OK
			return solidData;
		}
		/// <summary>
		/// Fails when MatchNumberOfBlocks rejects the solid or when block 0 does not give exactly
		/// two bounds. The first bound is kept as the outer box and the second as the inner, which
		/// is the order GetComponentParameter relies on.
		/// </summary>
		protected override bool GetBoundingBoxes(SslSolidData solidData) {
			if (!MatchNumberOfBlocks(solidData)) {
				return false;
			}

			BoundingBox3dCollection boxes = solidData.GetBlockBounds(0, true);
			if (boxes.Count != 2) {
				return false;
			}

			_boundingBoxes.Add(boxes[0]);
			_boundingBoxes.Add(boxes[1]);
			return true;
		}
		protected override EcpComponentParameter GetComponentParameter(SslSolidData sslSolidData) {
			EcpRigidBodyFrameParameter newParameter = new EcpRigidBodyFrameParameter();
			try {
				newParameter.BoundingBoxes.Add(_boundingBoxes[0]);
				newParameter.BoundingBoxes.Add(_boundingBoxes[1]);
				// Bound width maps to length, height to width, and depth to thickness; thickness
				// is taken from the outer box only.
				newParameter.InnerLength = _boundingBoxes[1].Width;
				newParameter.OuterLength = _boundingBoxes[0].Width;
				newParameter.InnerWidth = _boundingBoxes[1].Height;
				newParameter.OuterWidth = _boundingBoxes[0].Height;
				newParameter.Thickness = _boundingBoxes[0].Depth;

				SslBlockData firstSslBlock = sslSolidData.Blocks[0];
				// A zero density in the block leaves the new parameter's own default density in
				// place.
				if (firstSslBlock.Density != 0) {
					newParameter.Density = firstSslBlock.Density;
				}
			} catch (ArgumentOutOfRangeException) {
				return null;
			}

			return newParameter;
		}

		public override int[] ConvertibleNumberOfSslBlocks {
			get {
				return new int[] {
					1,
				};
			}
		}

		#endregion
	}
}
