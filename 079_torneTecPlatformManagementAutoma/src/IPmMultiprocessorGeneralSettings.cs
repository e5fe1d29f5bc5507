/*
 * Gives COM scripts the multiprocessor platform's start-online-calibration behavior. A Supports
 * check tests a given OnlineCalibrationBehavior value, and the property reads or sets the current
 * one.
 */
using torneTec.Common.Metadata;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the multiprocessor platform's general settings
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMultiprocessorGeneralSettings
    {
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        /// <summary>
        /// Test a value with SupportsStartOnlineCalibrationBehavior before assigning it here. This
        /// interface does not fix how the setter handles a value the check rejects.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get;
            set;
        }
    }
}
