using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.Switch
{
    /// <summary>
    ///Represent the Soft switches in the application design..
    /// </summary>
    [System.Serializable]
    public class SoftSwitchData
    {
        /// <summary>
        /// Element numbering is 1-based; the reserved block runs from the start number through
        /// start plus count minus one.
        /// </summary>
        private uint maximumElementNumber;
        private uint systemReservedStartElementNumber;
        private uint systemReservedCount;
        private Collection<SoftSwitch> softSwitches = new Collection<SoftSwitch>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SoftSwitchData" /> class.
        /// </summary>
        internal SoftSwitchData()
        {
            this.DefaultValue = this.ReturnDefaultSwitch();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SoftSwitchData" /> class.
        /// </summary>
        /// <param name="maximumElementNumber"> Maximum element number which is not occupied by the system. If this value is 0, all of module elements must be close.</param>
        /// <param name="systemReservedStartElementNumber"> Element number of the head which is not occupied by the system. If this value is 0, all of module elements must be close.</param>
        /// <param name="systemReservedCount"> Number of the elements which are not occupied by the system. If this value is 0, all of module elements must be close.</param>
        public SoftSwitchData(uint maximumElementNumber, uint systemReservedStartElementNumber, uint systemReservedCount)
        {
            // Since the type is unsigned, this check rejects only zero.
            if (maximumElementNumber < 1)
            {
                throw new System.ArgumentException("The specified element number for SoftSwitch Data is invalid.", "maximumElementNumber");
            }

            // 0 < systemReservedStartElementNumber <= maximumElementNumber or systemReservedStartElementNumber == 0 && systemReservedCount == 0
            if (systemReservedStartElementNumber > maximumElementNumber || systemReservedStartElementNumber == 0 && systemReservedCount != 0)
            {
                throw new System.ArgumentException("The specified element number for SoftSwitch Data is invalid.", "systemReservedStartElementNumber");
            }

            if (systemReservedCount != 0)
            {
                // This checks that the last reserved element fits; for example, start 5 and count
                // 4 give 5 + 4 - 1 = 8, which needs a maximum of at least 8.
                if (systemReservedStartElementNumber + systemReservedCount - 1 > maximumElementNumber)
                {
                    throw new System.ArgumentException("The specified element number for SoftSwitch Data is invalid.", "systemReservedCount");
                }
            }

            this.maximumElementNumber = maximumElementNumber;
            this.systemReservedStartElementNumber = systemReservedStartElementNumber;
            this.systemReservedCount = systemReservedCount;

            // Two separate instances are created so that setting the reserved comment does not
            // change DefaultValue.
            this.DefaultValue = this.ReturnDefaultSwitch();
            this.SystemReservedDefaultValue = this.ReturnDefaultSwitch();
            this.SystemReservedDefaultValue.TagComment = "System Reserved";
        }

        /// <summary>
        /// SoftSwitches
        /// </summary>
        public Collection<SoftSwitch> SoftSwitches
        {
            get
            {
                return this.softSwitches;
            }
        }

        /// <summary>
        /// MaximumElementNumber
        /// </summary>
        [XmlAttribute]
        public uint MaximumElementNumber
        {
            get { return this.maximumElementNumber; }
            // The setters skip the constructor checks, so values read from XML are not validated.
            set { this.maximumElementNumber = value; }
        }

        /// <summary>
        /// SystemReservedStartElementNumber
        /// </summary>
        [XmlAttribute]
        public uint SystemReservedStartElementNumber
        {
            get { return this.systemReservedStartElementNumber; }
            set { this.systemReservedStartElementNumber = value; }
        }

        /// <summary>
        /// SystemReservedCount
        /// </summary>
        [XmlAttribute]
        public uint SystemReservedCount
        {
            get { return this.systemReservedCount; }
            set { this.systemReservedCount = value; }
        }

        /// <summary>
        /// DefaultValue
        /// </summary>
        public SoftSwitch DefaultValue { get; set; }

        /// <summary>
        /// SystemReservedDefaultValue
        /// </summary>
        public SoftSwitch SystemReservedDefaultValue { get; set; }

        /// <summary>
        /// This builds a new switch on each call, so callers can change the result without
        /// affecting other defaults.
        /// </summary>
        private SoftSwitch ReturnDefaultSwitch()
        {
            return new SoftSwitch()
            {
                ElementNumber = 0,
                SwPosition = "ON,,OFF,ON",
                Label = 1,
                Color1 = "R",
                Color2 = "R",
                Security = 4,
                TagMark = 2,
                Help = "HW0000",
                TagComment = string.Empty,
                TagName = string.Empty,
                UpperWindow = string.Empty,
            };
        }
    }
}
