namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums;

    /// <summary>
    /// An object of the data model whose state decides what a save writes for it.
    /// </summary>
    public interface IStateObject
    {
        /// <summary>
        /// Gets or sets the state of the data.
        /// </summary>
        DataState State { get; set; }

        /// <summary>
        /// Gets or sets the previous state of the data.
        /// </summary>
        DataState PreviousState { get; set; }
    }
}
