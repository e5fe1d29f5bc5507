using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsPlatform interface
    //
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsPlatform
    {
        #region IPmBasePlatform

        /// <summary>
        /// Connects the platform. After calling Connect(), the
        /// ConnectionState property changes to ConnectionState.Connecting
        /// and, after a short time, to ConnectionState.Connected. In the
        /// ConnectionState.ConnectedTestRun connection state, the platform is
        /// connected and ready for running tests.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Connect();

        /// <summary>
        /// Disconnects the platform. After calling Disconnect(), the
        /// ConnectionState property changes to ConnectionState.Disconnecting
        /// and, after a short time, to ConnectionState.Disconnected.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmBasePlatform))]
        void Disconnect();

        /// <summary>
        /// Returns the name of the Platform.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }

        /// <summary>
        /// Returns a platform identifier path consisting of the platform
        /// manager name and the platform name. The path is built as follows:
        /// {platform manager name}\{platform name}
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }

        /// <summary>
        /// A platform may have one out of a finite number of connection
        /// states. When changing from one state to another, state-dependent
        /// events are fired.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }

        /// <summary>
        /// Capabilities is read-only; scripts only query what the platform supports.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }

        /// <summary>
        /// Returns the platform type.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }
        #endregion

        #region IPmCalibrationPlatform

        /// <summary>
        /// The calibration state members come from the calibration platform interface named in
        /// MethodOrigin and are read-only for scripts.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }

        /// <summary>
        /// The proposed calibration state is reported separately from the current CalibrationState.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState { [Description("TODO: Add scripting description here.")] get; }
        #endregion

        #region IPmHotPlugPlatform

        /// <summary>
        /// Returns the platform's plug state.
        /// </summary>
        [MethodOrigin(typeof(IPmHotPlugPlatform))]
        PlugState PlugState { [Description("Returns the platform's plug state")] get; }
        #endregion

        #region IPmMeasurementPlatform

        /// <summary>
        /// MeasurementState comes from the measurement platform interface named in MethodOrigin and
        /// is read-only here.
        /// </summary>
        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }
        #endregion
    }
}
