using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmGMEECUInformation on top of IPmECUInformationBaseInternal.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGMEECUInformation", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmECUInformationBaseInternal" })]
    public interface IPmGMEECUInformationInternal
    {
        // Typed with GMEState, so it is not interchangeable with the GSIState used on the GSI
        // platform.
        GMEState ECUState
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

        // Exposes the start-page code check as a string.
        string CodeCheck_StartPage
        {
            [Description("")]
            get;
        } // end of ReadOnly Property CodeCheck_StartPage

        // The ECU flash code check, reported separately from the start-page check.
        string CodeCheck_ECUFlash
        {
            [Description("")]
            get;
        } // end of ReadOnly Property CodeCheck_ECUFlash

    } // end of interface IPmGMEECUInformationInternal
}
