/*
 * Holds the reference page location as a writable address and address extension, the same pair the
 * working page carries.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPReferencePage", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPReferencePageInternal
    {
        int Address { [Description("")] get; set; }
        int AddressExtension { [Description("")] get; set; }
    }
}
