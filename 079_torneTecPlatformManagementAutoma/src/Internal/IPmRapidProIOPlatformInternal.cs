/*
 * Declares the RapidPro IO platform surface named IPmRapidProIOPlatform. It takes interface
 * selection from IPmMeInterfaceSelection and adds a read-only IOState and general settings. The
 * reset call and hardware information come from the bases listed in its attribute. Unlike
 * IPmRapidProPlatformInternal, it lists no calibration or memory segment base.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmRapidProIOPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmMeasurementPlatform", "IPmHotPlugPlatform", "IPmRapidProIOMethodsInternal", "IPmRapidProHardwareInformationInternal")]
    public interface IPmRapidProIOPlatformInternal
    {
        IPmMeInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        }

        RapidProIOState IOState
        {
            [Description("")]
            get;
        }

        IPmRapidProIOGeneralSettings GeneralSettings
        {
            [Description("")]
            get;
        }
    }
}
