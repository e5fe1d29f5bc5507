namespace torneTec.HostCoreServer.HWSystem
{
    using System;
    using System.Diagnostics;

    using torneTec.HostCoreServer.SystemConfiguration;

    /// <summary>
    /// Value type: copies are independent, so setting RoutedSlotPin on a copy taken from a
    /// collection does not change the stored entry.
    /// </summary>
    [DebuggerDisplay("Module {HwSignalModulePosition} pin {routedSlotPin} to backplane pin {cnSignalNo}")]
    public struct HardwareRouting
    {

        #region Fields (5)
        /// <summary>
        /// The cn signal no
        /// </summary>
        private int cnSignalNo;

        /// <summary>
        /// Modul, auf das der RTI-Block geroutet wird (Panel - An Device)
        /// </summary>
        private ModulePosition hwSignalModulePosition;

        /// <summary>
        /// The hw signal position
        /// </summary>
        private SignalPosition hwSignalPosition;

        /// <summary>
        /// the routed slot pin
        /// </summary>
        private int routedSlotPin;

        /// <summary>
        /// The signal type
        /// </summary>
        private PortType signalType;

        #endregion

        #region Properties (5)

        /// <summary>
        /// Gets the cn signal no.
        /// </summary>
        /// <value>The cn signal no.</value>
        public int CnSignalNo
        {
            get
            {
                return this.cnSignalNo;
            }
        }

        /// <summary>
        /// Gets the hw signal module position.
        /// </summary>
        /// <value>The hw signal module position.</value>
        public ModulePosition HwSignalModulePosition
        {
            get
            {
                return this.hwSignalModulePosition;
            }
        }

        /// <summary>
        /// Gets the hw signal position.
        /// </summary>
        /// <value>The hw signal position.</value>
        public SignalPosition HwSignalPosition
        {
            get
            {
                return this.hwSignalPosition;
            }
        }

        /// <summary>
        /// Gets the type of the signal.
        /// </summary>
        /// <value>The type of the signal.</value>
        public PortType SignalType
        {
            get
            {
                return this.signalType;
            }
        }

        public int RoutedSlotPin
        {
            get
            {
                return this.routedSlotPin;
            }
            set
            {
                this.routedSlotPin = value;
            }
        }
        #endregion

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareRouting"/> struct.
        /// </summary>
        /// <param name="hwSignal">The hw signal.</param>
        /// <param name="cnSignal">The cn signal.</param>
        /// <exception cref="ArgumentNullException">Argument was null</exception>
        [CLSCompliant(false)]
        public HardwareRouting(IHWSignal hwSignal, ICNSignal cnSignal)
            : this(cnSignal.BackplanePinNumber, hwSignal)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareRouting"/> struct.
        /// </summary>
        /// <param name="hwSignal">The hw signal.</param>
        /// <exception cref="ArgumentNullException">Argument was null</exception>
        [CLSCompliant(false)]
        public HardwareRouting(int cnSignalNo, IHWSignal hwSignal)
            : this(cnSignalNo, hwSignal, Convert.ToInt32(hwSignal.SignalPosition.SlotPinNumber))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareRouting"/> struct.
        /// </summary>
        /// <param name="hwSignal">The hw signal.</param>
        /// <exception cref="ArgumentNullException">Argument was null</exception>
        [CLSCompliant(false)]
        public HardwareRouting(int cnSignalNo, IHWSignal hwSignal, int routedSlotPin)
        {
            // Only reached with a null hwSignal when this constructor is called directly.
            if (hwSignal == null)
            {
                throw new ArgumentNullException("hwSignal", "Argument was null");
            }
            this.hwSignalPosition = hwSignal.SignalPosition;
            // The parent must implement IHardwareObject, or the cast throws InvalidCastException;
            // a null parent throws NullReferenceException.
            this.hwSignalModulePosition = ((IHardwareObject)hwSignal.Parent).ModulePosition;
            this.signalType = hwSignal.Type;
            this.cnSignalNo = cnSignalNo;
            this.routedSlotPin = routedSlotPin;
        }
        #endregion
    }
}
