using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmIMCPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmMeasurementPlatform" })]
    public interface IPmIMCPlatformInternal
    {
        // The CAN-based measurement platform, which has no calibration base.
        IPmCANInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        } // end of ReadOnly Property InterfaceSelection

        IPmCANSettings CANSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property CANSettings

        // The DAQ settings are separate from the CAN bus settings.
        IPmCANbasedDAQSettings DAQSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property DAQSettings

    } // end of interface IPmIMCPlatformInternal
}
