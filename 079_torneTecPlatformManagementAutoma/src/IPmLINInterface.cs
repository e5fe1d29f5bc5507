/*
 * Describes one LIN interface for COM clients: its name, serial number and vendor, plus the
 * collection of its channels. All four members are read-only, so changes happen on the objects
 * reached through them, such as a channel's Select.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterface
    {
        [MethodOrigin(typeof(IPmLINInterfaceInternal))]
        string Name
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// The serial number is a string here, whereas IPmMABXBoardDetails.SerialNumber is an int.
        /// </summary>
        [MethodOrigin(typeof(IPmLINInterfaceInternal))]
        string SerialNumber
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINInterfaceInternal))]
        IPmLINInterfaceVendor Vendor
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINInterfaceInternal))]
        IPmLINChannels Channels
        {
            [Description("")]
            get;
        }

    }
}
