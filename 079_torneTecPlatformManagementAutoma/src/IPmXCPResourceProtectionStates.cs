namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the XCPResourceProtectionStatesSet.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPResourceProtectionStates
    {
        /// <summary>
        /// This property indicates the resource protection state for CAL_PAG.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourceProtectionStatesInternal))]
        ECUStateFlag CAL_PAG { [Description("")] get; }

        /// <summary>
        /// This property indicates the resource protection state for DAQ.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourceProtectionStatesInternal))]
        ECUStateFlag DAQ { [Description("")] get; }

        /// <summary>
        /// This property indicates the resource protection state for STIM.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourceProtectionStatesInternal))]
        ECUStateFlag STIM { [Description("")] get; }

        /// <summary>
        /// This property indicates the resource protection state for PGM.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourceProtectionStatesInternal))]
        ECUStateFlag PGM { [Description("")] get; }
    }
}
