/*
 * Checks the geometry value types: rotate/flip of 2D and 3D vectors and boxes, view-direction
 * transforms, the text round trip of Vector3d, box intersection and union, and ordering boxes by
 * distance from a point. The rotate/flip and view-direction checks run over every enum value. Each
 * is undone with the inverse flag, the last argument set to true. Fixed worked cases pin down the
 * direction of the turns.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Xunit;

namespace ObmenixMems.Tests
{
	public class GeometryTests
	{
		[Fact]
		public void RotateFlipIsUndoneByItsInverseAndAgreesWithVector2d()
		{
			Vector3d v = new Vector3d(1, 2, 3);
			foreach (GeometricRotateFlipType t in Enum.GetValues(typeof(GeometricRotateFlipType)))
			{
				// The 3D turn acts only on X and Y and keeps Z at 3, so it must match the 2D turn
				// of (1, 2).
				Vector3d r = Vector3d.RotateFlip(v, t, false);
				Vector2d r2 = Vector2d.RotateFlip(new Vector2d(1, 2), t, false);
				Assert.Equal(new Vector3d(r2.X, r2.Y, 3), r);
				Assert.Equal(v, Vector3d.RotateFlip(r, t, true));
			}
			// Rotate90FlipNone turns counterclockwise: (1, 2) becomes (-2, 1).
			Assert.Equal(new Vector3d(-2, 1, 3), Vector3d.RotateFlip(v, GeometricRotateFlipType.Rotate90FlipNone, false));
		}

		[Fact]
		public void TransformViewDirectionIsUndoneByItsInverse()
		{
			Vector3d v = new Vector3d(1, 2, 3);
			Assert.Equal(v, Vector3d.TransformViewDirection(v, ViewDirection.XY, false));
			// YZ brings (x, y, z) to (y, z, x), and XZ brings it to (x, z, y).
			Assert.Equal(new Vector3d(2, 3, 1), Vector3d.TransformViewDirection(v, ViewDirection.YZ, false));
			Assert.Equal(new Vector3d(1, 3, 2), Vector3d.TransformViewDirection(v, ViewDirection.XZ, false));
			foreach (ViewDirection d in Enum.GetValues(typeof(ViewDirection)))
			{
				Assert.Equal(v, Vector3d.TransformViewDirection(Vector3d.TransformViewDirection(v, d, false), d, true));
			}
		}

		[Fact]
		public void Vector3dTextReadsBackThroughParse()
		{
			Vector3d v = new Vector3d(1.25e-3, -42, 7e5);
			// Parse must read back the exact components from text written in "e" format with ","
			// between them.
			Assert.Equal(v, Vector3d.Parse(v.ToString("e", ",")));
			// A part that is not a number throws InvalidOperationException, not FormatException.
			Assert.Throws<InvalidOperationException>(() => Vector3d.Parse("1,x,3"));
		}

		[Fact]
		public void BoundingBox3dFromVectorsRotatesAboutTheOrigin()
		{
			// This constructor takes two corners, (0,0,0) and (100,50,10). The turn is about the
			// origin, not the box centre, so x 0..100 and y 0..50 become x -50..0 and y 0..100.
			BoundingBox3d box = new BoundingBox3d(new Vector3d(0, 0, 0), new Vector3d(100, 50, 10));
			box.RotateFlip(GeometricRotateFlipType.Rotate90FlipNone, false);
			Assert.Equal(-50, box.Left, 9);
			Assert.Equal(0, box.Right, 9);
			Assert.Equal(0, box.Bottom, 9);
			Assert.Equal(100, box.Top, 9);
			Assert.Equal(10, box.Front - box.Back, 9);
		}

		[Fact]
		public void BoxesIntersectWhenTheyOverlap()
		{
			// The size constructor takes a corner and extents. The third box starts at x = 10 and
			// only shares a face, which does not count as an intersection.
			BoundingBox3d box = new BoundingBox3d(0, 0, 0, 10, 10, 10);
			Assert.True(box.IntersectsWith(new BoundingBox3d(2, 2, 2, 5, 5, 5)));
			Assert.True(box.IntersectsWith(new BoundingBox3d(-5, 2, 2, 20, 5, 5)));
			Assert.False(box.IntersectsWith(new BoundingBox3d(10, 0, 0, 5, 10, 10)));
			BoundingBox2d square = new BoundingBox2d(0, 0, 10, 10);
			Assert.True(square.IntersectsWith(new BoundingBox2d(2, 2, 5, 5)));
			Assert.True(square.IntersectsWith(new BoundingBox2d(-5, 2, 20, 5)));
			Assert.False(square.IntersectsWith(new BoundingBox2d(10, 0, 5, 10)));
		}

		[Fact]
		public void BoxesWithAZeroExtentRotateAndUnite()
		{
			// The size constructors allow a zero extent.
			BoundingBox3d flat = new BoundingBox3d(0, 0, 0, 100, 50, 0);
			// The 100 × 50 flat box turns into a box with corner (-50, 0) and size 50 × 100, and
			// its depth stays zero.
			Assert.Equal(new BoundingBox3d(-50, 0, 0, 50, 100, 0), BoundingBox3d.RotateFlip(flat, GeometricRotateFlipType.Rotate90FlipNone, false));
			// Two flat boxes side by side unite to a 200-wide box.
			Assert.Equal(new BoundingBox3d(0, 0, 0, 200, 50, 0), BoundingBox3d.Union(flat, new BoundingBox3d(100, 0, 0, 100, 50, 0)));
			BoundingBox2d line = new BoundingBox2d(0, 0, 100, 0);
			Assert.Equal(new BoundingBox2d(0, 0, 0, 100), BoundingBox2d.RotateFlip(line, GeometricRotateFlipType.Rotate90FlipNone, false));
			Assert.Equal(new BoundingBox2d(0, 0, 200, 0), BoundingBox2d.Union(line, new BoundingBox2d(100, 0, 100, 0)));
		}
			[Fact]
		public void BoxLocationDataComparerPutsNearerBoxesFirst()
		{
			// The far box spans x 500..600 and the near box 10..20, so sorting by distance from
			// the origin puts data index 1 first.
			BoxLocationDataComparer.BoxLocationData far = new BoxLocationDataComparer.BoxLocationData(0, new BoundingBox3d(new Vector3d(500, 0, 0), new Vector3d(600, 10, 1)));
			BoxLocationDataComparer.BoxLocationData near = new BoxLocationDataComparer.BoxLocationData(1, new BoundingBox3d(new Vector3d(10, 0, 0), new Vector3d(20, 10, 1)));
			object[] items = { far, near };
			Array.Sort(items, new BoxLocationDataComparer(Point3d.Zero));
			Assert.Equal(1, ((BoxLocationDataComparer.BoxLocationData)items[0]).DataIndex);
			Assert.Equal(0, ((BoxLocationDataComparer.BoxLocationData)items[1]).DataIndex);
		}
	}
}
