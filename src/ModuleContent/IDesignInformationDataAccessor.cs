namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleContent
{
    /// <summary>
    /// The design information data accessor.
    /// </summary>
    public interface IDesignInformationDataAccessor
    {
        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <param name="filePath">The file path of design information.</param>
        /// <param name="toValidate">Specify whether to validate the content of the design information file or not.</param>
        /// <returns>Gets the content of design information file, DefaultValue object when the file is not found.</returns>
        DesignInformationData ReadData(string filePath, bool toValidate = true);

        /// <summary>
        /// Writes the data.
        /// </summary>
        /// <param name="filePath">The file path of design information.</param>
        /// <param name="data">The content of design information file.</param>
        void WriteData(string filePath, DesignInformationData data);
    }
}
