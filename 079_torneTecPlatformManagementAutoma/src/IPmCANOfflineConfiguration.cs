/*
 * The dispatch-only COM view of an offline CAN channel configuration. A single Select call sets a
 * user identifier and a controller index together, and three read-only properties report the
 * vendor, the identifier and the index.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCANOfflineConfiguration interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANOfflineConfiguration
    {
        /// <summary>
        /// UserIdentifier and ControllerIndex have no setters, so this is the only member here that
        /// sets them, and it always sets both in one call.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANOfflineConfigurationInternal))]
        void Select(
            string UserIdentifier, 
            int ControllerIndex);

        /// <summary>
        /// Select has no vendor parameter, so the vendor is not chosen directly through this
        /// interface.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANOfflineConfigurationInternal))]
        torneTec.PlatformManagement.Automation.IPmCANInterfaceVendor Vendor
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANOfflineConfigurationInternal))]
        string UserIdentifier
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANOfflineConfigurationInternal))]
        int ControllerIndex
        {
            [Description("")]
            get;
        }
    }
}
