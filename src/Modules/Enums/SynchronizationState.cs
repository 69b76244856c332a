namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums
{
    /// <summary>
    /// Specifies how an object stands against another data source of its module.
    /// </summary>
    public enum SynchronizationState
    {
        /// <summary>
        /// No synchronization state has been set.
        /// </summary>
        None,

        /// <summary>
        /// The object is the same in both data sources.
        /// </summary>
        NoChange
    }
}
