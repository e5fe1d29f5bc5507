namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using torneTec.PlatformManagement.Automation.Internal;
  using System.ComponentModel;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Interface to the packet-counter settings of a XCP on FlexRay communication. More information: <see href="~/EH_IPmXCPonFlexRayCounterSettings_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is returned by the <see cref="IPmXCPonFlexRayPlatform" /> interface's <see
  /// href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPlatform.TransportLayerSettings" />
  /// property:
  ///
  /// ```cs
  /// // Area: Configures packet counting validation
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayCounterSettings 
  {
    #region Properties

    /// <summary>
    /// Gets or sets a value to indicate whether validation of the packet
    /// counters is also performed by torneTec systems.
    /// </summary>
    /// <value>
    /// <c>true</c> if also torneTec systems are validating the packet counters, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Configures packet counting validation
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPCounterSettingsInternal))]
    bool PacketCounterValidation { [Description("")] get; [Description("")] set; }

    #endregion
  }
}
