namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using torneTec.PlatformManagement.Automation.Internal;

  /// <summary>
  /// Interface to specify a FlexRay offset. More information: <see href="~/EH_IPmXCPonFlexRayBuffer_Methods.htm" />.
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
  public interface IPmXCPonFlexRayOffset
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the FlexRay offset value.
    /// </summary>
    /// <value>
    /// The offset, as an integer value.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayOffsetInternal))]
    int Value { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the offset's value type, wherein the value is either a subvalue
    /// or a sub-value name (as strings: SUBVALUE|SUBVALUE_NAME). A sub-value for the offset is a <see href="https://www.asam.net/index.php?eID=dumpFile&t=f&f=3498&token=d2153e634ac9efb5fbfbd480bfa85e591bf1f588#page=46">DAQ sub-value name</see>.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="FlexRayLPDUItemType" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonFlexRayOffsetInternal))]
    FlexRayLPDUItemType Type { [Description("")] get; [Description("")] set; }

    #endregion
  }
}
