namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums
{
    /// <summary>
    /// Specifies the various types of Chronus tag.
    /// </summary>
    public enum ChronusTagType
    {
        /// <summary>
        /// The default Chronus tag.
        /// </summary>
        None,

        /// <summary>
        /// Identifies a regular function block.
        /// </summary>
        NormalFunctionBlock,

        /// <summary>
        /// Identifies a link block.
        /// </summary>
        LinkBlock,

        /// <summary>
        /// Identifies a text block.
        /// </summary>
        TextBlock = 4,
        
        /// <summary>
        /// Identifies a reference tag.
        /// </summary>
        ReferenceBlock = 101
    }
}
