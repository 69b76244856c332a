/*
 * Base for steps that add derived entries to each freshly read sequence map.
 */
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System.Collections.Generic;
    using System.Data.SQLite;

    internal abstract class SpecificIdGenerator
    {
        internal abstract void AddSpecificIdGenerator(Dictionary<string, int> ids);
    }
}
