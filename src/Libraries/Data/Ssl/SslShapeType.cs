namespace Obmenix.Mems.Libraries.Data.Ssl
{
    /// <summary>
    /// Represents the shape type of ISslShape.
    /// </summary>
    public enum SslShapeType
    {
        /// <summary>
        /// Indicates that <see cref="ISslShape"/> has a area type.
        /// </summary>
        Area,

        /// <summary>
        /// Indicates that <see cref="ISslShape"/> has a polyline type.
        /// </summary>
        Polyline,

        /// <summary>
        /// Indicates that <see cref="ISslShape"/> has a solid type.
        /// </summary>
        Solid,
    }
}
