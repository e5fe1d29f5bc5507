/*
 * Groups the two CCP memory pages, working and reference. Each is a separate object with an
 * address and an address extension.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPPageConcept", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPPageConceptInternal
    {
        IPmCCPWorkingPage WorkingPage { [Description("")] get; }
        IPmCCPReferencePage ReferencePage { [Description("")] get; }
    }
}
