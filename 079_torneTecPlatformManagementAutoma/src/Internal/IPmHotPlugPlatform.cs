using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmHotPlugPlatform Interface
    /// </summary>
    [Description("IPmHotPlugPlatform Interface"), ComVisible(false)]
    public interface IPmHotPlugPlatform
    {
        /// <summary>
        /// Returns the platform's plug state
        /// </summary>
        PlugState PlugState { [Description("Returns the platform's plug state")] get; }

    } // end of interface IPmHotPlugPlatform
}
