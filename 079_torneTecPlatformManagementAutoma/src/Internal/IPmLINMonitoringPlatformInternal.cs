/*
 * Declares the COM dispatch interface named IPmLINMonitoringPlatform. BaseInterfaces names the
 * base, variable description and measurement platforms, with no calibration interface. Two
 * read-only properties add LIN interface selection and LIN settings.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINMonitoringPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmMeasurementPlatform" })]
    public interface IPmLINMonitoringPlatformInternal
    {
        // Returns the LIN selection type, not the CAN one that the IMC and IPE platforms use.
        IPmLINInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        } // end of ReadOnly Property InterfaceSelection

        IPmLINSettings LINSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property LINSettings

    } // end of interface IPmLINMonitoringPlatformInternal
}
