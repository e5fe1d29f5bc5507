/*
 * Exposes read-only CCP information about the ECU: identification strings, the page concept and
 * three sets of state flags.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmECUInformationBaseInternal is named as the base in BaseInterfaces, so its members come on
    /// top of these six.
    /// </summary>
    [Description("")]
    [BaseInterfaces(new string[] { "IPmECUInformationBaseInternal" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPECUInformation", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPECUInformationInternal
    {
        string EPK_ECU { [Description("")] get; }
        PageConcept PageConcept { [Description("")] get; }
        string SlaveIdentification { [Description("")] get; }
        // Session states, resource protection states and resources are separate objects, and each
        // reports ECUStateFlag values.
        IPmCCPSessionStates SessionStates { [Description("")] get; }
        IPmCCPResourceProtectionStates ResourceProtectionStates { [Description("")] get; }
        IPmCCPResources Resources { [Description("")] get; }
    }
}
