using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.daltaRix.ChronusENG.DataModel;
using System.Xml.Serialization;
using System.Globalization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleContent
{
    /// <summary>
    /// A container for the Narrative data.
    /// </summary>
    [XmlRoot(ElementName = "NarrativeData")]
    public class NarrativeData
    {
        /// <summary>
        /// The list containing Narrative sections.
        /// </summary>
        [XmlElement(ElementName = "Section")]
        public List<NarrativeSection> Sections { get; private set; }

        /// <summary>
        /// Construct a NarrativeData instance.
        /// </summary>
        public NarrativeData()
        {
            Sections = new List<NarrativeSection>();
        }

        /// <summary>
        /// Retrieve the enumerator for this NarrativeData.
        /// </summary>
        /// <returns>An enumerator for Narrative sections.</returns>
        public IEnumerator<NarrativeSection> GetEnumerator()
        {
            // The enumerator is public so that XmlSerializer and foreach can walk the sections
            // directly; it reads the live list, so changing Sections during iteration throws.
            return Sections.GetEnumerator();
        }

        /// <summary>
        /// Add new narrative section to this NarrativeData.
        /// </summary>
        /// <param name="item">The Narrative section to add.</param>
        public void Add(NarrativeSection item)
        {
            Sections.Add(item);
        }

        /// <summary>
        /// Remove a specified narrative section from this NarrativeData.
        /// </summary>
        /// <param name="item">The Narrative section to remove.</param>
        /// <returns>True if item has been successfully removed.</returns>
        public bool Remove(NarrativeSection item)
        {
            return Sections.Remove(item);
        }       
    }

    /// <summary>
    /// A container for each Narrative section.
    /// </summary>
    public class NarrativeSection
    {
        /// <summary>
        /// Get or set the section name.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the narrative file name. The value will also set PhysicalFileName.
        /// </summary>
        [XmlElement(ElementName = "FileName")]
        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                fileName = value;
                // PhysicalFileName is a lower-cased copy for case-insensitive matching; it uses
                // the current culture, so the same name can lower differently on other locales.
                // Null stays null.
                PhysicalFileName = value != null ? value.ToLower(CultureInfo.CurrentCulture) : null;
            }
        }

        /// <summary>
        /// Get the physical filename. The value is automatically set when FileName is set.
        /// </summary>
        [XmlIgnore]
        public string PhysicalFileName
        {
            // Never serialized; it is rebuilt from FileName when XmlSerializer sets FileName
            // during deserialization.
            get;
            private set;
        }

        /// <summary>
        /// Get or set the last file modified date time.
        /// </summary>
        [XmlElement(ElementName = "FileModifiedDateTime")]
        public DateTime FileModifiedDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the file size.
        /// </summary>
        [XmlElement(ElementName = "FileSize")]
        public long FileSize
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field for FileName, kept separate so the setter can keep PhysicalFileName in
        /// step.
        /// </summary>
        private String fileName;
    }
}
