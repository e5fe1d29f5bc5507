/*
 * Entry point for choosing a LIN channel, reached from
 * IPmLINMonitoringPlatform.InterfaceSelection. It exposes an automatic-assignment flag, the
 * current selection, the vendor list and the collection of available channels. The vendor path
 * leads through IPmLINInterfaceVendor to its interfaces and channels.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfaceSelection
    {
        /// <summary>
        /// This is the only writable member of the selection. The other three return objects that a
        /// client navigates through rather than replaces.
        /// </summary>
        [MethodOrigin(typeof(IPmLINInterfaceSelectionInternal))]
        bool AutomaticAssignment
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmLINInterfaceSelectionInternal))]
        IPmLINSelectedChannel SelectedChannel
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINInterfaceSelectionInternal))]
        IPmLINInterfaceVendors Vendors
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINInterfaceSelectionInternal))]
        IPmLINChannels AvailableChannels
        {
            [Description("")]
            get;
        }

    }
}
