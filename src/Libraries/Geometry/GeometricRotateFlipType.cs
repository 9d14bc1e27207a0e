namespace Obmenix.Mems.Libraries.Geometry
{
	/// <summary>
	/// Rotation (counterclockwise) and flip of a component in the XY plane, applied as in
	/// Vector2d.RotateFlip. The number is saved in .ecp files (+Trans=).
	/// </summary>
	public enum GeometricRotateFlipType
	{
		RotateNoneFlipNone = 0,
		Rotate90FlipNone = 1,
		Rotate180FlipNone = 2,
		Rotate270FlipNone = 3,
		RotateNoneFlipX = 4,
		Rotate90FlipX = 5,
		RotateNoneFlipY = 6,
		Rotate90FlipY = 7,
	}
}
