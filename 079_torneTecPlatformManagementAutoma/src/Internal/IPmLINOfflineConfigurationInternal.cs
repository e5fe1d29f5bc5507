using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Read-only properties that change only through Select.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINOfflineConfiguration", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINOfflineConfigurationInternal
    {
        IPmLINInterfaceVendor Vendor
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
        /// Sets the identifier and the controller index together, like the FlexRay form.
        /// </summary>
        [Description("")]
        void Select(string UserIdentifier, int ControllerIndex);

    } // end of interface IPmLINOfflineConfigurationInternal
}
