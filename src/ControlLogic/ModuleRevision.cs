namespace Welbetor.IA.daltaRix.ChronusENG.DataModel.ControlLogic
{
    /// <summary>
    /// This class represents the modifications that can be applied on control logics.
    /// </summary>
    public class ModuleRevision
    {
        /// <summary>
        /// The control logic version.
        /// </summary>
        private int controlLogicVersion;

        /// <summary>
        /// A variable indicating whether the logic is modified.
        /// </summary>
        private bool isLogicModified;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleRevision" /> class.
        /// </summary>
        /// <param name="isLogicModified">if set to <c>true</c> [is logic modified].</param>
        /// <param name="controlLogicVersion">The control logic version.</param>
        public ModuleRevision(bool isLogicModified, int controlLogicVersion)
        {
            // This class only holds values; it does not check whether the version number matches
            // the modified flag.
            this.isLogicModified = isLogicModified;
            this.controlLogicVersion = controlLogicVersion;
        }

        /// <summary>
        /// Gets or sets the control logic version.
        /// </summary>
        /// <value>
        /// The control logic version.
        /// </value>
        public int ControlLogicVersion
        {
            get
            {
                return this.controlLogicVersion;
            }

            set
            {
                this.controlLogicVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is logic modified.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is logic modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsLogicModified
        {
            get
            {
                return this.isLogicModified;
            }

            set
            {
                this.isLogicModified = value;
            }
        }
    }
}
