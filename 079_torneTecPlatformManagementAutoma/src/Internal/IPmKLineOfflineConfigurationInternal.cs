/*
 * Declares the COM dispatch interface named IPmKLineOfflineConfiguration: a read-only vendor, a
 * settable user identifier and controller index, and a parameterless Select.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineOfflineConfiguration", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineOfflineConfigurationInternal
    {
        IPmKLineInterfaceVendor Vendor
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendor

        string UserIdentifier
        {
            [Description("")]
            get;
            set;
        } // end of Property UserIdentifier

        int ControllerIndex
        {
            [Description("")]
            get;
            set;
        } // end of Property ControllerIndex

        /// <summary>
        /// Takes no arguments, whereas the LIN and FlexRay versions pass the user identifier and
        /// controller index to Select; here both values are settable properties instead.
        /// </summary>
        [Description("")]
        void Select();

    } // end of interface IPmKLineOfflineConfigurationInternal
}
