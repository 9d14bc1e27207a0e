using System;

namespace Obmenix.Mems.Libraries.Data
{
    /// <summary>
    /// Defines the <seealso cref="DataSetBase"/> converting methods which can convert an instance of 
    /// the <seealso cref="DataSetBase"/> into the other specified <seealso cref="DataSetBase"/> and vice versa.
    /// </summary>
    public interface IDataConverter
    {

        #region Methods

        /// <summary>
        /// Returns a value that determines whether the <seealso cref="IDataConverter"/> supports the conversion 
        /// from the source type.
        /// </summary>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        bool CanConvertFrom(Type sourceType);

        /// <summary>
        /// Returns a value that determines whether the <seealso cref="IDataConverter"/> supports the conversion 
        /// to the destination type.
        /// </summary>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        bool CanConvertTo(Type destinationType);

        /// <summary>
        /// Returns a <seealso cref="DataSetBase"/> that is converted from the input <see cref="DataSetBase"/> 
        /// to the specified destination <see cref="DataSetBase"/>.
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns></returns>
        DataSetBase ConvertFrom(DataSetBase dataSet);

        /// <summary>
        /// Returns a <seealso cref="DataSetBase"/> that is converted from the input <seealso cref="DataSetBase"/> 
        /// to the specified destination type.
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        DataSetBase ConvertTo(DataSetBase dataSet, Type destinationType);

        #endregion Methods
    }
}
