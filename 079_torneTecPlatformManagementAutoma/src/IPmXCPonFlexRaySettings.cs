/*
 * Groups the XCP-specific FlexRay settings behind a dispatch-only COM interface. Cluster and
 * master node selections are read-only strings, and the initial command and response or error
 * buffers are getter-only sub-objects. Four scalars can be both read and written. PoolBuffers
 * gives access to the editable buffer collection described by IPmXCPonFlexRayPoolBuffers.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRaySettings
    {
        /// <summary>
        /// Both selections are get-only, so a script can inspect the chosen cluster and master node
        /// but cannot change them through this interface.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        string SelectedClusterIdentifier
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        string SelectedMasterControllerNode
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        IPmXCPonFlexRayInitialCMDBuffer InitialCMDBuffer
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        IPmXCPonFlexRayInitialRES_ERRBuffer InitialRES_ERRBuffer
        {
            [Description("")]
            get;
        }
        /// <summary>
        /// T1_FLX and NAX are plain settable integers. No range is enforced at this interface, so
        /// any validation has to happen in the implementation.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        int T1_FLX
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        int NAX
        {
            [Description("")]
            get;
            set;
        }
        /// <summary>
        /// HeaderType and PacketAlignment are enum-valued, and late-bound callers assign them as
        /// integers.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        FlexRayHeaderType HeaderType
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        FlexRayPacketAlignment PacketAlignment
        {
            [Description("")]
            get;
            set;
        }
        /// <summary>
        /// The pool buffer collection is returned as a live object rather than a copy-by-value
        /// array, so a script adds and removes buffers on it directly.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRaySettingsInternal))]
        IPmXCPonFlexRayPoolBuffers PoolBuffers
        {
            [Description("")]
            get;
        }
    }
}
