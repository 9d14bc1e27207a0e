namespace Obmenix.Mems.Libraries.Data
{
    /// <summary>
    /// Represents the metric order of a unit.
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// Indicates value as the yotta order.
        /// </summary>
        Yotta,

        /// <summary>
        /// Indicates value as the zetta order.
        /// </summary>
        Zetta,

        /// <summary>
        /// Indicates value as the exa order.
        /// </summary>
        Exa,

        /// <summary>
        /// Indicates value as the peta order.
        /// </summary>
        Peta,

        /// <summary>
        /// Indicates value as the tera order.
        /// </summary>
        Tera,

        /// <summary>
        /// Indicates value as the giga order.
        /// </summary>
        Giga,

        /// <summary>
        /// Indicates value as the mega order.
        /// </summary>
        Mega,

        /// <summary>
        /// Indicates value as the kilo order.
        /// </summary>
        Kilo,

        /// <summary>
        /// Indicates value as the hecto order.
        /// </summary>
        Hecto,

        /// <summary>
        /// Indicates value as the deca order.
        /// </summary>
        Deca,

        /// <summary>
        /// Indicates value as the none order.
        /// </summary>
        None,

        /// <summary>
        /// Indicates value as the deci order.
        /// </summary>
        Deci,

        /// <summary>
        /// Indicates value as the centi order.
        /// </summary>
        Centi,

        /// <summary>
        /// Indicates value as the milli order.
        /// </summary>
        Milli,

        /// <summary>
        /// Indicates value as the micro order.
        /// </summary>
        Micro,

        /// <summary>
        /// Indicates value as the nano order.
        /// </summary>
        Nano,

        /// <summary>
        /// Indicates value as the pico order.
        /// </summary>
        Pico,

        /// <summary>
        /// Indicates value as the femto order.
        /// </summary>
        Femto,

        /// <summary>
        /// Indicates value as the ato order.
        /// </summary>
        Ato,

        /// <summary>
        /// Indicates value as the zepto order.
        /// </summary>
        Zepto,

        /// <summary>
        /// Indicates value as the yocto order.
        /// </summary>
        Yocto,
    }
}
