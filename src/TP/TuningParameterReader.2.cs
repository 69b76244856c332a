using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.TP
{
    /// <summary>
    /// Provides access to TuningParameter information.
    /// </summary>
    public interface ITuningParameterReader
    {
        /// <summary>
        /// Read tuning parameter from the tuning parameters file
        /// </summary>
        /// <param name="tuningParametersFilePath">Tuning Parameters File Path.</param>
        /// <returns>List of TuningParameters</returns>
        IList<TuningParameter> ReadTuningParameters(string tuningParametersFilePath);

        /// <summary>
        /// Read tuning parameter from the tuning parameters memory stream
        /// </summary>
        /// <param name="tuningParametersStream">Tuning Parameters memory stream.</param>
        /// <returns>List of TuningParameters</returns>
        IList<TuningParameter> ReadTuningParameters(Stream tuningParametersStream);

        /// <summary>
        /// Get TuningParameterSetting for the specified function block model.
        /// </summary>
        /// <param name="functionBlockModel">Function block model</param>
        /// <returns>List of TuningParameterSetting</returns>
        IList<TuningParameterSetting> GetTuningParameterSettings(string functionBlockModel);
    }

    /// <summary>
    /// Tuning parameter type
    /// </summary>
    public enum TuningParameterType
    {
        /// <summary>
        /// Standard type.
        /// </summary>
        [XmlEnum(Name = "Standard")]
        Standard,

        /// <summary>
        /// Detail type.
        /// </summary>
        [XmlEnum(Name = "Detail")]
        Detail
    }

    /// <summary>
    /// Tuning parameter usage type.
    /// </summary>
    public enum TuningParameterUsage
    {
        /// <summary>
        /// Reference type.
        /// </summary>
        [XmlEnum(Name = "Reference")]
        Reference,

        /// <summary>
        /// Initial type.
        /// </summary>
        [XmlEnum(Name = "Initial")]
        Initial,

        /// <summary>
        /// Fixed type.
        /// </summary>
        [XmlEnum(Name = "Fixed")]
        Fixed,

        /// <summary>
        /// Nonuse type.
        /// </summary>
        [XmlEnum(Name = "Nonuse")]
        Nonuse,

        /// <summary>
        /// Alarm setpoint type.
        /// </summary>
        [XmlEnum(Name = "AlarmSetpoint")]
        AlarmSetpoint
    }
}
