using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Operator Guide Message Data のアクセッサクラスです。
  /// </summary>
  public class OperatorGuideDataAccessor : IOperatorGuideDataAccessor
  {
    /// <summary>
    /// Alarm Profile ID の属性名です。
    /// </summary>
    private const string attributeAlarmProfileID = "ALARM_PROFILE_ID";

    /// <summary>
    /// Alarm Profile Revision の属性名です。
    /// </summary>
    private const string attributeAlarmProfileRevision = "ALARM_PROFILE_REVISION";

    #region Save Method

    /// <summary>
    /// 指定したファイルパスにOperator Guide Message Data を保存します。
    /// </summary>
    /// <param name="operatorGuideData">保存するOperator Guide Message Data</param>
    /// <param name="fullFilePath">保存するフルパス</param>
    /// <exception cref="ArgumentException">指定したファイル名またはフォルダが不正です。</exception>
    /// <exception cref="ArgumentNullException">指定したファイル名が<see langword="null"/>です。</exception>
    /// <exception cref="InvalidOperationException">ファイルに書き込むときにエラーが発生しました。</exception>
    public void Save(OperatorGuideData operatorGuideData, string fullFilePath)
    {
      // An empty path is rejected here as well as null, so callers never reach FileStream with an
      // empty string.
      if (string.IsNullOrEmpty(fullFilePath))
      {
        throw new ArgumentException("The specified file path for Oerator Guide Message Data is invalid.", "fullFilePath");
      }

      if (operatorGuideData == null)
      {
        throw new ArgumentNullException("operatorGuideData");
      }

      // The file is opened with FileShare.None, so no other reader or writer can touch it while
      // the compressed XML is being written.
      try
      {
        // ファイルストリーム（保存データ）
        using (FileStream fileStream = new FileStream(fullFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
        {
          // ストリームに保存
          this.Save(operatorGuideData, fileStream);
        }
      }
      catch (InvalidOperationException ex)
      {
        // xmlがシリアライズできないとき
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The current xml cannot be serialized. Xml: {0}  ({1})", fullFilePath, ex.Message), MessageLevel.Error);
        // A serialization failure keeps its original type after logging, while path and access
        // failures below are rewrapped.
        throw;
      }
      catch (NotSupportedException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The file path expression is not supported. ({0})", ex.Message), MessageLevel.Error);
        // Unsupported path formats surface to callers as ArgumentException, matching the
        // documented contract.
        throw new ArgumentException(ex.Message, ex);
      }
      catch (PathTooLongException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The file path expression is too long. ({0})", ex.Message), MessageLevel.Error);
        throw new ArgumentException(ex.Message, ex);
      }
      catch (UnauthorizedAccessException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The unauthorized access is executed. ({0})", ex.Message), MessageLevel.Error);
        // Access denial is rethrown as SecurityException, so callers catching
        // UnauthorizedAccessException will not see it.
        throw new SecurityException(ex.Message, ex);
      }
    }

    /// <summary>
    /// 出力ストリームにOperator Guide Message Data を保存します。
    /// </summary>
    /// <param name="operatorGuideData">保存するOperator Guide Message Data</param>
    /// <param name="fileStream">保存するファイルストリーム</param>
    private void Save(OperatorGuideData operatorGuideData, FileStream fileStream)
    {
      // Gzip化するストリーム
      using (GZipStream outStream = new GZipStream(fileStream, CompressionMode.Compress, false))
      {
        // Gzip化するストリームにOperator Guide Message Data を保存
        this.Save(operatorGuideData, outStream);
      }
    }

    /// <summary>
    /// Gzip化する出力ストリームにOperator Guide Message Data を保存します。
    /// </summary>
    /// <param name="operatorGuideData">保存するOperator Guide Message Data</param>
    /// <param name="outputGzStream">保存する出力ストリーム</param>
    private void Save(OperatorGuideData operatorGuideData, GZipStream outputGzStream)
    {
      // Order matters: the XmlWriter must be disposed before the GZipStream, or the compressed
      // trailer is written before the XML is flushed.
      var settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.Encoding = System.Text.Encoding.UTF8;
      // Newlines in text are written as character entities, so multi-line messages survive reading
      // back unchanged.
      settings.NewLineHandling = System.Xml.NewLineHandling.Entitize;

      using (XmlWriter writer = XmlWriter.Create(outputGzStream, settings))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(OperatorGuideData));
        serializer.Serialize(writer, operatorGuideData);
      }
    }

    #endregion

    #region Read Method

    /// <summary>
    /// 指定したファイルパスからOperator Guide Message Data を読み込みます。
    /// </summary>
    /// <param name="fullFilePath">Operator Guide Message Data が格納されているフルパス</param>
    /// <returns>読み込んだOperator Guide Message Data</returns>
    /// <exception cref="ArgumentException">指定したファイル名またはフォルダが不正です。</exception>
    public OperatorGuideData Read(string fullFilePath)
    {
      if (string.IsNullOrEmpty(fullFilePath))
      {
        throw new ArgumentException("The specified file path for Operator Guide Message is invalid.", "fullFilePath");
      }

      OperatorGuideData data = null;
      try
      {
        // ファイルストリーム（保存データ）
        using (FileStream fileStream = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
        {
          // ストリームから読み込む
          data = this.Read(fileStream);
        }
      }
      catch (NotSupportedException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The file path expression is not supported. ({0})", ex.Message), MessageLevel.Error);
        throw new ArgumentException(ex.Message, ex);
      }
      catch (PathTooLongException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The file path expression is too long. ({0})", ex.Message), MessageLevel.Error);
        throw new ArgumentException(ex.Message, ex);
      }
      catch (FileNotFoundException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "It cannot find actual file with the file {0}. ({1})", fullFilePath, ex.Message), MessageLevel.Error);
        throw new ArgumentException(ex.Message, ex);
      }
      catch (DirectoryNotFoundException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "It cannot find actual directory with the file {0}. ({1})", fullFilePath, ex.Message), MessageLevel.Error);
        throw new ArgumentException(ex.Message, ex);
      }
      catch (UnauthorizedAccessException ex)
      {
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "The unauthorized access is executed. ({0})", ex.Message), MessageLevel.Error);
        throw new SecurityException(ex.Message, ex);
      }

      // Only the exception types caught above are rewrapped; IO errors, corrupt gzip data and XML
      // errors propagate unchanged.
      return data;
    }

    /// <summary>
    /// 入力ストリームからOperator Guide Message Data を読み込みます。
    /// </summary>
    /// <param name="stream">読み込むストリーム</param>
    /// <returns>読み込んだOperator Guide Message Data</returns>
    /// <exception cref="ArgumentNullException">指定したストリームが<see langword="null"/>です。</exception>
    public OperatorGuideData Read(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }

      // The result is null when the deserialized root is not an OperatorGuideData.
      OperatorGuideData data = null;

      // Gzipストリーム
      using (GZipStream inStream = new GZipStream(stream, CompressionMode.Decompress))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(OperatorGuideData));

        data = serializer.Deserialize(inStream) as OperatorGuideData;
      }

      return data;
    }
    #endregion

    #region ReadUsedAlarmProfiles

    /// <summary>
    /// 指定したOperator Guide Messageファイルからアラームプロファイルを読み込みます。
    /// </summary>
    /// <param name="fullFilePath">Message Dataが格納されているフルパス</param>
    /// <returns>Operator Guide Messageで使用されているアラームプロファイルのIDとリビジョンの組み合わせ</returns>
    /// <exception cref="ArgumentException">指定したファイル名またはフォルダが不正です。</exception>
    public Dictionary<string, ulong> ReadUsedAlarmProfiles(string fullFilePath)
    {
      // Path errors are raised by Read; a null result from Read would fail in the overload below.
      var ogData = this.Read(fullFilePath);
      return ReadUsedAlarmProfiles(ogData);
    }

    /// <summary>
    /// 指定したストリームからアラームプロファイルを読み込みます。
    /// </summary>
    /// <param name="stream">ストリーム</param>
    /// <returns>Operator Guide Messageで使用されているアラームプロファイルのIDとリビジョンの組み合わせ</returns>
    /// <exception cref="ArgumentNullException">指定したストリームが<see langword="null"/>です。</exception>
    public Dictionary<string, ulong> ReadUsedAlarmProfiles(Stream stream)
    {
      var ogData = this.Read(stream);
      return ReadUsedAlarmProfiles(ogData);
    }

    /// <summary>
    /// 指定したOperator Guide Messageデータからアラームプロファイルを読み込みます。
    /// </summary>
    /// <param name="ogData">Operator Guide Messageデータ</param>
    /// <returns>Operator Guide Messageで使用されているアラームプロファイルのIDとリビジョンの組み合わせ</returns>
    private Dictionary<string, ulong> ReadUsedAlarmProfiles(OperatorGuideData ogData)
    {
      var alarmProfiles = new Dictionary<string, ulong>();

      // An element without an Alarm, or an alarm without either attribute, gives null through ?.
      foreach (var element in ogData.Elements)
      {
        var alarm = element.Alarm;
        var idAttr = alarm?.AlarmAttributes.Find(x => x.Name.Equals(attributeAlarmProfileID))?.Value;
        var revAttr = alarm?.AlarmAttributes.Find(x => x.Name.Equals(attributeAlarmProfileRevision))?.Value;

        ulong ulongRev;
        // Elements without an ID or revision, with an empty ID or with a revision that is not an
        // unsigned integer are skipped silently.
        if (idAttr != null && !idAttr.ToString().Equals(string.Empty) && revAttr != null && ulong.TryParse(revAttr.ToString(), out ulongRev))
        {
          // When several elements use the same profile ID, the last one read wins, e.g. ("P1", 3)
          // then ("P1", 5) leaves P1 = 5.
          alarmProfiles[idAttr.ToString()] = ulongRev;
        }
      }

      return alarmProfiles;
    }

    #endregion
  }
}
