using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// Provides access to control logic history information.
    /// </summary>
    public interface IControlLogicHistoryAccessor
    {
        /// <summary>
        /// Saves the timestamp of the control logic history.
        /// </summary>
        /// <param name="moduleId">Module id</param>
        /// <param name="moduleType">Module type</param>
        /// <param name="timeStamp">Control logic timestamp</param>
        void SaveTimeStamp(string moduleId, ModuleType moduleType, long timeStamp);

        /// <summary>
        /// Gets the control logic timestamp.
        /// </summary>
        /// <param name="moduleId">Module id</param>
        /// <param name="moduleType">Module type</param>
        /// <returns>Control logic timestamp</returns>
        long GetTimestamp(string moduleId, ModuleType moduleType);
    }

    /// <summary>
    /// Provids access to the last sequence Id for table items.
    /// </summary>
    public interface IIdSequenceAccessor
    {
        /// <summary>
        /// Saves the last sequence Id for the specified module Id.
        /// </summary>
        /// <param name="moduleId">Id of the module</param>
        /// <param name="idSequenceCategory">Sequence category</param>
        /// <param name="lastSequenceId">The last sequence Id for the table items of the module</param>
        void SaveLastSequenceId(string moduleId, IdSequenceCategory idSequenceCategory, string lastSequenceId);

        /// <summary>
        /// Returns the next Id for table items based on the specified moduleId and chronus type.
        /// </summary>
        /// <param name="moduleId">The module Id for which to get the next Id</param>
        /// <param name="chxTagType">Chronus tag type used to look up id sequence category</param>
        /// <returns>The next Id of the next table item</returns>
        string GetNextId(string moduleId, ChronusTagType chxTagType);

        /// <summary>
        /// Clears the table id sequence cache of the module.
        /// </summary>
        /// <param name="moduleId">The module id to operate on</param>
        void Uninitialize(string moduleId);
    }
}
