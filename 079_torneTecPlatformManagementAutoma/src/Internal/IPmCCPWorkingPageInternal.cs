/*
 * Holds the working page location as a writable address and address extension, mirroring the
 * reference page.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPWorkingPage", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPWorkingPageInternal
    {
        int Address { [Description("")] get; set; }
        int AddressExtension { [Description("")] get; set; }
    }
}
