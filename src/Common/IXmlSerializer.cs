namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Reads and writes an object of type T as an XML file.
    /// </summary>
    /// <typeparam name="T">The type of the object</typeparam>
    public interface IXmlSerializer<T>
    {
        /// <summary>
        /// Reads the object from a file.
        /// </summary>
        /// <param name="filePath">The path of the file</param>
        /// <returns>The object read</returns>
        T Load(string filePath);

        /// <summary>
        /// Reads the object from a stream.
        /// </summary>
        /// <param name="stream">The stream holding the XML</param>
        /// <returns>The object read</returns>
        T Load(Stream stream);

        /// <summary>
        /// Writes the object to a file.
        /// </summary>
        /// <param name="obj">The object to write</param>
        /// <param name="filePath">The path of the file</param>
        void Save(T obj, string filePath);

        /// <summary>
        /// Writes the object to a file with the given writer settings.
        /// </summary>
        /// <param name="obj">The object to write</param>
        /// <param name="filePath">The path of the file</param>
        /// <param name="settings">The settings of the XML writer</param>
        void Save(T obj, string filePath, XmlWriterSettings settings);
    }
}
