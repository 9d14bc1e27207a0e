namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Represents the direction property of anchor.
    /// </summary>
    internal enum DirectionFlag : uint
    {
        /// <summary>
        /// Represents as the x direction property.
        /// </summary>
        ParallelX = 0x01,

        /// <summary>
        /// Represents as the y direction property.
        /// </summary>
        ParallelY = 0x02,

        /// <summary>
        /// Represents as the left direction property.
        /// </summary>
        PlusX = 0x03,

        /// <summary>
        /// Represents as the up direction property.
        /// </summary>
        PlusY = 0x04,

        /// <summary>
        /// Represents as the right direction property.
        /// </summary>
        MinusX = 0x05,

        /// <summary>
        /// Represents as the down direction property.
        /// </summary>
        MinusY = 0x06,

        /// <summary>
        /// Indicates as unknown property.
        /// </summary>
        Unknown = 0x00,
    }
}
