namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Represents the configuration number of device.
    /// </summary>
    public enum ConfigurationNumberType
    {
        /// <summary>
        /// Indicates as a device without configuration number.
        /// </summary>
        None,

        /// <summary>
        /// Indicates as a device having one configuration number.
        /// </summary>
        Single,

        /// <summary>
        /// Indicates as a device having more than two configuration numbers.
        /// </summary>
        Multi,
    }
}
