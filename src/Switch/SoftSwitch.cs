/*
 * Describes one soft switch as a flat record of eleven int and string properties. Each property is
 * written as an XML attribute when the enclosing SoftSwitchData is serialized by XmlSerializer.
 * The Header_ constants name those properties so that the read-only string indexer can fetch any
 * of them by column name. Clone produces a copy whose property changes do not reach the original.
 */
using System;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Switch
{
    [Serializable]
    public class SoftSwitch
    {
        /// <summary>
        /// Each constant's text is identical to its property's name, which is also the property's
        /// default XML attribute name. The indexer switches on these constants, so a key must match
        /// exactly, including case.
        /// </summary>
        public const string Header_ElementNumber = "ElementNumber";
        public const string Header_TagName = "TagName";
        public const string Header_TagComment = "TagComment";
        public const string Header_SwPosition = "SwPosition";
        public const string Header_Label = "Label";
        public const string Header_Color1 = "Color1";
        public const string Header_Color2 = "Color2";
        public const string Header_Security = "Security";
        public const string Header_TagMark = "TagMark";
        public const string Header_UpperWindow = "UpperWindow";
        public const string Header_Help = "Help";

        /// <summary>
        /// ElementNumber
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int ElementNumber { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string TagName { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string TagComment { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string SwPosition { get; set; }

        /// <summary>
        /// Label, Security and TagMark are plain ints. SoftSwitchData's default switch sets them to
        /// 1, 4 and 2.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int Label { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Color1 { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Color2 { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int Security { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int TagMark { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string UpperWindow { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Help { get; set; }

        /// <summary>
        /// MemberwiseClone copies every field. All fields are ints or immutable strings, so setting
        /// a property on the copy never affects the original.
        /// </summary>
        public SoftSwitch Clone()
        {
            return this.MemberwiseClone() as SoftSwitch;
        }

        /// <summary>
        /// Indexer property.
        /// </summary>
        /// <param name="key">Property name.</param>
        /// <returns>Property value</returns>
        public object this[string key]
        {
            // Only a getter exists, so values can be read by name but must be set through the
            // typed properties. The int properties come back boxed, so callers must cast back to
            // int.
            get
            {
                // The switch compares with ordinal, case-sensitive string equality. "TagName"
                // matches, but "tagname" falls through to the default branch.
                switch (key)
                {
                    case Header_ElementNumber:
                        return this.ElementNumber;
                    case Header_TagName:
                        return this.TagName;
                    case Header_TagComment:
                        return this.TagComment;
                    case Header_SwPosition:
                        return this.SwPosition;
                    case Header_Label:
                        return this.Label;
                    case Header_Color1:
                        return this.Color1;
                    case Header_Color2:
                        return this.Color2;
                    case Header_Security:
                        return this.Security;
                    case Header_TagMark:
                        return this.TagMark;
                    case Header_UpperWindow:
                        return this.UpperWindow;
                    case Header_Help:
                        return this.Help;
                    default:
                        // Any key that is not one of the eleven Header_ constants, including null,
                        // throws an ArgumentException that has no message or parameter name.
                        throw new System.ArgumentException();
                }
            }
        }
    }
}
