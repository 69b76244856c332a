/*
 * Represents one function argument as a string value plus its RuleDataType, with Clone giving a
 * separate instance.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// 機能パラメータ
    /// </summary>
    [DataContract]
    public class FunctionParameter : ICloneable
    {
        /// <summary>
        /// 参照オブジェクト値
        /// </summary>
        private string parameterValue;

        /// <summary>
        /// 参照オブジェクト値の型
        /// </summary>
        private RuleDataType parameterValueType;

        /// <summary>
        /// FunctionParameterの作成
        /// </summary>
        public FunctionParameter()
        {
            // Value starts as an empty string rather than null, and the type starts as BLANK.
            this.parameterValue = string.Empty;
            this.parameterValueType = RuleDataType.BLANK;
        }

        /// <summary>
        /// 値
        /// </summary>
        [DataMember]
        public string Value
        {
            get { return parameterValue; }
            set { parameterValue = value; }
        }

        /// <summary>
        /// 値の型
        /// </summary>
        [DataMember]
        public RuleDataType ValueType
        {
            get { return parameterValueType; }
            set { parameterValueType = value; }
        }

        /// <summary>
        /// FunctionParameter インスタンスの Clone メソッド
        /// </summary>
        /// <returns>Cloneされたオブジェクト</returns>
        public object Clone()
        {
            // Copies the value and its type into a new instance; strings are immutable, so
            // changing one copy's Value leaves the other alone.
            return new FunctionParameter()
            {
                ValueType = this.ValueType,
                Value = this.Value
            };
        }
    }
}
