namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Represents the corner alignment of component.
    /// </summary>
    public enum CornerAlignment
    {
        /// <summary>
        /// Indicates as the left lower corner.
        /// </summary>
        LeftLower,

        /// <summary>
        /// Indicates as the left upper corner.
        /// </summary>
        LeftUpper,

        /// <summary>
        /// Indicates as the right lower corner.
        /// </summary>
        RightLower,

        /// <summary>
        /// Indicates as the right upper corner.
        /// </summary>
        RightUpper,
    }
}
