/*
 * Reads and writes DesignInformationData files through an injected IXmlSerializer and an optional
 * IXmlValidator. Both constructors require the serializer, but only the two-argument one supplies
 * a validator; without it, ReadData never validates. ReadData checks the path, validates when a
 * validator exists and the caller asks for it, and then loads. WriteData checks the path and the
 * data, then saves.
 */
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Properties;
using System;
using System.Globalization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleContent
{
    /// <summary>
    /// 設計情報データアクセサクラス
    /// </summary>
    public class DesignInformationDataAccessor : IDesignInformationDataAccessor
    {
        /// <summary>
        /// XML検証のためのオブジェクトのインタフェース
        /// </summary>
        private IXmlValidator xmlValidator;

        /// <summary>
        /// XMLシリアライズのためのオブジェクトのインタフェース
        /// </summary>
        private IXmlSerializer<DesignInformationData> xmlSerializer;

        /// <summary>
        /// DesignInformationDataAccessorのコンストラクタ。
        /// </summary>
        /// <param name="xmlValidator">xML検証のためのオブジェクトのインタフェース</param>
        /// <param name="xmlSerializer">XMLシリアライズのためのオブジェクトのインタフェース</param>
        public DesignInformationDataAccessor(IXmlValidator xmlValidator, IXmlSerializer<DesignInformationData> xmlSerializer)
        {
            // Both dependencies are checked up front so the read and write methods can use them
            // without further null checks.
            if (xmlValidator == null)
            {
                throw new ArgumentNullException("xmlValidator");
            }

            if (xmlSerializer == null)
            {
                throw new ArgumentNullException("xmlSerializer");
            }

            this.xmlValidator = xmlValidator;
            this.xmlSerializer = xmlSerializer;
        }

        /// <summary>
        /// DesignInformationDataAccessorのコンストラクタ。
        /// </summary>
        /// <param name="xmlSerializer">XMLシリアライズのためのオブジェクトのインタフェース</param>
        public DesignInformationDataAccessor(IXmlSerializer<DesignInformationData> xmlSerializer)
        {
            // This constructor leaves xmlValidator null, which turns validation off in ReadData
            // whatever toValidate says.
            if (xmlSerializer == null)
            {
                throw new ArgumentNullException("xmlSerializer");
            }

            this.xmlSerializer = xmlSerializer;
        }

        #region IDesignInformationDataAccessorインターフェー実装

        /// <summary>
        /// ファイルパスから設計情報データを読み出します。
        /// </summary>
        /// <param name="filePath">ファイルパス。</param>
        /// <param name="toValidate">検証するかどうか。</param>
        /// <returns>DesignInformationData形式の目的データ。</returns>
        public DesignInformationData ReadData(string filePath, bool toValidate = true)
        {
            // Both null and empty paths are rejected here with ArgumentNullException, unlike
            // WriteData, which throws ArgumentException for the same input.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException(string.Format(CultureInfo.CurrentCulture, Resources.CannotNullOrEmpty, "filePath"));
            }

            // Validation runs before loading, and only when a validator was injected and
            // toValidate is true, which is the default.
            if ((this.xmlValidator != null) && toValidate)
            {
                this.xmlValidator.IsValidXml(filePath);
            }

            // What a caller sees for a missing or malformed file depends on the injected
            // serializer's Load.
            return this.xmlSerializer.Load(filePath);
        }

        /// <summary>
        /// 設計情報データをファイルパスに書き込む。
        /// </summary>
        /// <param name="filePath">ファイルパス。</param>
        /// <param name="data">記入するオブジェクト。</param>
        public void WriteData(string filePath, DesignInformationData data)
        {
            // A null or empty path throws ArgumentException here rather than
            // ArgumentNullException, so callers guarding both methods must catch both types.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.CannotNullOrEmpty, "filePath"));
            }

            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The serializer takes the data first and the path second, the reverse of this
            // method's parameter order.
            this.xmlSerializer.Save(data, filePath);
        }

        #endregion IDesignInformationDataAccessorインターフェー実装
    }
}
