/*
 * Declares the COM dispatch interface named IPmGMEPlatform. Its BaseInterfaces attribute names
 * nine further interfaces, among them the GME methods and GME ECU information. Two read-only
 * properties are declared here, interface selection and general settings.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGMEPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmMemorySegmentSupportingPlatform", "IPmImageSupportingPlatform", "IPmHotPlugPlatform", "IPmGMEMethodsInternal", "IPmGMEECUInformationInternal" })]
    public interface IPmGMEPlatformInternal
    {
        // The selection type is IPmMeInterfaceSelection, the same one the GSI platform uses.
        IPmMeInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        } // end of ReadOnly Property InterfaceSelection

        IPmGMEGeneralSettings GeneralSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property GeneralSettings

    } // end of interface IPmGMEPlatformInternal
}
