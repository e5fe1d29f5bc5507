using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Transport-layer specific settings for the XCP on USB protocol.
    /// This interface provides properties to configure the behavior of the transport layer,
    /// including buffer sizes, thread priorities, communication counters, timestamp interpolation,
    /// and transport-layer logging.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonUSBTransportLayerSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBTransportLayerSettingsInternal
    {
        /// <summary>
        /// This value sets the size of the transfer buffer to be used by the USB driver.
        /// </summary>
        int MaximumDriverTransferSize { [Description("")] get; set; }

        /// <summary>
        /// Size of message buffer for the XCP protocol.
        /// </summary>
        int MessageBufferSize { [Description("")] get; set; }

        /// <summary>
        /// Number of AsyncTransfer buffers
        /// </summary>
        int NumberOfTransportBuffers { [Description("")] get; set; }

        /// <summary>
        /// Priority of the XCP background thread to be used for communication
        /// </summary>
        XCPThreadPriority CommunicationThreadPriority { [Description("")] get; set; }

        /// <summary>
        /// XCP on USB specific settings related to communication counters
        /// </summary>
        IPmXCPonUSBCounterSettings CounterSettings { [Description("")] get; }

        /// <summary>
        /// Interpolation of timestamp values
        /// </summary>
        bool InterpolateTimeStampValues { [Description("")] get; set; }

        /// <summary>
        /// Transport layer logging
        /// </summary>
        IPmCalibrationPlatformTransportLayerLogging TransportLayerLogging { [Description("")] get; }
    }
}
