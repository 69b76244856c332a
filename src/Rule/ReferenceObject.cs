/*
 * Identifies what a rule expression refers to: a ReferenceObjectType plus an ordered list of
 * ReferenceObjectParameter entries, together with a runtime ValueType that is neither serialized
 * nor compared. Equality compares the type first, then the two parameter lists index by index
 * using each parameter's own Equals. The hash is an XOR over the same fields, so equal objects
 * hash alike. Two lookup helpers return the first parameter of a given kind, and Clone copies the
 * parameter list entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// 参照オブジェクト
    /// </summary>
    [DataContract]
    public class ReferenceObject : IEquatable<ReferenceObject>, ICloneable
    {
        /// <summary>
        /// 参照オブジェクトのタイプ
        /// </summary>
        private ReferenceObjectType refObjectType;

        /// <summary>
        /// パラメータリスト
        /// </summary>
        private IList<ReferenceObjectParameter> refObjectParameters;

        /// <summary>
        /// データの型
        /// </summary>
        private Type valueType;

        /// <summary>
        /// ReferenceObjectインスタンスの作成
        /// </summary>
        public ReferenceObject()
        {
            // Parameters start as an empty list so the lookups and Clone can iterate it at once; a
            // deserialized instance skips this constructor.
            refObjectType = ReferenceObjectType.BLANK;
            refObjectParameters = new List<ReferenceObjectParameter>();
        }

        /// <summary>
        /// 参照オブジェクトのタイプ
        /// </summary>
        [DataMember]
        public ReferenceObjectType RefObjectType
        {
            get => refObjectType;
            set => refObjectType = value;
        }

        /// <summary>
        /// パラメータリスト
        /// </summary>
        [DataMember]
        public IList<ReferenceObjectParameter> RefObjectParameters
        {
            get { return refObjectParameters; }
            set { refObjectParameters = value; }
        }

        /// <summary>
        /// データの型
        /// </summary>
        public Type ValueType
        {
            // Not a DataMember, so it is lost on serialization; Clone copies it, but Equals and
            // GetHashCode ignore it.
            get => valueType;
            set => valueType = value;
        }

        /// <summary>
        /// 参照オブジェクト比較の実装
        /// </summary>
        /// <param name="other">比較対象として他の参照オブジェクト</param>
        /// <returns>等しい true </returns>
        public Boolean Equals(ReferenceObject other)
        {
            // Null never equals an instance.
            if (other == null)
            {
                return false;
            }

            // Compare reference object type
            if (refObjectType != other.refObjectType)
            {
                return false;
            }

            // Compare reference object parameters
            if (false == this.AreEqualForReferenceObjectParameterList(other.refObjectParameters))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 入力値が等しいかどうかを確認してください参照パラメータリスト
        /// </summary>
        /// <param name="otherParameters">other RHS参照パラメータリスト</param>
        /// <returns>入力が等しい場合はtrue</returns>
        private Boolean AreEqualForReferenceObjectParameterList(IList<ReferenceObjectParameter> otherParameters)
        {
            // Compare reference object parameters
            if (this.refObjectParameters == null || otherParameters == null)
            {
                // A null list equals only another null list; a null list and an empty list are
                // unequal.
                if (this.refObjectParameters == null && otherParameters == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Compare Reference Object Parameter List as the lists are not null.
                if (this.refObjectParameters.Count != otherParameters.Count)
                {
                    // Lists of different lengths are rejected before any element is compared.
                    return false;
                }

                // The comparison is positional, so [A, B] and [B, A] are unequal even though they
                // hold the same parameters.
                for (int i = 0; i < this.refObjectParameters.Count; i++)
                {
                    if (false == this.AreEqualForReferenceObjectParameter(this.refObjectParameters[i], otherParameters[i]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 入力が等しいかどうかを確認してください参照パラメータ引数
        /// </summary>
        /// <param name="thisParam">この参照パラメータ引数</param>
        /// <param name="otherParam">other RHS参照パラメータ引数</param>
        /// <returns>入力が等しい場合はtrue</returns>
        private Boolean AreEqualForReferenceObjectParameter(ReferenceObjectParameter thisParam, ReferenceObjectParameter otherParam)
        {
            // Two null entries at the same index count as equal, while a null entry on this side
            // against a non-null one is unequal.
            if (thisParam == null && otherParam == null)
            {
                return true;
            }
            else if (thisParam == null)
            {
                return false;
            }

            // ReferenceObjectParameter.Equals returns false for a null otherParam, which covers
            // the remaining mixed case.
            return thisParam.Equals(otherParam);
        }

        /// <summary>
        /// 参照オブジェクトの比較を実行するためのオーバーライドされた小切手等しい
        /// </summary>
        /// <param name="obj">オブジェクトカテゴリ(の基盤分類)の一致を比べる</param>
        /// <returns>true 等しい</returns>
        public override Boolean Equals(Object obj)
        {
            // The exact runtime type must match, so an instance of a derived class never equals a
            // plain ReferenceObject.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return this.Equals((ReferenceObject)obj);
        }

        /// <summary>
        /// 参照オブジェクトに関連付けられているハッシュコードを返す
        /// </summary>
        /// <returns>整数ハッシュコード結果</returns>
        public override int GetHashCode()
        {
            int hash = 0;

            // XOR combining ignores order, so lists that differ only in order share a hash. That
            // is allowed, since equal objects still hash the same.
            // ValueType is left out, as in Equals, so equal objects hash the same.
            hash ^= this.refObjectType.GetHashCode();

            // A null parameter list hashes as the type alone, consistent with Equals, under which
            // two null lists are equal.
            if (this.refObjectParameters == null)
            {
                return hash;
            }

            for (int i = 0; i < this.refObjectParameters.Count; i++)
            {
                // Null entries are skipped, so they add nothing to the hash.
                if (this.refObjectParameters[i] != null)
                {
                    // Identical entries cancel each other: for parameters [p, p] the two XORs give
                    // zero, so the object hashes the same as one of the same type with an empty
                    // list.
                    hash ^= this.refObjectParameters[i].GetHashCode();
                }
            }

            return hash;
        }

        /// <summary>
        /// 元のタグ名パラメータを取得します。
        /// </summary>
        /// <param name="tagName">元のタグ名が含まれている文字列</param>
        /// <returns>元のタグ名が見つからない場合はfalse</returns>
        public bool TryFindTagOriginalName(out string tagName)
        {
            // The out value is null whenever the method returns false.
            tagName = null;

            foreach (ReferenceObjectParameter parameter in refObjectParameters)
            {
                // The first parameter that is either ElementName or PIOName wins, and its Name is
                // returned, not its Value; the list and its entries must be non-null, since the
                // loop dereferences both.
                if (parameter.ValueType == ReferenceObjectParameterType.ElementName ||
                    parameter.ValueType == ReferenceObjectParameterType.PIOName)
                {
                    tagName = parameter.Name;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// パラメータに基づいて参照オブジェクトパラメータを検索する
        /// </summary>
        /// <param name="referenceParType">検索する表の種類</param>
        /// <returns>指定された型の参照オブジェクトパラメータ、見つからない場合はnull</returns>
        public ReferenceObjectParameter FindReferenceObjectParameter(ReferenceObjectParameterType referenceParType)
        {
            // Returns the first parameter of the requested type, so later parameters of the same
            // type are never found; the list must not be null.
            foreach (ReferenceObjectParameter parameter in refObjectParameters)
            {
                if (parameter.ValueType == referenceParType)
                {
                    return parameter;
                }
            }
            return null;
        }

        /// <summary>
        /// 参照オブジェクトオブジェクトのClone()メソッド
        /// </summary>
        /// <returns>分類へ</returns>
        public object Clone()
        {
            // The new object starts with the empty parameter list from its constructor, which is
            // then filled with clones.
            ReferenceObject result = new ReferenceObject();
            result.RefObjectType = RefObjectType;
            // ValueType is copied as a reference, so both objects share the same Type instance.
            result.ValueType = this.ValueType;
            foreach (ReferenceObjectParameter parameter in this.RefObjectParameters)
            {
                // Each parameter is cloned, so edits to the copy's parameters leave the original's
                // intact; the source entries must be non-null.
                result.RefObjectParameters.Add(parameter.Clone() as ReferenceObjectParameter);
            }
            return result;
        }
    }
}
