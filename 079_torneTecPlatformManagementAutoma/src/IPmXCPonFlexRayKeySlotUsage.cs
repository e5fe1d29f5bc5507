namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using torneTec.PlatformManagement.Automation.Internal;

  /// <summary>
  /// Interface to frame (slot ID) usage key configuration for a FlexRay bus (@Bus communication). More information: <see href="~/EH_IPmXCPonFlexRayKeySlotUsage_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// <para>
  /// A <b>frame</b> in the communication protocol translates in FlexRay terms to a <b>slot ID</b>.
  /// </para>
  /// <para>
  /// Within the scripting API, this interface is reachable via the <see cref="IPmXCPonFlexRayPlatform" /> interface's 
  /// <see href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPlatform.KeySlotUsage" /> property:
  ///
  /// ```cs
  /// // Area: Accesses key slot information
  /// ```
  /// </para>
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayKeySlotUsage
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the FlexRay cluster's usage of key slots.
    /// </summary>
    /// <value>Either <see cref="FlexRayKeySlotUsageType.SINGLE_KEY_SLOT" /> or <see cref="FlexRayKeySlotUsageType.TWO_KEY_SLOTS" />.</value>
    [MethodOrigin(typeof(IPmXCPonFlexRayKeySlotUsageInternal))]
    FlexRayKeySlotUsageType Type { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the identifier of the cluster's sync frame.
    /// </summary>
    /// <value>An integer value, or 0 if no identifier has been entered yet.</value>
    [MethodOrigin(typeof(IPmXCPonFlexRayKeySlotUsageInternal))]
    int SlotIdentifier { [Description("")] get; [Description("")] set; }

    #endregion
  }
}
