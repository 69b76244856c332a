using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// Provides access to GridRule data.
    /// </summary>
    public interface IRuleAccessor
    {
        /// <summary>
        /// Deserializes a xml file to specified data.
        /// </summary>
        /// <typeparam name="T">Object value</typeparam>
        /// <param name="ruleFilePath">File path to the file which can be read</param>
        /// <returns>A T instance which is filled with the data read from the file specified.</returns>
        T Read<T>(string ruleFilePath);

        /// <summary>
        /// Deserializes a xml file to specified data.
        /// </summary>
        /// <typeparam name="T">Object value</typeparam>
        /// <param name="ruleStream">Stream to the file which can be read</param>
        /// <returns>A T instance which is filled with the data read from the file specified.</returns>
        T Read<T>(Stream ruleStream);

        /// <summary>
        /// Serializes a specfied object to a xml file.
        /// </summary>
        /// <typeparam name="T">Object value</typeparam>
        /// <param name="ruleFilePath">File path to the file which can be read</param>
        /// <param name="rules">The object specifies the data to be serialized</param>
        void Save<T>(string ruleFilePath, T rules);
    }
}
