namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums
{
    /// <summary>
    /// Specifies the type of a module; stored as an integer in the History table.
    /// </summary>
    public enum ModuleType : int
    {
        /// <summary>
        /// A PID control module.
        /// </summary>
        PID = 5
    }
}
