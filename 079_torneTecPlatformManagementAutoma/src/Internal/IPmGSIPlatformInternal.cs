/*
 * Declares the COM dispatch interface named IPmGSIPlatform. BaseInterfaces names eight interfaces:
 * the platform capabilities the GME platform lists, but without a methods interface and with GSI
 * ECU information. Three read-only properties add interface selection, overlay management and
 * general settings.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGSIPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmMemorySegmentSupportingPlatform", "IPmImageSupportingPlatform", "IPmHotPlugPlatform", "IPmGSIECUInformationInternal" })]
    public interface IPmGSIPlatformInternal
    {
        IPmMeInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        } // end of ReadOnly Property InterfaceSelection

        // Gives the overlay elements and the UseOverlayManagement switch that is applied when a
        // calibration data file is downloaded.
        IPmGSIOverlayManagement OverlayManagement
        {
            [Description("")]
            get;
        } // end of ReadOnly Property OverlayManagement

        IPmGSIGeneralSettings GeneralSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property GeneralSettings

    } // end of interface IPmGSIPlatformInternal
}
