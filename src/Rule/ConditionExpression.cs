/*
 * An Expression whose operator is a ConditionOperatorType, starting as BLANK and stored under the
 * data member name ConditionExpressionOperator. GridActionCondition uses this type for both its
 * condition list and its check list.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// 条件式
    /// </summary>
    [DataContract]
    public class ConditionExpression : Expression
    {
        /// <summary>
        /// 演算子
        /// </summary>
        private ConditionOperatorType expressionOperator;

        /// <summary>
        /// ConditionExpressionの作成
        /// </summary>
        public ConditionExpression()
            : base()
        {
            this.expressionOperator = ConditionOperatorType.BLANK;
        }

        /// <summary>
        /// 演算子
        /// </summary>
        [DataMember(Name = "ConditionExpressionOperator")]
        public ConditionOperatorType ExpressionOperator
        {
            get => expressionOperator;
            set => expressionOperator = value;
        }
    }
}
