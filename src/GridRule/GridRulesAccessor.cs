/*
 * Saves and loads a GridRuleSet by handing it to a RuleAccessor, which does the data contract
 * serialization and, on reads, validates against the embedded rule schemas. Each call builds its
 * own RuleAccessor, so the validation state that RuleAccessor keeps per instance is never shared
 * between calls.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.GridRule
{
    /// <summary>
    /// Gridユーザ機能アクセスクラス
    /// </summary>
    public class GridRulesAccessor : IGridRulesAccessor
    {
        /// <summary>
        /// IGridRulesAccessorインターフェイスの定義です。
        /// </summary>
        /// <param name="ruleFilePath">ユーザ機能ファイル</param>
        /// <param name="rules">保存するユーザ機能様式</param>
        public void Save(string ruleFilePath, GridRuleSet rules)
        {
            //Save rule file
            IRuleAccessor ruleAccess = new RuleAccessor();
            // Exceptions raised by RuleAccessor, including its converted path and access errors,
            // reach the caller unchanged.
            ruleAccess.Save<GridRuleSet>(ruleFilePath, rules);
        }

        /// <summary>
        /// Gridユーザ機能を読み込む
        /// </summary>
        /// <param name="fileFullPath">Gridユーザをロードするファイルのフォルダとファイルパスの名前</param>
        /// <returns>Gridユーザがロードされました</returns>
        public GridRuleSet Read(string fileFullPath)
        {
            IRuleAccessor ruleAccess = new RuleAccessor();
            GridRuleSet rules = ruleAccess.Read<GridRuleSet>(fileFullPath);
            return rules;
        }

        /// <summary>
        /// Gridユーザ機能を読み込む
        /// </summary>
        /// <param name="gridRuleStream">Gridユーザからロードするのストリーム</param>
        /// <returns>Gridユーザがロードされました</returns>
        public GridRuleSet Read(System.IO.Stream gridRuleStream)
        {
            // The accessor's reader does not close its input, so the stream stays open after
            // reading and disposing it is the caller's job.
            IRuleAccessor ruleAccess = new RuleAccessor();
            GridRuleSet rules = ruleAccess.Read<GridRuleSet>(gridRuleStream);

            return rules;
        }
    }
}
