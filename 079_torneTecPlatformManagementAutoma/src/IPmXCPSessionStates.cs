namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the XCPSessionStatesSet.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPSessionStates
    {
        /// <summary>
        /// This property indicates whether a initiated store calibration data storing is required for
        /// calibration data storing.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSessionStatesInternal))]
        ECUStateFlag STORE_CAL_REQ { [Description("")] get; }

        /// <summary>
        /// This property indicates whether a initiated store measurement data storing is required for
        /// measurement data storing.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSessionStatesInternal))]
        ECUStateFlag STORE_DAQ_REQ { [Description("")] get; }

        /// <summary>
        /// This property indicates whether a initiated clear DAQ settings is required for clear DAQ settings.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSessionStatesInternal))]
        ECUStateFlag CLEAR_DAQ_REQ { [Description("")] get; }

        /// <summary>
        /// This property indicates whether a initiated DAQ state machine running is usable.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSessionStatesInternal))]
        ECUStateFlag DAQ_RUNNING { [Description("")] get; }

        /// <summary>
        /// This property indicates whether a initiated resume is usable.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSessionStatesInternal))]
        ECUStateFlag RESUME{ [Description("")] get; }
    }
}
