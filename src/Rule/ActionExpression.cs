/*
 * An Expression whose operator is an ActionOperatorType, starting as BLANK. Its data member name,
 * ActionExpressionOperator, keeps the action operator element apart from the
 * ConditionExpressionOperator element written by ConditionExpression.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// アクション式
    /// </summary>
    [DataContract]
    public class ActionExpression : Expression
    {
        /// <summary>
        /// 演算子
        /// </summary>
        private ActionOperatorType expressionOperator;

        /// <summary>
        /// ActionExpressionの作成
        /// </summary>
        public ActionExpression()
            : base()
        {
            this.expressionOperator = ActionOperatorType.BLANK;
        }

        /// <summary>
        /// 操作式
        /// </summary>
        [DataMember(Name = "ActionExpressionOperator")]
        public ActionOperatorType ExpressionOperator
        {
            get => expressionOperator;
            set => expressionOperator = value;
        }
    }
}
