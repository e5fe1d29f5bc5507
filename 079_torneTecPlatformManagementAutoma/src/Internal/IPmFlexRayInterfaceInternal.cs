using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmFlexRayInterface, one physical FlexRay interface with its vendor and
    /// controllers.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayInterface", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceInternal
    {
        string Name
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Name

        string SerialNumber
        {
            [Description("")]
            get;
        } // end of ReadOnly Property SerialNumber

        IPmFlexRayInterfaceVendor Vendor
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendor

        /// <summary>
        /// The controllers belonging to this interface; it is read-only, so callers cannot replace
        /// it.
        /// </summary>
        IPmFlexRayControllers Controllers
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Controllers

    } // end of interface IPmFlexRayInterfaceInternal
}
