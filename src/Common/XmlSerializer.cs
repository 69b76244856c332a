namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Reads and writes an object of type T through System.Xml.Serialization.XmlSerializer; its
    /// errors reach the caller.
    /// </summary>
    /// <typeparam name="T">The type of the object</typeparam>
    public class XmlSerializer<T> : IXmlSerializer<T>
    {
        /// <summary>
        /// The serializer of type T.
        /// </summary>
        private readonly System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

        /// <summary>
        /// Reads the object from a file.
        /// </summary>
        /// <param name="filePath">The path of the file</param>
        /// <returns>The object read</returns>
        public T Load(string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return this.Load(stream);
            }
        }

        /// <summary>
        /// Reads the object from a stream.
        /// </summary>
        /// <param name="stream">The stream holding the XML</param>
        /// <returns>The object read</returns>
        public T Load(Stream stream)
        {
            return (T)this.serializer.Deserialize(stream);
        }

        /// <summary>
        /// Writes the object to a file, indented.
        /// </summary>
        /// <param name="obj">The object to write</param>
        /// <param name="filePath">The path of the file</param>
        public void Save(T obj, string filePath)
        {
            this.Save(obj, filePath, new XmlWriterSettings() { Indent = true });
        }

        /// <summary>
        /// Writes the object to a file with the given writer settings.
        /// </summary>
        /// <param name="obj">The object to write</param>
        /// <param name="filePath">The path of the file</param>
        /// <param name="settings">The settings of the XML writer</param>
        public void Save(T obj, string filePath, XmlWriterSettings settings)
        {
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                this.serializer.Serialize(writer, obj);
            }
        }
    }
}
