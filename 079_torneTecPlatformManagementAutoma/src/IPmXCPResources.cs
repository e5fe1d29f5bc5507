namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the XCPResourcesSet.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPResources
    {
        /// <summary>
        /// This property indicates the availability of the resource "CAL_PAG".
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourcesInternal))]
        ECUStateFlag CAL_PAG { [Description("")] get; }

        /// <summary>
        /// This property indicates the availability of the resource "DAQ".
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourcesInternal))]
        ECUStateFlag DAQ { [Description("")] get; }

        /// <summary>
        /// This property indicates the availability of the resource "STIM".
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourcesInternal))]
        ECUStateFlag STIM { [Description("")] get; }

        /// <summary>
        /// This property indicates the availability of the resource "PGM".
        /// </summary>
        [MethodOrigin(typeof(IPmXCPResourcesInternal))]
        ECUStateFlag PGM { [Description("")] get; }

    }
}
