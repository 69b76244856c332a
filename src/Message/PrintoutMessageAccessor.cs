/*
 * Reads and writes printout message data as gzip-compressed XML through XmlSerializer; on save the
 * XML is UTF-8 and indented. Load opens the file and hands the stream to the stream overload,
 * which decompresses and deserializes. Save creates or truncates the file, wraps it in a
 * compressing stream and serializes through an XmlWriter. Save logs any failure along with the
 * path and then rethrows the same exception. Load neither logs nor wraps errors, so file and
 * format exceptions reach the caller as raised.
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
  /// <see cref="IPrintoutMessageAccessor"/>インターフェースを実装し、<see cref="PrintoutMessageData"/> クラスのデータへのアクセスを提供します。
  /// </summary>
  public class PrintoutMessageAccessor : IPrintoutMessageAccessor
  {
    #region メソッド

    /// <summary>
    /// 指定したパスからPrint-Out Message データをロードします。
    /// </summary>
    /// <param name="path">データファイルのパス</param>
    /// <returns>指定項目</returns>
    public PrintoutMessageData Load(string path)
    {
      PrintoutMessageData printoutMessageData = null;

      // FileShare.Read lets other readers open the file while it loads but keeps writers out.
      using (FileStream inStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        printoutMessageData = this.Load(inStream);
      }

      return printoutMessageData;
    }

    /// <summary>
    /// 指定したStream からPrint-Out Message データをロードします。
    /// </summary>
    /// <param name="stream">データストリーム</param>
    /// <returns>指定項目</returns>
    public PrintoutMessageData Load(Stream stream)
    {
      PrintoutMessageData printoutMessageData = null;

      // The GZipStream is made without leaveOpen, so disposing it also disposes the stream passed
      // in, including one supplied by a caller.
      using (GZipStream gzipstream = new GZipStream(stream, CompressionMode.Decompress))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(PrintoutMessageData));
        // A gzip or XML format failure thrown here propagates unchanged, since nothing in this
        // class catches it.
        printoutMessageData = serializer.Deserialize(gzipstream) as PrintoutMessageData;
      }

      return printoutMessageData;
    }

    /// <summary>
    /// 指定したファイルパスにPrint-Out Message データを保存します。
    /// </summary>
    /// <param name="path">データファイルのパス</param>
    /// <param name="printMessageData">保存するPrint-Out Message データ</param>
    /// <exception cref="ArgumentException"><paramref name="path"/> が間違っているときのエラー</exception>
    /// <exception cref="ArgumentNullException"><paramref name="path"/> が null のときのエラー</exception>
    /// <exception cref="IOException"><paramref name="path"/> が、システムエラーにより無効時のエラー</exception>
    /// <exception cref="System.Security.SecurityException">ファイルを伝えるためのセキュリティ許可がない場合</exception>
    /// <exception cref="UnauthorizedAccessException">アクセス権限がない場合</exception>
    public void Save(string path, PrintoutMessageData printMessageData)
    {
      try
      {
        // FileMode.Create replaces any existing file, and FileShare.None keeps every other handle
        // out until writing finishes.
        using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
        {
          PrintoutMessageAccessor.Save(fileStream, printMessageData);
        }
      }
      catch (Exception ex)
      {
        // The SavingFailure resource format receives the path and the full exception text; the
        // bare throw then keeps the original exception and its stack trace.
        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, DataModel.Properties.Resources.SavingFailure, path, ex.ToString()), MessageLevel.Error);
        throw;
      }
    }

    /// <summary>
    /// 指定したStream にPrint-Out Message データを保存します。
    /// </summary>
    /// <param name="stream">データの書込みストリーム情報</param>
    /// <param name="printMessageData">保存するPrint-Out Message データ</param>
    private static void Save(Stream stream, PrintoutMessageData printMessageData)
    {
      // Disposing the compressing stream writes the final gzip data and closes the file stream, so
      // this must happen before the outer using ends.
      using (GZipStream gzStream = new GZipStream(stream, CompressionMode.Compress))
      {
        PrintoutMessageAccessor.Save(gzStream, printMessageData);
      }
    }

    private static void Save(GZipStream gzStream, PrintoutMessageData printMessageData)
    {
      var settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.Encoding = System.Text.Encoding.UTF8;

      // The XmlWriter is disposed first, which flushes the buffered XML into the gzip stream
      // before that stream finishes compressing.
      using (XmlWriter writer = XmlWriter.Create(gzStream, settings))
      {
        XmlSerializer serializer = new XmlSerializer(typeof(PrintoutMessageData));
        serializer.Serialize(writer, printMessageData);
      }
    }
    #endregion
  }
}
