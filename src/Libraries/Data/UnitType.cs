namespace Obmenix.Mems.Libraries.Data
{
    /// <summary>
    /// Represents the unit type of data.
    /// </summary>
    public enum UnitType
    {
        /// <summary>
        /// Indicates value as length unit.
        /// </summary>
        Length,

        /// <summary>
        /// Indicates value as time unit.
        /// </summary>
        Time,

        /// <summary>
        /// Indicates value as weight unit.
        /// </summary>
        Weight,

        /// <summary>
        /// Indicates value as unknown.
        /// </summary>
        Unknown,
    }
}
