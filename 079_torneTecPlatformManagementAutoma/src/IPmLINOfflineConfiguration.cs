/*
 * Offline configuration for a LIN vendor, which also appears on IPmLINSelectedChannel. The user
 * identifier and controller index are only readable as properties. Select is the only member that
 * accepts new values for them.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINOfflineConfiguration
    {
        /// <summary>
        /// Receives both values as arguments, because the UserIdentifier and ControllerIndex
        /// properties below have no setters.
        /// </summary>
        [MethodOrigin(typeof(IPmLINOfflineConfigurationInternal))]
        [Description("")]
        void Select(string UserIdentifier, int ControllerIndex);

        [MethodOrigin(typeof(IPmLINOfflineConfigurationInternal))]
        IPmLINInterfaceVendor Vendor
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINOfflineConfigurationInternal))]
        string UserIdentifier
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINOfflineConfigurationInternal))]
        int ControllerIndex
        {
            [Description("")]
            get;
        }

    }
}
