/*
 * Declares how a platform loads a real-time application from a full path and exposes it through
 * RealTimeApplication.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [ComVisible(false)]
    [Description("IPmControllableRealTimeApplicationSupportingPlatform Interface")]
    public interface IPmControllableRealTimeApplicationSupportingPlatform
    {
        void LoadRealtimeApplication(string ApplicationFullPath);
        IPmControllableRealTimeApplication RealTimeApplication { get; }
    }
}
