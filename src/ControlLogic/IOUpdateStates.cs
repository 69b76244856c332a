using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// This class is responsible to hold the list of ioUpdates of the Control logic module.
    /// </summary>
    [DataContract]
    [XmlRoot(ElementName = "ModuleRuleIOUpdateStates")]
    public class IOUpdateStates
    {
        #region [Fields]

        private List<IOUpdateState> ioUpdateStateSet;
        #endregion
        #region [Properties]       

        /// <summary>
        /// Gets the list of Update States.
        /// </summary>
        [DataMember]
        public List<IOUpdateState> UpdateSet
        {
            get
            {
                // Created lazily on first access, so UpdateSet never returns null, including after
                // deserialization skips the constructor.
                if (this.ioUpdateStateSet == null)
                {
                    this.ioUpdateStateSet = new List<IOUpdateState>();
                }

                return this.ioUpdateStateSet;
            }
        }

        #endregion
    }
}
