using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmFlexRayInterfaceSelection, which groups automatic assignment, the chosen
    /// controller and the vendor list.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayInterfaceSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceSelectionInternal
    {
        /// <summary>
        /// The only writable member here; the selection is switched between automatic and explicit
        /// through it.
        /// </summary>
        bool AutomaticAssignment
        {
            [Description("")]
            get;
            set;
        } // end of Property AutomaticAssignment

        IPmFlexRaySelectedController SelectedController
        {
            [Description("")]
            get;
        } // end of ReadOnly Property SelectedController

        IPmFlexRayInterfaceVendors Vendors
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendors

        /// <summary>
        /// Offers the controllers that can be chosen; it is separate from the per-vendor interface
        /// lists.
        /// </summary>
        IPmFlexRayControllers AvailableControllers
        {
            [Description("")]
            get;
        } // end of ReadOnly Property AvailableControllers

    } // end of interface IPmFlexRayInterfaceSelectionInternal
}
