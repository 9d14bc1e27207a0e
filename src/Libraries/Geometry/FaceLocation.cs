namespace Obmenix.Mems.Libraries.Geometry
{
	/// <summary>
	/// The sides of a BoundingBox3d: min/max X (Left/Right), Y (Bottom/Top), Z (Back/Front).
	/// </summary>
	public enum FaceLocation
	{
		Left,
		Right,
		Bottom,
		Top,
		Back,
		Front,
		ManualFace,
	}
}
