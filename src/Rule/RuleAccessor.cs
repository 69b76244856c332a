/*
 * Loads and stores rule documents of any data contract type T as XML, validating input against
 * five XSD schemas embedded in the assembly. The schemas are read once into a static list. Each
 * stream read builds a validating XmlReader from them, deserializes with DataContractSerializer,
 * and then turns any collected error-severity validation event into a
 * RuleDeserializationException. The validation events and the error flag are instance fields reset
 * around every stream read. Saving writes UTF-8 XML through DataContractSerializer, and the path
 * overloads open or create the file, pass it to the stream-based methods, and convert path-format
 * and access failures into ArgumentException and SecurityException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule
{
    /// <summary>
    /// ユーザ機能アクセスクラス
    /// </summary>
    public class RuleAccessor : IRuleAccessor
    {
        /// <summary>
        /// ユーザ機能ファイルエンコード方式
        /// </summary>
        private readonly Encoding MODULE_RULE_FILE_ENCODING = Encoding.UTF8;

        /// <summary>
        /// ユーザ機能XSDスキーマを読み取る
        /// </summary>
        private static List<XmlSchema> ReadRuleSchema()
        {
            // ユーザ機能XSDが解析
            var validations = new List<XmlSchema>();
            // The five schemas load in this fixed order from manifest resources; if any fails to
            // load, the static initializer of ruleSchemas fails and the first use of RuleAccessor
            // throws TypeInitializationException.
            Stream xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule.XSD.Arrays.xsd");

            // ユーザ機能
            validations.Add(XmlSchema.Read(xsdStream, null));

            xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule.XSD.Serialization.xsd");

            // ユーザ機能
            validations.Add(XmlSchema.Read(xsdStream, null));

            xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule.XSD.Rule.xsd");

            // ユーザ機能
            validations.Add(XmlSchema.Read(xsdStream, null));

            // モジュールRule
            xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule.XSD.ModuleRule.xsd");

            // モジュールRule
            validations.Add(XmlSchema.Read(xsdStream, null));

            // Gridルール
            xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule.XSD.GridRule.xsd");

            // Gridルール
            validations.Add(XmlSchema.Read(xsdStream, null));

            return validations;
        }

        /// <summary>
        /// XmlReaderのを取得し、構成する
        /// </summary>
        /// <returns>结果XML阅读器</returns>
        private XmlReaderSettings GetSchemaReaderSettings()
        {
            // Each read gets new settings, so the handler added below is bound to this instance
            // and handlers do not pile up across reads.
            var settings = new XmlReaderSettings();

            // XSDスキーマでそれを検証するの読み取り中に
            foreach (XmlSchema validation in ruleSchemas)
            {
                settings.Schemas.Add(validation);
            }

            // Validation covers the whole document against the schema set, and Document
            // conformance requires exactly one root element.
            settings.ValidationType = ValidationType.Schema;
            settings.ConformanceLevel = ConformanceLevel.Document;

            // readerをアンロードしない場合
            settings.CloseInput = false;

            // コメントを無視する
            settings.IgnoreComments = true;

            // 指示を無視するとハンドル
            settings.IgnoreProcessingInstructions = true;
            // A document that contains a DTD makes the reader throw XmlException instead of
            // processing it.
            settings.DtdProcessing = DtdProcessing.Prohibit;

            // XmlReaderSettingsの数を検証するスキーマの処理に使用されるイベント ハンドラー
            settings.ValidationEventHandler += new ValidationEventHandler(this.ValidationCallBack);
            // With a handler attached, validation problems go to ValidationCallBack instead of
            // being thrown, so reading runs to the end and every problem is collected.
            return settings;
        }

        /// <summary>
        /// すべてのUSERMODULE_DESIGNMODULE_XML検証中に受信ValidationEventArgsが付加させる
        /// </summary>
        /// <param name="sender">receivingオブジェクト</param>
        /// <param name="e">送信者の引数</param>
        private void ValidationCallBack(object sender, ValidationEventArgs e)
        {
            // Every event is kept, warnings included, but only errors set the flag, so a document
            // with warnings alone still loads.
            this.validationEvents.Add(e);

            // ValidationEventArgs.Severityは、検証のイベントの深刻度を取得します
            if (e.Severity == XmlSeverityType.Error)
            {
                this.hasSchemaError = true;
            }
        }

        /// <summary>
        /// エラースキーマのチェック
        /// </summary>
        private void CheckSchemaErrors()
        {
            if (this.hasSchemaError)
            {
                // Thrown only after ReadObject has finished, carrying every collected event,
                // warnings included, so callers see all problems at once.
                var ex = new RuleDeserializationException("Failed to deserialize rules");

                if (this.validationEvents != null)
                {
                    foreach (ValidationEventArgs args in this.validationEvents)
                    {
                        ex.ValidationEventArgs.Add(args);
                    }
                }

                throw ex;
            }
        }

        /// <summary>
        /// 真、付加ファイルから収入ValidationEventArgsを除外しUSERMODULE_DESIGNMODULE_XML検証中に印
        /// </summary>
        private bool hasSchemaError = false;

        /// <summary>
        /// 受け取られた事件の信号を探知する引数
        /// </summary>
        private List<ValidationEventArgs> validationEvents = new List<ValidationEventArgs>();

        /// <summary>
        /// Shared across instances and read only after initialization; the validation state in
        /// validationEvents and hasSchemaError are per instance, so one instance must not run reads concurrently.
        /// </summary>
        private static List<XmlSchema> ruleSchemas = ReadRuleSchema();

        /// <summary>
        /// ユーザ機能ファイルで読む
        /// </summary>
        /// <typeparam name="T">型ユーザ機能デシリアライズ</typeparam>
        /// <param name="ruleFilePath">ファイル路線ユーザ機能</param>
        /// <returns>カテゴリルール付きオブジェクト</returns>
        public T Read<T>(string ruleFilePath)
        {
            // Null and empty paths both give ArgumentNullException.
            if (string.IsNullOrEmpty(ruleFilePath))
            {
                throw new ArgumentNullException("ruleFilePath", "The parameter 'fullFilePath' is null or empty.");
            }

            T rules = default(T);

            try
            {
                // FileMode.Open throws FileNotFoundException for a missing file; that exception is
                // not caught here and reaches the caller as is.
                using (var fileStream = new FileStream(ruleFilePath, FileMode.Open, FileAccess.Read))
                {
                    rules = this.Read<T>(fileStream);
                }
            }
            catch (NotSupportedException e)
            {
                // NotSupportedException comes from an unsupported path format and is reported as
                // an invalid argument.
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                throw new ArgumentException("Invalid expression of filepath argument", e);
            }
            catch (UnauthorizedAccessException e)
            {
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                // Denied access is logged and reported as a SecurityException, with the original
                // exception as the inner one.
                throw new System.Security.SecurityException("Cannot open file for Module Rule Deserialization beause of UnauthorizedAccess", e);
            }

            return rules;
        }

        /// <summary>
        /// ユーザ機能ファイルで読む
        /// </summary>
        /// <typeparam name="T">型ルールのデシリアライズ</typeparam>
        /// <param name="ruleStream">ユーザ機能ファイルで読む</param>
        /// <returns>カテゴリルール付きオブジェクト</returns>
        public T Read<T>(Stream ruleStream)
        {
            if (ruleStream == null)
            {
                throw new ArgumentNullException("ruleStream", "The parameter 'ruleStream' is null");
            }

            T rules = default(T);

            // Each read starts with an empty event list.
            this.validationEvents = new List<ValidationEventArgs>();
            try
            {
                // CloseInput is false in these settings, so disposing the reader leaves ruleStream
                // open; the path overload disposes its own FileStream.
                using (XmlReader validatingReader = XmlReader.Create(
                    ruleStream,
                    this.GetSchemaReaderSettings()))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));

                    // Passing true for verifyObjectName makes the serializer check that the root
                    // element's name and namespace match T's data contract before reading.
                    rules = (T)serializer.ReadObject(validatingReader, true);
                }

                // Runs after the reader is disposed, so every validation event raised during the
                // read is already in the list.
                this.CheckSchemaErrors();
            }
            catch (InvalidCastException e)
            {
                LoggingManager.Instance.LogMessage(e.ToString(), MessageLevel.Error);
                // A failed cast to T is reported as SerializationException.
                throw new System.Runtime.Serialization.SerializationException("Deserialization Error for Module Rule", e);
            }
            catch (Exception e)
            {
                LoggingManager.Instance.LogMessage(e.ToString(), MessageLevel.Error);
                // Every other exception, including the RuleDeserializationException from
                // CheckSchemaErrors, is logged and rethrown unchanged.
                throw;
            }
            finally
            {
                // Clears the state on success and failure alike, so the next read on this instance
                // starts fresh; any thrown exception already holds its copy of the events.
                this.validationEvents = new List<ValidationEventArgs>();
                this.hasSchemaError = false;
            }

            return rules;
        }

        /// <summary>
        /// ユーザ機能をファイルに保存します。
        /// </summary>
        /// <typeparam name="T">型ユーザ機能</typeparam>
        /// <param name="ruleFilePath">ファイル路線ユーザ機能</param>
        /// <param name="rules">ユーザ機能ファイルで保存する</param>
        public void Save<T>(string ruleFilePath, T rules)
        {
            // Null and empty paths both give ArgumentNullException.
            if (string.IsNullOrEmpty(ruleFilePath))
            {
                throw new ArgumentNullException("ruleFilePath", "The argument is null");
            }

            if (rules == null)
            {
                throw new ArgumentNullException("rules", "The argument is null.");
            }

            try
            {
                // Only the encoding is set, so every other writer setting keeps its
                // XmlWriterSettings default.
                var settings = new XmlWriterSettings
                {
                    Encoding = this.MODULE_RULE_FILE_ENCODING
                };

                // FileMode.Create creates the file or truncates an existing one, so a failure
                // during serialization can leave a partial or empty file.
                using (var fs = new FileStream(ruleFilePath, FileMode.Create))
                {
                    this.Save<T>(fs, settings, rules);
                }
            }
            catch (NotSupportedException e)
            {
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                throw new ArgumentException("Invalid expression of filepath argument", e);
            }
            catch (UnauthorizedAccessException e)
            {
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                throw new System.Security.SecurityException("Cannot open file for Module Rule Serialization beause of UnauthorizedAccess", e);
            }
            catch (System.Runtime.Serialization.InvalidDataContractException e)
            {
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                // Data contract failures and quota failures are both rewrapped as
                // SerializationException with the same message.
                throw new System.Runtime.Serialization.SerializationException(e.Message, e);
            }
            catch (QuotaExceededException e)
            {
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                throw new System.Runtime.Serialization.SerializationException(e.Message, e);
            }
            catch (Exception e)
            {
                LoggingManager.Instance.LogMessage(e.Message, MessageLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// ユーザ機能をファイルに保存します。
        /// </summary>
        /// <typeparam name="T">型ユーザ機能</typeparam>
        /// <param name="fileStream">ユーザ機能ファイルで保存する</param>
        /// <param name="settings">XmlWriterの設定Settings</param>
        /// <param name="rules">ユーザ機能ファイルで保存する</param>
        private void Save<T>(FileStream fileStream, XmlWriterSettings settings, T rules)
        {
            // Output is not validated against the schemas; writing happens with no XSD check.
            using (var writer = XmlWriter.Create(fileStream, settings))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                // The writer is disposed at the end of its using block, which flushes it; the
                // public Save then disposes the FileStream.
                serializer.WriteObject(writer, rules);
            }
        }
    }
}
