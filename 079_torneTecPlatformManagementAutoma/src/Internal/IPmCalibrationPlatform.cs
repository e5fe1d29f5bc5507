/*
 * Declares two read-only calibration states, current and proposed, and hides the interface from
 * COM through ComVisible(false).
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [ComVisible(false)]
    [Description("IPmCalibrationPlatform Interface")]
    public interface IPmCalibrationPlatform
    {
        PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }
        PlatformProposedCalibrationState ProposedCalibrationState { [Description("TODO: Add scripting description here.")] get; }
    }
}
