/*
 * Holds an offline K-Line configuration entry tied to a vendor. The user identifier and controller
 * index are settable properties, and Select takes no arguments; the LIN counterpart works the
 * other way round.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineOfflineConfiguration
    {
        /// <summary>
        /// Takes no parameters. IPmLINOfflineConfiguration.Select takes the identifier and
        /// controller index as arguments instead.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineOfflineConfigurationInternal))]
        [Description("")]
        void Select();

        [MethodOrigin(typeof(IPmKLineOfflineConfigurationInternal))]
        IPmKLineInterfaceVendor Vendor
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmKLineOfflineConfigurationInternal))]
        string UserIdentifier
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmKLineOfflineConfigurationInternal))]
        int ControllerIndex
        {
            [Description("")]
            get;
            set;
        }

    }
}
