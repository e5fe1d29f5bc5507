using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmGSIECUInformation; it has no code-check members, unlike the GME form.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGSIECUInformation", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmECUInformationBaseInternal" })]
    public interface IPmGSIECUInformationInternal
    {
        // Typed with GSIState, which is specific to this platform.
        GSIState ECUState
        {
            [Description("")]
            get;
        } // end of ReadOnly Property ECUState

        string EPK_ECU
        {
            [Description("")]
            get;
        } // end of ReadOnly Property EPK_ECU

        PageConcept PageConcept
        {
            [Description("")]
            get;
        } // end of ReadOnly Property PageConcept

    } // end of interface IPmGSIECUInformationInternal
}
