/*
 * Loads a real-time application from a full path, stops it, and exposes the loaded application.
 * The MABX and multiprocessor platform attributes list it as a base.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmRealTimeApplicationSupportingPlatform Interface
    /// </summary>
    [Description("IPmRealTimeApplicationSupportingPlatform Interface")]
    [ComVisible(false)]
    public interface IPmRealTimeApplicationSupportingPlatform
    {
        /// <summary>
        /// The declaration does not say what RealTimeApplication returns before a load or after
        /// StopRTP.
        /// </summary>
        void LoadRealtimeApplication(string ApplicationFullPath);
        void StopRTP();
        IPmRealTimeApplication RealTimeApplication { get; }
    }
}
