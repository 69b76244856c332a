/*
 * Adds an entry to a table-to-last-id map under the combined parameters key, set to the larger of
 * the Parameter and ReferenceParameter values, so GetNextID on that key continues past both.
 */
namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Common
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic;

    internal class ParameterIdGenerator : SpecificIdGenerator
    {
        internal override void AddSpecificIdGenerator(Dictionary<string, int> ids)
        {
            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }

            int paramCnt;
            // Without a Parameter or a ReferenceParameter sequence no combined entry is added; a
            // missing Parameter sequence counts as 0.
            if (ids.TryGetValue(QueryConstants.Parameter, out paramCnt) || ids.ContainsKey(QueryConstants.ReferenceParameter))
            {
                int refParamCnt;
                var max = paramCnt;
                if (ids.TryGetValue(QueryConstants.ReferenceParameter, out refParamCnt))
                {
                    // For example, Parameter 12 and ReferenceParameter 30 give a combined value of
                    // 30.
                    max = paramCnt > refParamCnt ? paramCnt : refParamCnt;
                }

                // Add throws if the map already holds the combined key.
                ids.Add(QueryConstants.CombinedParametersGenerator, max);
            }
        }
    }
}
