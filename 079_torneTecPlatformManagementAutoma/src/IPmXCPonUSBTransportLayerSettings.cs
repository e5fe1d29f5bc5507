/*
 * Groups the adjustable transport-layer values of XCP on USB for COM dispatch clients. They are
 * buffer sizes and counts as plain ints, a thread priority enum, a timestamp interpolation switch,
 * and two nested settings objects.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBTransportLayerSettings
    {
        /// <summary>
        /// The three size and count properties are plain ints. Nothing in their type rules out zero
        /// or negative values.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        int MaximumDriverTransferSize { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        int MessageBufferSize { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        int NumberOfTransportBuffers { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        XCPThreadPriority CommunicationThreadPriority { [Description("")] get; set; }

        /// <summary>
        /// CounterSettings and TransportLayerLogging are get-only, so a client cannot swap either
        /// object for another.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        IPmXCPonUSBCounterSettings CounterSettings { [Description("")] get; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        bool InterpolateTimeStampValues { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBTransportLayerSettingsInternal))]
        IPmCalibrationPlatformTransportLayerLogging TransportLayerLogging { [Description("")] get; }
    }
}
