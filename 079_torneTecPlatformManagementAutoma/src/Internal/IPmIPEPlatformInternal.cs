using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmIPEPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmMeasurementPlatform" })]
    public interface IPmIPEPlatformInternal
    {
        // Same CAN members as the IMC platform, under a different generated name.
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

        IPmCANbasedDAQSettings DAQSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property DAQSettings

    } // end of interface IPmIPEPlatformInternal
}
