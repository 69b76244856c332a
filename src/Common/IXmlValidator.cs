namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    /// <summary>
    /// Checks an XML file before it is read; the caller of DesignInformationDataAccessor hands an
    /// implementation in.
    /// </summary>
    public interface IXmlValidator
    {
        /// <summary>
        /// Checks whether a file holds valid XML.
        /// </summary>
        /// <param name="filePath">The path of the file</param>
        /// <returns>True if the file is valid.</returns>
        bool IsValidXml(string filePath);
    }
}
