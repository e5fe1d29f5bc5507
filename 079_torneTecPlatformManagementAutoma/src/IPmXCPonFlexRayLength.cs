namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using torneTec.PlatformManagement.Automation.Internal;

  /// <summary>
  /// The interface used to configure FlexRay packet length assignment to a buffer. More information: <see href="~/EH_IPmXCPonFlexRayBuffer_Methods.htm" />.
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
  public interface IPmXCPonFlexRayLength
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the buffer's DAQ packet length.
    /// </summary>
    /// <value>
    /// The length, as an integer value.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayLengthInternal))]
    int Value { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the buffer's DAQ packet length assignment, where:
    /// 
    /// * subvalue: The buffer's DAQ packet length is assigned with a sub-value.
    /// 
    /// * subvalue name: The buffer's DAQ packet length is assigned with a <see href="https://www.asam.net/index.php?eID=dumpFile&t=f&f=3498&token=d2153e634ac9efb5fbfbd480bfa85e591bf1f588#page=46">sub-value name</see>.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="FlexRayLPDUItemType" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayLengthInternal))]
    FlexRayLPDUItemType Type { [Description("")] get; [Description("")] set; }

    #endregion
  }
}
