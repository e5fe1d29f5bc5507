/*
 * Describes one FlexRay pool buffer for scripting clients through a dispatch-only COM interface.
 * Two scalar members can be read and written. The buffer's slot, offset, cycle repetition, channel
 * and length are exposed as separate sub-objects with their own members.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayPoolBuffer
    {
        /// <summary>
        /// Only BufferIdentifier and DAQ can be assigned here. Any integer reaches the
        /// implementation unchecked at this level.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBufferInternal))]
        int BufferIdentifier
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBufferInternal))]
        FlexRayPacketAssignmentType DAQ
        {
            [Description("")]
            get;
            set;
        }
        /// <summary>
        /// The remaining getters return sub-objects, so edits go through the returned object. For
        /// example, IPmXCPonFlexRaySlotID offers settable Value and Type members.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
        IPmXCPonFlexRaySlotID SlotIdentifier
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
        IPmXCPonFlexRayOffset Offset
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
        IPmXCPonFlexRayCycleRepetition CycleRepetition
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
        IPmXCPonFlexRayChannel Channel
        {
            [Description("")]
            get;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
        IPmXCPonFlexRayLength Length
        {
            [Description("")]
            get;
        }
    }
}
