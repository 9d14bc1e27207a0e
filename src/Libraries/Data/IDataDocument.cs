namespace Obmenix.Mems.Libraries.Data
{
    /// <summary>
    /// Defines the reading and writing methods which can read and write 
    /// the document data.
    /// </summary>
    public interface IDataDocument<T>
    {
        #region Properties

        /// <summary>
        /// Gets the document file path.
        /// </summary>
        string LoadFilePath { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Closes the document file.
        /// </summary>
        void Close();

        /// <summary>
        /// Reads the document object.
        /// </summary>
        /// <returns></returns>
        int Fill(T dataSet);

        /// <summary>
        /// Opens the document file.
        /// </summary>
        /// <param name="loadFilePath"></param>
        /// <returns></returns>
        bool Open(string loadFilePath);

        /// <summary>
        /// Saves the document object.
        /// </summary>
        /// <returns></returns>
        bool Save();

        /// <summary>
        /// Saves the document object.
        /// </summary>
        /// <param name="saveFilePath"></param>
        /// <returns></returns>
        bool Save(string saveFilePath);

        /// <summary>
        /// Writes the document object.
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns></returns>
        int Update(T dataSet);

        #endregion Methods
    }
}
