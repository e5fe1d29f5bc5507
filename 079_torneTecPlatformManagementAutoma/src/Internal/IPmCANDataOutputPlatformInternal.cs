/*
 * Describes a CAN data-output platform, adding interface selection and CAN bus settings to the
 * members of the base named in BaseInterfaces.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// The base is listed by name in BaseInterfaces rather than inherited in C#, so this interface
    /// itself declares only these two properties.
    /// </summary>
    [Description("")]
    [BaseInterfaces(new string[] { "IPmBasePlatform" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANDataOutputPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANDataOutputPlatformInternal
    {
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }
        IPmCANSettings CANSettings { [Description("")] get; }
    }
}
