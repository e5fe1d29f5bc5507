/*
 * Exposes a multiprocessor platform to COM scripting through one IDispatch interface. Its members
 * are grouped by the interface named in each MethodOrigin attribute: its own general settings,
 * base connection and identity members, calibration and measurement state, and real-time
 * application loading and stopping. Every base, calibration, measurement and real-time member
 * matches IPmMABXPlatform in name, signature and origin. A script that uses only those members can
 * therefore drive either platform kind by late binding.
 */
using torneTec.Common.Metadata;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to a multiProcessing port platform
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMultiProcessorPlatform
    {
        /// <summary>
        /// Returns IPmMultiprocessorGeneralSettings, whose shown members cover only the
        /// start-online-calibration behavior.
        /// </summary>
        [MethodOrigin(typeof(IPmMultiProcessorPlatformInternal))]
        IPmMultiprocessorGeneralSettings GeneralSettings
        {
            get;
        }

        /// <summary>
        /// No arguments and no return value; the outcome is read through ConnectionState or
        /// surfaces as a COM error if the implementation throws.
        /// </summary>
        [Description(""), MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();

        [Description(""), MethodOrigin(typeof(IPmBasePlatform))]
        void Disconnect();

        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Type returns the PlatformType enum that IPmPlatforms.Add also takes. A script holding a
        /// late-bound platform can check its kind here before calling kind-specific members.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }

        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState
        {
            [Description("TODO: Add scripting description here.")]
            get;
        }

        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Real-time control: load from a full path, stop, and read the current application object.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication
        {
            get;
        }
    }
}
