/*
 * Declares read-only RapidPro hardware status, named IPmRapidProHardwareInformation and extending
 * IPmECUInformationBaseInternal per the attribute. It covers an overall RapidProState, the
 * EPK_RapidPro string, topology and routing identifiers, and a RapidProRoutingState. Both the
 * RapidPro and RapidPro IO platform attributes list it as a base.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmRapidProHardwareInformation", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmECUInformationBaseInternal")]
    public interface IPmRapidProHardwareInformationInternal
    {
        RapidProState RapidProState
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Kept as a raw string, and this declaration does not parse or check it.
        /// </summary>
        string EPK_RapidPro
        {
            [Description("")]
            get;
        }

        string TopologyIdentifier
        {
            [Description("")]
            get;
        }

        string RoutingIdentifier
        {
            [Description("")]
            get;
        }

        RapidProRoutingState RoutingState
        {
            [Description("")]
            get;
        }
    }
}
