namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using torneTec.PlatformManagement.Automation.Internal;
  using System.ComponentModel;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Interface used to configure a FlexRay (@Bus communication) buffer for ECU connection. More information: <see href="~/EH_IPmXCPonFlexRayBuffer_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// <para>
  /// A <b>buffer</b> is the <see href="https://www.asam.net/index.php?eID=dumpFile&t=f&f=3498&token=d2153e634ac9efb5fbfbd480bfa85e591bf1f588#page=29">ASAM MCD-1 XCP standard's term for a memory block</see>
  /// (called a segment) in a virtual shared
  /// memory (called a page). Buffers can be mapped to ECU memory when
  /// using XCPonFlexRay for communication.
  /// </para>
  /// <para>
  /// In this interface, the term "<b>initial response/error (RES_ERR) buffer</b>" means an auxiliary buffer meant for a connection
  /// between the platform and the ECU or ASAP2 tool to synchronize these applications' packet counters during
  /// the connection. (The forerunner term "initial response/error (RES_ERR) buffer" has become obsolescent
  /// in the XCPonFlexRay Slave Blockset; see <see href="~/HTPMFLXR_Using_the_torneTec_XCP_Blockset_(TargetL.htm" />.)
  /// </para>
  /// <para>
  /// Within the scripting API, this interface is returned by the <see cref="IPmXCPonFlexRayPlatform" /> interface's
  /// <see href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPlatform.InitialResponseErrorBufferMapping" /> property:
  ///
  /// ```cs
  /// // Area: Creates an XCP on FlexRay platform buffer
  /// ```
  /// </para>
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayInitialRES_ERRBuffer
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the packet type for the DAQ packets that are to be received via the buffer.
    /// </summary>
    /// <value>
    /// Either <see cref="FlexRayPacketAssignmentType.STATIC" /> or <see cref="FlexRayPacketAssignmentType.DYNAMIC" />.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayInitialRES_ERRBufferInternal))]
    FlexRayPacketAssignmentType DAQ { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the slot ID (frame) to which the buffer is mapped in a @Bus schedule.
    /// </summary>
    /// <value>
    /// A FlexRay slot ID, accessible via the interface <see cref="IPmXCPonFlexRaySlotID" />.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRaySlotID SlotIdentifier { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the offset of the frame, in FlexRay terms, to which the buffer is mapped in a @Bus schedule.
    /// </summary>
    /// <value>
    /// An XCPonFlexRay offset value instance.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayOffset Offset { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the cycle repetition count of the buffer.
    /// </summary>
    /// <value>
    /// An XCPonFlexRay cycle repetition value instance.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayCycleRepetition CycleRepetition { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the channel to be used for communication via the buffer.
    /// </summary>
    /// <value>
    /// An XCPonFlexRay channel value instance for this buffer.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayChannel Channel { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the length of the frame, in FlexRay terms, to which the buffer is mapped in a @Bus schedule.
    /// </summary>
    /// <value>
    /// An XCPonFlexRay length value instance.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayLength Length { [Description("")] get; }

    #endregion
  }
}
