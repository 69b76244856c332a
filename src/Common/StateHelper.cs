namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System.Runtime.CompilerServices;
    using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

    /// <summary>
    /// Moves the state of an object of the data model when one of its properties changes.
    /// </summary>
    public static class StateHelper
    {
        /// <summary>
        /// The objects whose value changed since they were created or loaded.
        /// </summary>
        private static readonly ConditionalWeakTable<IStateObject, object> syncingNeeded = new ConditionalWeakTable<IStateObject, object>();

        /// <summary>
        /// Marks an unchanged object as changed, so that a save writes it: a loaded tag becomes
        /// Updated and a loaded parameter Modified, and PreviousState keeps the old state. Any
        /// other state stays as it is.
        /// </summary>
        /// <param name="stateObject">The object whose property changed.</param>
        public static void PropertyUpdated(IStateObject stateObject)
        {
            if (stateObject.State == DataState.UnModified || stateObject.State == DataState.InSync)
            {
                stateObject.PreviousState = stateObject.State;
                stateObject.State = stateObject.State == DataState.UnModified ? DataState.Updated : DataState.Modified;
            }
        }

        /// <summary>
        /// Records that the target system files must be synchronized for a changed object. An
        /// object that is still being built (state None) is not recorded.
        /// </summary>
        /// <param name="stateObject">The object whose value changed.</param>
        public static void NeedsTargetSystemFileSyncing(IStateObject stateObject)
        {
            if (stateObject.State != DataState.None)
            {
                syncingNeeded.AddOrUpdate(stateObject, null);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the target system files must be synchronized for an object.
        /// </summary>
        /// <param name="stateObject">The object to look up.</param>
        /// <returns>True if NeedsTargetSystemFileSyncing recorded the object.</returns>
        public static bool IsTargetSystemFileSyncingNeeded(IStateObject stateObject)
        {
            object mark;
            return syncingNeeded.TryGetValue(stateObject, out mark);
        }
    }
}
