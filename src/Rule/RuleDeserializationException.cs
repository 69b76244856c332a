using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Schema;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// ルールのデシリアライズ時にスローされるクラス。
    /// </summary>
    [Serializable]
    public sealed class RuleDeserializationException : ChronusEngineeringException
    {
        /// <summary>
        /// This starts empty for the normal constructors and is filled by RuleAccessor before the
        /// exception is thrown.
        /// </summary>
        private List<ValidationEventArgs> args = new List<ValidationEventArgs>();

        /// <summary>
        /// デフォルトのコンストラクタです。
        /// </summary>
        public RuleDeserializationException()
            : base()
        {
        }

        /// <summary>
        /// メッセージ文字列一つだけで初期化されるコンストラクタです。
        /// </summary>
        /// <param name="message">エラーメッセージ文字列です。</param>
        public RuleDeserializationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// ネストする例外一級でモジュールルールの逆直列化の例外を呼び出し、ネストする例外補助の特定の例外細部が入力でメッセージ文字列規定される
        /// </summary>
        /// <param name="message">カテゴリモジュールルールの逆直列化の例外を呼び出し</param>
        /// <param name="innerException">メッセージに含まれる例外の詳細が示す人のネストする例外カテゴリメッセージ</param>
        public RuleDeserializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// 逆列化情報を含むネストの例外カテゴリルールの逆直列化の例外を構成する。
        /// </summary>
        /// <param name="info">補助カテゴリルールの逆直列化の例外を呼び出す。</param>
        /// <param name="context">補助カテゴリルール逆どき串の例外を呼び出す。</param>
        private RuleDeserializationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The key must match the one GetObjectData writes. The list holds ValidationEventArgs,
            // which need to be serializable themselves for the round trip to work.
            this.args = (List<ValidationEventArgs>)info.GetValue("__RuleDeserializationException_args__", typeof(List<ValidationEventArgs>));
        }

        /// <summary>
        /// Writes the ValidationEventArgs under the key the serialization constructor reads.
        /// </summary>
        /// <param name="info">The serialized object data.</param>
        /// <param name="context">The source or destination of the data.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("__RuleDeserializationException_args__", this.args, typeof(List<ValidationEventArgs>));
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// ルールをデシリアライズして時使用される ValidationEventArgs を取得します。
        /// </summary>
        public IList<ValidationEventArgs> ValidationEventArgs
        {
            // The live list is returned, so callers may add to it.
            get { return this.args; }
        }
    }
}
