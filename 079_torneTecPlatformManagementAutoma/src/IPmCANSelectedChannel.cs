/*
 * Presents a selected CAN channel over dispatch-only COM as a read-only pair: the channel itself
 * and the offline configuration that goes with it.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCANSelectedChannel interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANSelectedChannel
    {
        /// <summary>
        /// Returns an IPmCANOfflineConfiguration, whose Select sets the identifier and the
        /// controller index.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSelectedChannelInternal))]
        torneTec.PlatformManagement.Automation.IPmCANOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// There is no setter, so the channel cannot be swapped through this interface.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSelectedChannelInternal))]
        torneTec.PlatformManagement.Automation.IPmCANChannel Channel
        {
            [Description("")]
            get;
        }
    }
}
