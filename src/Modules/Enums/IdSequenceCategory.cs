namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums
{
    /// <summary>
    /// Identifies the types of module tables that have sequential Ids.
    /// </summary>
    public enum IdSequenceCategory
    {
        /// <summary>
        /// The default sequence category.
        /// </summary>
        None,

        /// <summary>
        /// Identifies the module tables that have means of identification
        /// similar to the sytem tag Ids of a reference tag.
        /// </summary>
        SystemTagIdForReferenceTag
    }
}
