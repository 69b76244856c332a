using System.IO;
using System.Runtime.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.GridRule
{
    /// <summary>
    /// Grid rules type
    /// </summary>
    [DataContract]
    public enum GridRuleType
    {
        /// <summary>
        /// set type for how to action when check ok
        /// </summary>
        [EnumMember]
        Set,
        /// <summary>
        /// chaek type for how to check the grid
        /// </summary>
        [EnumMember]
        Check
    }

    /// <summary>
    /// Grid editor type
    /// </summary>
    [DataContract]
    public enum GridEditorType
    {
        /// <summary>
        /// FCS grid editor
        /// </summary>
        [EnumMember]
        ControlLogic,
        /// <summary>
        /// FCS alarm editor
        /// </summary>
        [EnumMember]
        Alarm,
        /// <summary>
        /// Global switch editor
        /// </summary>
        [EnumMember]
        GlobalSwitch,
        /// <summary>
        /// FCS Common switch editor
        /// </summary>
        [EnumMember]
        CommonSwitch,
        /// <summary>
        /// Annunciator editor
        /// </summary>
        [EnumMember]
        Annunciator,
        /// <summary>
        /// SOE editor
        /// </summary>
        [EnumMember]
        SignalEvent,
        /// <summary>
        /// Operator guid editor
        /// </summary>
        [EnumMember]
        OperatorGuide,
        /// <summary>
        /// Print guide editor
        /// </summary>
        [EnumMember]
        PrintoutMessage,
        /// <summary>
        /// IOC editor
        /// </summary>
        [EnumMember]
        IOC,
        /// <summary>
        /// SIOC editor
        /// </summary>
        [EnumMember]
        SafetyIOC,
        /// <summary>
        /// IOM editor
        /// </summary>
        [EnumMember]
        IOM,
        /// <summary>
        /// Communication configurator
        /// </summary>
        [EnumMember]
        CommunicationConfigurator,
        /// <summary>
        /// Instantiation editor
        /// </summary>
        [EnumMember]
        Instantiation,
        /// <summary>
        /// Generic name editor
        /// </summary>
        [EnumMember]
        GenericName
    }

    /// <summary>
    /// Provides access to the GridRuleSet data.
    /// </summary>
    public interface IGridRulesAccessor
    {
        /// <summary>
        /// Serializes a GridRuleSet object to a xml file.
        /// In version 1.0.0, alarm editor check rules are for established modules and unestablished modules, respectively.
        /// In version 1.1.0, alarm editor check rules are common to established modules and unestablished modules.
        /// When saving in version 1.0.0, delete invalid parameters
        /// </summary>
        /// <param name="fullFilePath">File path to the file which can be created</param>
        /// <param name="moduleRuleToSerialize">The object specifies the data to be serialized</param>
        void Save(string fullFilePath, GridRuleSet moduleRuleToSerialize);

        /// <summary>
        /// Deserializes a xml file to GridRuleSet data.
        /// In version 1.0.0, alarm editor check rules are for established modules and unestablished modules, respectively.
        /// In version 1.1.0, alarm editor check rules are common to established modules and unestablished modules.
        /// When reading in version 1.0.0, if there is an outline, do not read the outline settings.
        /// </summary>
        /// <param name="fullFilePath">File path to the file which can be read</param>
        /// <returns>A GridRuleSet instance which is filled with the data read from the file specified.</returns>
        GridRuleSet Read(string fullFilePath);

        /// <summary>
        /// Deserializes a xml stream to GridRuleSet data.
        /// </summary>
        /// <param name="gridRuleStream">Stream for reading</param>
        /// <returns>A GridRuleSet instance which is filled with the data read from the file specified.</returns>
        GridRuleSet Read(Stream gridRuleStream);
    }
}
