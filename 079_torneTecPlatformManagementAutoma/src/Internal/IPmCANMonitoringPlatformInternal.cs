/*
 * Describes a CAN monitoring platform. It combines interface selection, bus settings and
 * byte-order settings for DAQ data.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// BaseInterfaces lists three bases by name: base platform, variable-description support and
    /// measurement. Their members are not restated here.
    /// </summary>
    [Description("")]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmMeasurementPlatform" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANMonitoringPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANMonitoringPlatformInternal
    {
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }
        IPmCANSettings CANSettings { [Description("")] get; }
        IPmCANbasedDAQSettings DAQSettings { [Description("")] get; }
    }
}
