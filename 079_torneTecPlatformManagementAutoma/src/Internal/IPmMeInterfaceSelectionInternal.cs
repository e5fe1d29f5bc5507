/*
 * Pairs the list of available IPmMeInterfaces with the selected IPmMeInterface. Both members are
 * get-only, so there is no setter here for the choice and choosing goes through
 * IPmMeInterface.Select.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMeInterfaceSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMeInterfaceSelectionInternal
    {
        IPmMeInterfaces AvailableInterfaces
        {
            [Description("")]
            get;
        }

        IPmMeInterface SelectedInterface
        {
            [Description("")]
            get;
        }
    }
}
