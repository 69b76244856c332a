namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums
{
    /// <summary>
    /// Specifies what a save has to do with an object of the data model.
    /// </summary>
    public enum DataState
    {
        /// <summary>
        /// The initial state of a new object; a save writes nothing for it.
        /// </summary>
        None = 0,

        /// <summary>
        /// A tag that is to be inserted.
        /// </summary>
        New,

        /// <summary>
        /// A tag or IO update state that is to be updated.
        /// </summary>
        Updated,

        /// <summary>
        /// A tag or IO update state that is to be deleted.
        /// </summary>
        Deleted,

        /// <summary>
        /// A tag as it was loaded.
        /// </summary>
        UnModified,

        /// <summary>
        /// A parameter or IO update state that is to be inserted.
        /// </summary>
        Added,

        /// <summary>
        /// A parameter that is to be updated.
        /// </summary>
        Modified,

        /// <summary>
        /// A parameter that is to be deleted.
        /// </summary>
        Removed,

        /// <summary>
        /// A parameter as it was loaded.
        /// </summary>
        InSync,

        /// <summary>
        /// An IO update state as it was loaded.
        /// </summary>
        NoChanges,

        /// <summary>
        /// An alarm as it was loaded.
        /// </summary>
        Clean
    }
}
