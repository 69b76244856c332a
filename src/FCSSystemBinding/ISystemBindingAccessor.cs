using System.IO;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.FCSSystemBinding
{
    /// <summary>
    /// Provides access to SystemBinding information.
    /// </summary>
    public interface ISystemBindingAccessor
    {
        /// <summary>
        /// Load SystemBinding information from the path given
        /// </summary>
        /// <param name="systemBindingFilePath">System Binding File Path</param>
        /// <returns>SystemBinding instance</returns>
        SystemBinding Read(string systemBindingFilePath);

        /// <summary>
        /// Load SystemBinding information from file stream
        /// </summary>
        /// <param name="systemBindingFileStream">System Binding file stream</param>
        /// <returns>SystemBinding instance</returns>
        SystemBinding Read(FileStream systemBindingFileStream);

        /// <summary>
        /// Load SystemBinding information from memory stream
        /// </summary>
        /// <param name="systemBindingStream">System Binding memory stream</param>
        /// <returns>SystemBinding instance</returns>
        SystemBinding Read(Stream systemBindingStream);

        /// <summary>
        /// Save SystemBinding information to the path given
        /// </summary>
        /// <param name="systemBindingFilePath">System Binding File Path</param>
        /// <param name="systemBinding">System Binding instance</param>
        void Save(string systemBindingFilePath, SystemBinding systemBinding);
    }
}
