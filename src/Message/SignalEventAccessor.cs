/*
 * Loads and saves signal event data as gzip-compressed XML through XmlSerializer, writing it as
 * indented UTF-8 text. The path overloads open the file and pass the stream to the stream-level
 * methods, which do the compression and serialization. Save logs any failure along with the path
 * and rethrows the original exception. Load lets exceptions pass straight to the caller.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Message
{
  /// <summary>
  /// Signal-Event Message データにアクセスするためのアクセッサクラスです。
  /// </summary>
  public class SignalEventAccessor : ISignalEventAccessor
  {
    /// <summary>
    /// 指定したパスからSignal-Event Message データをロードします。
    /// </summary>
    /// <param name="path">データファイルのパス</param>
    /// <returns>指定項目</returns>
    public SignalEventData Load(string path)
    {
      SignalEventData signalEventData = null;

      // FileShare.Read allows other readers while loading but blocks writers.
      using (FileStream inStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        signalEventData = this.Load(inStream);
      }

      return signalEventData;
    }

    /// <summary>
    /// 指定したStream からSignal-Event Message データをロードします。
    /// </summary>
    /// <param name="stream">データストリーム</param>
    /// <returns>指定項目</returns>
    public SignalEventData Load(Stream stream)
    {
      SignalEventData signalEventData = null;

      // Without leaveOpen, disposing the GZipStream closes the underlying stream too, so a stream
      // passed to this overload is closed afterwards.
      using (GZipStream gzipstream = new GZipStream(stream, CompressionMode.Decompress))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(SignalEventData));
        // Corrupt gzip data or XML that does not match the type raises an exception here, which
        // reaches the caller uncaught.
        signalEventData = serializer.Deserialize(gzipstream) as SignalEventData;
      }

      return signalEventData;
    }

    /// <summary>
    /// 指定したファイルパスにSignal-Event Message データを保存します。
    /// </summary>
    /// <param name="path">データファイルのパス</param>
    /// <param name="eventData">保存するSignal-Event Message データ</param>
    /// <exception cref="ArgumentException"><paramref name="path"/> が間違っているときのエラー</exception>
    /// <exception cref="ArgumentNullException"><paramref name="path"/> が null のときのエラー</exception>
    /// <exception cref="IOException"><paramref name="path"/> が、システムエラーにより無効時のエラー</exception>
    /// <exception cref="System.Security.SecurityException">ファイルを伝えるためのセキュリティ許可がない場合</exception>
    /// <exception cref="UnauthorizedAccessException">アクセス権限がない場合</exception>
    public void Save(string path, SignalEventData eventData)
    {
      try
      {
        // FileMode.Create overwrites an existing file, and FileShare.None keeps others from
        // opening it during the write.
        using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
        {
          SignalEventAccessor.Save(fileStream, eventData);
        }
      }
      catch (Exception ex)
      {
        // The log line combines the SavingFailure format with the path and the full exception
        // text; the bare throw then keeps the original stack trace.
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, DataModel.Properties.Resources.SavingFailure, path, ex.ToString()), MessageLevel.Error);
        throw;
      }
    }

    /// <summary>
    /// 指定したStream にSignal-Event Message データを保存します。
    /// </summary>
    /// <param name="stream">データの書込みストリーム情報</param>
    /// <param name="eventData">保存するSignal-Event Message データ</param>
    private static void Save(Stream stream, SignalEventData eventData)
    {
      // Disposing the gzip stream emits the closing compressed data and then closes the file
      // stream, before the outer using finishes.
      using (GZipStream gzStream = new GZipStream(stream, CompressionMode.Compress))
      {
        SignalEventAccessor.Save(gzStream, eventData);
      }
    }

    private static void Save(GZipStream gzStream, SignalEventData eventData)
    {
      var settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.Encoding = System.Text.Encoding.UTF8;

      // The writer is disposed before the gzip stream, so all the XML is flushed into it before
      // compression ends.
      using (XmlWriter writer = XmlWriter.Create(gzStream, settings))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(SignalEventData));
        serializer.Serialize(writer, eventData);
      }
    }
  }
}
