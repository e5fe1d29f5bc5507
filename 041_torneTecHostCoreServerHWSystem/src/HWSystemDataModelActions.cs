namespace torneTec.HostCoreServer.HWSystem
{
    using System;

    using torneTec.HostCoreServer.DataModelActions;
    using torneTec.HostCoreServer.DataModelFactory;

    /// <summary>
    /// Event arguments used to signal that event-based system state monitoring should be enabled
    /// </summary>
    [Serializable]
    public class HWSystemEnableDataModelEvents : CustomActionEventArgs
    {
        /// <summary>
        /// Flag for restarting monitoring if it is already active
        /// </summary>
        private bool restart;

        private string eventType;

        /// <summary>
        /// The required ProcessorState (e.g. Stopped)
        /// </summary>

        private ProcessorState requiredProcessorState = ProcessorState.AllStates;

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemEnableDataModelEvents"/> class.
        /// </summary>
        public HWSystemEnableDataModelEvents()
        {
            // Only the parameterless constructor sets restart to true; the eventType-only
            // constructor leaves it false.
            this.eventType = "System Monitoring";
            this.restart = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemEnableDataModelEvents"/> class.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        public HWSystemEnableDataModelEvents(string eventType)
        {
            this.eventType = eventType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemEnableDataModelEvents"/> class.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="restart">if set to <c>true</c> [restart].</param>
        public HWSystemEnableDataModelEvents(string eventType, bool restart)
        {
            this.eventType = eventType;
            this.restart = restart;
        }

        /// <summary>
        /// Chains to the eventType-only constructor, so restart stays false here.
        /// </summary>
        public HWSystemEnableDataModelEvents(string eventType, ProcessorState reqState)
            : this(eventType)
        {
            this.requiredProcessorState = reqState;
        }

        /// <summary>
        /// Gets a value indicating whether [restart].
        /// </summary>
        /// <value><c>true</c> if [restart]; otherwise, <c>false</c>.</value>
        public bool Restart
        {
            get
            {
                return this.restart;
            }
        }

        /// <summary>
        /// The event type is exposed only through ToString, which handlers use to tell requests
        /// apart.
        /// </summary>
        public override string ToString()
        {
            return this.eventType;
        }

        public ProcessorState RequiredProcessorState
        {
            get
            {
                return this.requiredProcessorState;
            }
        }
    }

    /// <summary>
    /// Event arguments used to signal that event-based system state monitoring should be disabled
    /// </summary>
    [Serializable]
    public class HWSystemDisableDataModelEvents : CustomActionEventArgs
    {
        private string eventType;

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemDisableDataModelEvents"/> class.
        /// </summary>
        public HWSystemDisableDataModelEvents()
        {
            this.eventType = "System Monitoring";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemDisableDataModelEvents"/> class.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        public HWSystemDisableDataModelEvents(string eventType)
        {
            this.eventType = eventType;
        }

        public override string ToString()
        {
            return this.eventType;
        }

    }
}
