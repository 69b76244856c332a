/*
 * One argument of a reference object: a value string, a name string and a
 * ReferenceObjectParameterType. Equality and hashing use only the type and the value, so the name
 * is carried along and cloned but never compared. ReferenceObject relies on this Equals when it
 * compares its own parameter lists.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// 参照オブジェクト引数
    /// </summary>
    [DataContract]
    public class ReferenceObjectParameter : IEquatable<ReferenceObjectParameter>, ICloneable
    {
        /// <summary>
        /// 参照オブジェクトパラメータの値
        /// </summary>
        private string paramValue;

        /// <summary>
        /// 参照オブジェクトパラメータの名前
        /// </summary>
        private string paramName;

        /// <summary>
        /// パラメータ値の型
        /// </summary>
        private ReferenceObjectParameterType valueType;

        /// <summary>
        /// ReferenceObjectParameterの作成
        /// </summary>
        public ReferenceObjectParameter()
        {
            // Value starts empty and the type starts as BLANK, while Name is left null.
            this.paramValue = string.Empty;
            this.valueType = ReferenceObjectParameterType.BLANK;
        }

        /// <summary>
        /// 参照オブジェクトパラメータの値
        /// </summary>
        [DataMember]
        public string Value
        {
            get { return paramValue; }
            set { paramValue = value; }
        }

        /// <summary>
        /// 参照オブジェクトパラメータの名前
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return paramName; }
            set { paramName = value; }
        }

        /// <summary>
        /// パラメータ値の型
        /// </summary>
        [DataMember]
        public ReferenceObjectParameterType ValueType
        {
            get { return valueType; }
            set { valueType = value; }
        }

        /// <summary>
        /// 参照オブジェクトパラメータオブジェクト比較の実装
        /// </summary>
        /// <param name="other">比較対象として他の参照オブジェクトパラメータ</param>
        /// <returns>等しい true </returns>
        public Boolean Equals(ReferenceObjectParameter other)
        {
            // Null never equals an instance.
            if (other == null)
            {
                return false;
            }

            // Compare reference object parameter type
            if (valueType != other.valueType)
            {
                // Types are compared first; values are then compared with the string != operator,
                // which is ordinal and case-sensitive, so "Tag1" and "tag1" differ while two null
                // values match.
                return false;
            }

            // Compare reference object parameter value
            if (paramValue != other.paramValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 参照オブジェクトパラメータの比較を実行するためのオーバーライドされた小切手等しい
        /// </summary>
        /// <param name="obj">オブジェクトカテゴリ(の基盤分類)の一致を比べる</param>
        /// <returns>true 等しい</returns>
        public override Boolean Equals(Object obj)
        {
            // The exact runtime type must match, as in ReferenceObject.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return this.Equals((ReferenceObjectParameter)obj);
        }

        /// <summary>
        /// 参照オブジェクトパラメータに関連付けられているハッシュコードを返す
        /// </summary>
        /// <returns>整数ハッシュコード結果</returns>
        public override int GetHashCode()
        {
            int hash = 0;

            // Combines the type's hash with the value's by XOR and leaves out Name, in line with
            // Equals; a null value adds nothing.
            hash ^= this.valueType.GetHashCode();

            if (this.paramValue != null)
            {
                hash ^= this.paramValue.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// 参照オブジェクトパラメータオブジェクトのClone()メソッド
        /// </summary>
        /// <returns>分類へ</returns>
        public object Clone()
        {
            // Copies the value, type and name into a new instance; strings are immutable, so the
            // copy does not change when the original's properties are reassigned.
            return new ReferenceObjectParameter()
            {
                Value = this.Value,
                ValueType = this.ValueType,
                Name = this.Name
            };
        }
    }
}
