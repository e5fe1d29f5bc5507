/*
 * Holds the XCP-on-FlexRay transport layer options for scripting clients. It offers three
 * read-write scalars (message buffer size, communication thread priority and time stamp
 * interpolation) and two getter-only sub-objects for counter settings and transport layer logging.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayTransportLayerSettings
    {
        /// <summary>
        /// MessageBufferSize accepts any int at this interface, and no bound or unit is enforced
        /// here.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRayTransportLayerSettingsInternal))]
        int MessageBufferSize
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayTransportLayerSettingsInternal))]
        XCPThreadPriority CommunicationThreadPriority
        {
            [Description("")]
            get;
            set;
        }
        /// <summary>
        /// CounterSettings and TransportLayerLogging cannot be replaced, only configured through
        /// the objects they return.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRayTransportLayerSettingsInternal))]
        IPmXCPonFlexRayCounterSettings CounterSettings
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayTransportLayerSettingsInternal))]
        bool InterpolateTimeStampValues
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayTransportLayerSettingsInternal))]
        IPmCalibrationPlatformTransportLayerLogging TransportLayerLogging
        {
            [Description("")]
            get;
        }
    }
}
