using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmFlexRayOfflineConfiguration. Its properties are read-only, so they change
    /// only through Select.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayOfflineConfiguration", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayOfflineConfigurationInternal
    {
        IPmFlexRayInterfaceVendor Vendor
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendor

        string UserIdentifier
        {
            [Description("")]
            get;
        } // end of ReadOnly Property UserIdentifier

        int ControllerIndex
        {
            [Description("")]
            get;
        } // end of ReadOnly Property ControllerIndex

        /// <summary>
        /// Sets the identifier and the controller index together in one call, unlike the K-Line
        /// form, which has a setter for each.
        /// </summary>
        [Description("")]
        void Select(string UserIdentifier, int ControllerIndex);

    } // end of interface IPmFlexRayOfflineConfigurationInternal
}
