using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents a buffer used within a FlexRay cycle for XCP data transmission.
    /// Provides access to properties describing the buffer's characteristics such as slot identifier, offset, cycle repetition, channel, and length.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayBuffer", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayBufferInternal
    {
        /// <summary>
        /// Slot identifier of the buffer.
        /// </summary>
        IPmXCPonFlexRaySlotID SlotIdentifier { [Description("")] get; }

        /// <summary>
        /// Offset used within a FlexRay cycle.
        /// </summary>
        IPmXCPonFlexRayOffset Offset { [Description("")] get; }

        /// <summary>
        /// Repetition cycle of the FlexRay cycle.
        /// </summary>
        IPmXCPonFlexRayCycleRepetition CycleRepetition { [Description("")] get; }

        /// <summary>
        /// Channel within the FlexRay cycle.
        /// </summary>
        IPmXCPonFlexRayChannel Channel { [Description("")] get; }

        /// <summary>
        /// Length of the buffer.
        /// </summary>
        IPmXCPonFlexRayLength Length { [Description("")] get; }
    }
}
