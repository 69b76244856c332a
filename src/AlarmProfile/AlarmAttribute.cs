/*
 * Holds one named alarm attribute whose value may be any object. The public constructor rejects a
 * null or empty name. The parameterless constructor lets XmlSerializer fill Name from an XML
 * attribute.
 */
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.AlarmProfile
{
    public class AlarmAttribute
    {
        private string _name;
        private object _value;

        internal AlarmAttribute()
        {
            // for Xml Deserialization
        }

        public AlarmAttribute(string name, Object value)
        {
            if (string.IsNullOrEmpty(name))
            {

				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.CannotNullOrEmpty, "name"));
            }

            this._name = name;
            this._value = value;
        }

        [XmlAttribute(DataType = "string")]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// When profiles are read from XML, the reader stores a string here, whatever type was
        /// saved.
        /// </summary>
        public object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
    }
}
