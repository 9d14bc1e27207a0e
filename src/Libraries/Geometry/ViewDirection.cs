namespace Obmenix.Mems.Libraries.Geometry
{
	/// <summary>
	/// The plane a device is drawn in. XY is the identity; see Vector3d.TransformViewDirection.
	/// </summary>
	public enum ViewDirection
	{
		XY = 0,
		YZ = 1,
		XZ = 2,
	}
}
