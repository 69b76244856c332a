namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Modules.Enums
{
    /// <summary>
    /// Specifies the type of a parameter; stored as an integer in the Type column.
    /// </summary>
    public enum ParameterType : int
    {
    }
}
