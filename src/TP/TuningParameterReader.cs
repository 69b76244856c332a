/*
 * Reads tuning parameter lists from XML, and serves per-model tuning parameter settings from a
 * process-wide cache. On the first GetTuningParameterSettings call, the standard settings file
 * under CommonApplicationData is loaded and grouped by Model. Then every .xml file in the
 * user-defined folder is merged in, file by file in sorted order. Entries whose Model and DataItem
 * already exist are skipped with a warning. Later calls only look up the cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Common;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Logging;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Properties;
using System.Linq;
using System.Security;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.TP
{
    public class TuningParameterReader : ITuningParameterReader
    {
        private const string tuningParameterSettingsRelativePath = @"Welbetor\IA\daltaRix\Products\ChronusENG\Template\ApplicationDesign\Configuration";
        private const string tuningParameterSettingsFileName = "TuningParameterSettings.xml";
        /// <summary>
        /// Combined once per process from the common application data folder and the fixed relative
        /// path plus file name.
        /// </summary>
        private static readonly string tuningParameterSettingsFilePath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine(tuningParameterSettingsRelativePath, tuningParameterSettingsFileName));
        private const string userDefinedTPSettingsRelativePath = @"Welbetor\IA\daltaRix\Products\ChronusENG\Template\ApplicationDesign\Configuration\UserDefinedTPSettings";
        /// <summary>
        /// Ends with a directory separator. The path is used only for the Directory.Exists and
        /// Directory.GetFiles calls below.
        /// </summary>
        private static readonly string userDefinedTPSettingsFolderPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), userDefinedTPSettingsRelativePath) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Static, so every reader instance shares the same cache for the life of the process. Once
        /// filled it is never reloaded, and edits to the settings files after the first successful
        /// call go unseen.
        /// </summary>
        private static IDictionary<string, IList<TuningParameterSetting>> tuningParameterSettings;

        /// <summary>
        /// Loads the whole file as a List of TuningParameter. A null or empty path throws
        /// ArgumentException with the CannotNullOrEmpty resource text.
        /// </summary>
        public IList<TuningParameter> ReadTuningParameters(string tuningParametersFilePath)
        {
            if (string.IsNullOrEmpty(tuningParametersFilePath))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.CannotNullOrEmpty, "tuningParametersFilePath"));
            }

            IXmlSerializer<List<TuningParameter>> xmlSerializer = new XmlSerializer<List<TuningParameter>>();
            return xmlSerializer.Load(tuningParametersFilePath);
        }

        public IList<TuningParameter> ReadTuningParameters(Stream tuningParametersStream)
        {
            // Stream.Null is rejected together with null, and both throw ArgumentNullException,
            // because an empty stream cannot hold a list.
            if (tuningParametersStream == null || tuningParametersStream == Stream.Null)
            {
                throw new ArgumentNullException("tuningParametersStream");
            }

            IXmlSerializer<List<TuningParameter>> xmlSerializer = new XmlSerializer<List<TuningParameter>>();
            return xmlSerializer.Load(tuningParametersStream);
        }

        /// <summary>
        /// Returns the settings for one function block model, loading the cache on first use. A
        /// null or empty model throws before the cache is touched.
        /// </summary>
        public IList<TuningParameterSetting> GetTuningParameterSettings(string functionBlockModel)
        {
            if (string.IsNullOrEmpty(functionBlockModel))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.CannotNullOrEmpty, "functionBlockModel"));
            }

            // The cache is assigned before it is filled; if loading fails, it is dropped again so
            // that the next call retries.
            if (tuningParameterSettings == null)
            {
                tuningParameterSettings = new Dictionary<string, IList<TuningParameterSetting>>();
                IXmlSerializer<List<TuningParameterSetting>> xmlSerializer = new XmlSerializer<List<TuningParameterSetting>>();
                try
                {
                    // Standard settings are read first. The user-defined merge then sees them as
                    // already defined and cannot replace any standard entry with the same Model
                    // and DataItem.
                    this.ReadStandardTuningParameterSettings(xmlSerializer);
                    this.ReadUserDefinedTuningParameterSettings(xmlSerializer);
                }
                catch
                {
                    tuningParameterSettings = null;
                    throw;
                }
            }

            // A known model returns the list held in the cache itself, so a caller that adds to it
            // changes what later calls see.
            IList<TuningParameterSetting> settings;
            if (!tuningParameterSettings.TryGetValue(functionBlockModel, out settings))
            {
                // An unknown model gets a new empty list that is not stored. Each such call
                // returns a separate instance.
                settings = new List<TuningParameterSetting>();
            }

            return settings;
        }

        private void ReadStandardTuningParameterSettings(IXmlSerializer<List<TuningParameterSetting>> xmlSerializer)
        {
            // The dictionary is still empty here, and grouping gives each Model exactly one key,
            // so Add cannot meet a duplicate. Any failure while loading this file is not caught
            // here; it reaches the catch in GetTuningParameterSettings, which clears the cache.
            var groupSettings = from x in xmlSerializer.Load(tuningParameterSettingsFilePath)
                                group x by x.Model;
            foreach (var settings in groupSettings)
            {
                tuningParameterSettings.Add(settings.Key, settings.ToList());
            }
        }

        private void ReadUserDefinedTuningParameterSettings(IXmlSerializer<List<TuningParameterSetting>> xmlSerializer)
        {
            // A missing user-defined folder is not an error; only the standard settings are used.
            if (!Directory.Exists(userDefinedTPSettingsFolderPath))
            {
                return;
            }

            // Files are read in sorted path order, so the earliest file wins a duplicate. If a.xml
            // and b.xml both define Model=X, DataItem=Y after the standard file, a.xml's entry is
            // kept and b.xml's is logged and skipped.
            var settingsFiles = from x in Directory.GetFiles(userDefinedTPSettingsFolderPath, "*.xml")
                                orderby x
                                select x;
            foreach (var path in settingsFiles)
            {
                LoggingManager.Instance.LogMessage("Reading " + path, MessageLevel.Information);
                try
                {
                    // Load runs here, before any grouping or merging. A file that fails to load
                    // therefore adds nothing.
                    var groupSettings = from x in xmlSerializer.Load(path)
                                        group x by x.Model;
                    foreach (var settings in groupSettings)
                    {
                        string model = settings.Key;
                        IList<TuningParameterSetting> modelSettings;
                        // For a model already in the cache, each entry is checked against the
                        // growing list. This check also catches duplicates repeated within the
                        // same file.
                        if (tuningParameterSettings.TryGetValue(model, out modelSettings))
                        {
                            foreach (var tpSetting in settings)
                            {
                                // DataItem is compared with string.Equals, which is ordinal and
                                // case-sensitive, so "PV" and "pv" count as different items.
                                if (modelSettings.Any(x => x.DataItem.Equals(tpSetting.DataItem)))
                                {
                                    LoggingManager.Instance.LogMessage(
                                        string.Format(CultureInfo.CurrentCulture, "Model={0} DataItem={1} is already defined.", model, tpSetting.DataItem),
                                        MessageLevel.Warning);
                                    continue;
                                }

                                modelSettings.Add(tpSetting);
                            }
                        }
                        else
                        {
                            // A model seen for the first time takes this file's entries as they
                            // are, without any duplicate check among them.
                            tuningParameterSettings.Add(model, settings.ToList());
                        }
                    }
                }
                catch (IOException ex)
                {
                    // These five exception types only skip the current file, and reading continues
                    // with the next one. Any other exception escapes to
                    // GetTuningParameterSettings, which drops the whole cache.
                    LoggingManager.Instance.LogMessage("Failed to read " + path, MessageLevel.Warning);
                    LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Warning);
                }
                catch (UnauthorizedAccessException ex)
                {
                    LoggingManager.Instance.LogMessage("Failed to read " + path, MessageLevel.Warning);
                    LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Warning);
                }
                catch (SecurityException ex)
                {
                    LoggingManager.Instance.LogMessage("Failed to read " + path, MessageLevel.Warning);
                    LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Warning);
                }
                catch (InvalidOperationException ex)
                {
                    LoggingManager.Instance.LogMessage("Failed to read " + path, MessageLevel.Warning);
                    LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Warning);
                }
                catch (FileFormatException ex)
                {
                    LoggingManager.Instance.LogMessage("Failed to read " + path, MessageLevel.Warning);
                    LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Warning);
                }
            }
        }
    }
}
