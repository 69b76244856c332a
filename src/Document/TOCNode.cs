namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Document
{
    /// <summary>
    /// A chapter of the design information layout, as the layout file stores it.
    /// </summary>
    public class TOCNode
    {
    }
}
