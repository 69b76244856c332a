/*
 * Holds the three parts of a grid rule, each tagged with a GridRuleType: a list of set actions as
 * ActionExpression objects, a list of check actions as ConditionExpression objects, and a list of
 * conditions as ConditionExpression objects, each paired with a script string. Only the three
 * lists and RuleType carry DataMember, so the data contract serializer writes and reads only
 * those. The script strings and CheckRuleActionStatement live in memory only and come back null
 * after a round trip. The list setters are private, so callers edit the list contents rather than
 * swapping the lists, while the serializer can still assign them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.GridRule
{
    /// <summary>
    /// GridアクションConditionクラス
    /// </summary>
    [DataContract]
    public class GridActionCondition
    {
        /// <summary>
        /// アクションリスト
        /// </summary>
        private IList<ActionExpression> setActionExpressionList;

        /// <summary>
        /// チェックアクションリスト
        /// </summary>
        private IList<ConditionExpression> checkActionExpressionList;

        /// <summary>
        /// 条件リスト
        /// </summary>
        private IList<ConditionExpression> conditionExpressionList;

        /// <summary>
        /// アクションスクリプト
        /// </summary>
        private string setActionScriptString;

        /// <summary>
        /// チェックアクションスクリプト
        /// </summary>
        private string checkActionScriptString;

        /// <summary>
        /// 条件スクリプト
        /// </summary>
        private string conditionScriptString;


        /// <summary>
        /// ユーザ機能タイプ
        /// </summary>
        private GridRuleType ruleType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GridActionCondition()
        {
            // The lists start empty so callers can add to them without null checks;
            // DataContractSerializer does not run this constructor, so after a read each list is
            // whatever the XML held and can be null if its element is absent.
            setActionExpressionList = new List<ActionExpression>();
            checkActionExpressionList = new List<ConditionExpression>();
            conditionExpressionList = new List<ConditionExpression>();
        }
        #region Public Properties

        /// <summary>
        /// ルール種別
        /// </summary>
        [DataMember]
        public GridRuleType RuleType
        {
            get => ruleType;
            set => ruleType = value;
        }

        /// <summary>
        /// Setルールの式リスト
        /// </summary>
        [DataMember]
        public IList<ActionExpression> SetRuleActionExpressionList
        {
            get => setActionExpressionList;
            // The private setter stops outside code from replacing the list, while
            // DataContractSerializer still assigns through it when reading.
            private set => setActionExpressionList = value;
        }

        /// <summary>
        /// Ruleの条件式リスト
        /// </summary>
        [DataMember]
        public IList<ConditionExpression> ConditionExpressionList
        {
            get => conditionExpressionList;
            private set => conditionExpressionList = value;
        }

        /// <summary>
        /// Checkルールの式リスト
        /// </summary>
        [DataMember]
        public IList<ConditionExpression> CheckRuleActionExpressionList
        {
            get => checkActionExpressionList;
            private set => checkActionExpressionList = value;
        }

        /// <summary>
        /// Setルールアクションスクリプト文字列
        /// </summary>
        public string SetRuleActionScriptString
        {
            // Not a DataMember, so the serializer neither writes nor restores this value; the same
            // holds for the other two script strings and for CheckRuleActionStatement.
            get => setActionScriptString;
            set => setActionScriptString = value;
        }

        /// <summary>
        /// Ruleの条件スクリプト文字列
        /// </summary>
        public string ConditionScriptString
        {
            get => conditionScriptString;
            set => conditionScriptString = value;
        }

        /// <summary>
        /// Checkルールアクションスクリプト文字列
        /// </summary>
        public string CheckRuleActionScriptString
        {
            get => checkActionScriptString;
            set => checkActionScriptString = value;
        }
        /// <summary>
        /// ユーザ機能アクション構文文字列
        /// </summary>
        public string CheckRuleActionStatement { get; set; }
        #endregion Public Properties
    }
}
