/*
 * One LIN interface vendor, identified by a string name. It gives access to the vendor's offline
 * configuration and to the interfaces it lists as available.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfaceVendor
    {
        [MethodOrigin(typeof(IPmLINInterfaceVendorInternal))]
        string Name
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// IPmLINOfflineConfiguration points back to this type through its Vendor property.
        /// </summary>
        [MethodOrigin(typeof(IPmLINInterfaceVendorInternal))]
        IPmLINOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINInterfaceVendorInternal))]
        IPmLINInterfaces AvailableInterfaces
        {
            [Description("")]
            get;
        }

    }
}
