namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using torneTec.PlatformManagement.Automation.Internal;
  using System;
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
  /// In this interface, the term "<b>initial buffer</b>" means the auxiliary buffer meant for a connection
  /// between the platform and the ECU or ASAP2 tool to synchronize these applications' packet counters during
  /// the connection. (The term "initial response/error (RES_ERR) buffer" [of prior XCP slave blockset
  /// versions] has become obsolescent in the XCPonFlexRay Slave Blockset.)
  /// </para>
  /// <para>
  /// Within the scripting API, this interface is returned by the <see cref="IPmXCPonFlexRayPlatform" /> interface's
  /// <see href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPlatform.BufferMapping" /> property:
  ///
  /// ```cs
  /// // Area: Creates an XCP on FlexRay platform buffer
  /// ```
  /// </para>
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayBuffer
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the frame, in FlexRay terms — called a "slot ID" in this API — to which the buffer is mapped in a @Bus schedule.
    /// </summary>
    /// <value>A FlexRay slot ID.</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the bus access settings for a buffer
    /// // Area: Gets and if necessary sets the bus access settings for an initial buffer
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRaySlotID SlotIdentifier { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the offset of the frame, in FlexRay terms — called a "slot ID" in this API — to which the buffer is mapped in a @Bus schedule.
    /// </summary>
    /// <value>
    /// An FlexRay offset.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the bus access settings for a buffer
    /// // Area: Gets and if necessary sets the bus access settings for an initial buffer
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayOffset Offset { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the cycle repetition count of the buffer.
    /// </summary>
    /// <value>
    /// A cycle repetition instance.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the bus access settings for a buffer
    /// // Area: Gets and if necessary sets the bus access settings for an initial buffer
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayCycleRepetition CycleRepetition { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the channel to be used for communication via the buffer.
    /// </summary>
    /// <value>
    /// A FlexRay channel instance for this buffer.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the bus access settings for a buffer
    /// // Area: Gets and if necessary sets the bus access settings for an initial buffer
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayChannel Channel { [Description("")] get; }

    /// <summary>
    /// Specifies or returns the length of the frame, in FlexRay terms — called a "slot ID" in this API — to which the buffer is mapped in a @Bus schedule.
    /// </summary>
    /// <value>
    /// A FlexRay length.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the bus access settings for a buffer
    /// // Area: Gets and if necessary sets the bus access settings for an initial buffer
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonFlexRayBufferInternal))]
    IPmXCPonFlexRayLength Length { [Description("")] get; }

    #endregion
  }

  /// <summary>
  /// Interface to an XCPonFlexRay channel value. More information: <see href="~/EH_IPmXCPonFlexRayBuffer_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is typically used as follows:
  /// 
  /// ```cs
  /// // Area: Gets and if necessary sets the channel
  /// // Area: Gets and if necessary sets the channel
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayChannel
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the channel value.
    /// </summary>
    /// <value>
    /// The channel, a <see cref="FlexRayChannel" /> property instance.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayChannelInternal))]
    FlexRayChannel Value { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the channel's value type.
    /// </summary>
    /// <value>
    /// The value type.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayChannelInternal))]
    FlexRayLPDUItemType Type { [Description("")] get; [Description("")] set; }

    #endregion
  }

  /// <summary>
  /// Interface to an XCP on FlexRay cycle repetition value. More information: <see href="~/EH_IPmXCPonFlexRayBuffer_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is typically used as follows:
  /// 
  /// ```cs
  /// // Area: Gets and if necessary sets the offset, cycle repetition, length or channel for a buffer
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayCycleRepetition
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the repetition count value.
    /// </summary>
    /// <value>
    /// The repetition count, a <see cref="FlexRayCycleRepetitionCount" /> instance.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayCycleRepetitionInternal))]
    FlexRayCycleRepetitionCount Value { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the cycle repetition's value type.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="FlexRayLPDUItemType" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayCycleRepetitionInternal))]
    FlexRayLPDUItemType Type { [Description("")] get; [Description("")] set; }

    #endregion
  }
}
