/*
 * Exposes one FlexRay controller property to COM clients as a dispatch interface: Name is
 * read-only and Value can be read and set, and each member names its internal counterpart through
 * MethodOrigin.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// One property of a FlexRay communication controller, as name and value.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayCommunicationControllerProperty
    {
        [MethodOrigin(typeof(IPmFlexRayCommunicationControllerPropertyInternal))]
        string Name { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayCommunicationControllerPropertyInternal))]
        string Value { [Description("")] get; set; }
    }
}
