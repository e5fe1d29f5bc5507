/*
 * Describes the CSM platform with the same three added members and the same three named bases as
 * the CAN monitoring platform.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Because the bases are listed by name, both platforms share base members without a common C#
    /// parent.
    /// </summary>
    [Description("")]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmMeasurementPlatform" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCSMPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCSMPlatformInternal
    {
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }
        IPmCANSettings CANSettings { [Description("")] get; }
        IPmCANbasedDAQSettings DAQSettings { [Description("")] get; }
    }
}
