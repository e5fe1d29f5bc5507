/*
 * Declares the COM dispatch interface named IPmGSIGeneralSettings, which adds one read-write flag,
 * LimitCalibrationAccess, to the calibration platform general settings named in BaseInterfaces.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGSIGeneralSettings", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmCalibrationPlatformGeneralSettingsInternal" })]
    public interface IPmGSIGeneralSettingsInternal
    {
        bool LimitCalibrationAccess
        {
            [Description("")]
            get;
            // The setter lets callers switch the limit on or off.
            set;
        } // end of Property LimitCalibrationAccess

    } // end of interface IPmGSIGeneralSettingsInternal
}
