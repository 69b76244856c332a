/*
 * Base data contract for rule expressions: a function type with its parameter list, a reference
 * object, and counts of the opening and closing parentheses attached to the expression.
 * ActionExpression and ConditionExpression derive from it and add only an operator.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// 式
    /// </summary>
    [DataContract]
    public class Expression
    {
        /// <summary>
        /// 機能タイプ
        /// </summary>
        private ReferenceObjectFunctionType functionType;

        /// <summary>
        /// 機能のパラメータリスト
        /// </summary>
        private IList<FunctionParameter> functionParameters;

        /// <summary>
        /// 同じ式の中の'('の数
        /// </summary>
        private uint numOfLeftParentheses;
        /// <summary>
        /// 同じ式の中の')'の数
        /// </summary>
        private uint numOfRightParentheses;

        /// <summary>
        /// 参照オブジェクト
        /// </summary>
        private ReferenceObject refObject;

        /// <summary>
        /// ユーザ機能：式の作成
        /// </summary>
        public Expression()
        {
            // A new expression has no function, no parameters and an empty reference object, so
            // RefObject can be used without a null check; deserialized instances skip this
            // constructor and take these values from the XML.
            functionType = ReferenceObjectFunctionType.BLANK;
            functionParameters = new List<FunctionParameter>();
            refObject = new ReferenceObject();
        }

        /// <summary>
        /// 機能のタイプ
        /// </summary>
        [DataMember]
        public ReferenceObjectFunctionType FunctionType
        {
            get => functionType;
            set => functionType = value;
        }

        /// <summary>
        /// 機能パラメータリスト
        /// </summary>
        [DataMember]
        public IList<FunctionParameter> FunctionParameters
        {
            get => functionParameters;
            // The public setter accepts null, so after an assignment readers of FunctionParameters
            // cannot count on the constructor's empty list; the same holds for RefObject.
            set => functionParameters = value;
        }

        /// <summary>
        /// 参照オブジェクト
        /// </summary>
        [DataMember]
        public ReferenceObject RefObject
        {
            get => refObject;
            set => refObject = value;
        }

        /// <summary>
        /// '('の数 
        /// </summary>
        [DataMember]
        public uint NumberOfLeftParentheses
        {
            // The counts are unsigned and their setters are independent: each count is stored as
            // given, with no check against the other.
            get => numOfLeftParentheses;
            set => numOfLeftParentheses = value;
        }

        /// <summary>
        /// ')'の数 
        /// </summary>
        [DataMember]
        public uint NumberOfRightParentheses
        {
            get => numOfRightParentheses;
            set => numOfRightParentheses = value;
        }
    }
}
