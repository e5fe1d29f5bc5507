namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using torneTec.PlatformManagement.Automation.Internal;

  /// <summary>
  /// Interface to the general settings for a XCP on FlexRay communication. More information: <see href="~/EH_IPmXCPonFlexRayGeneralSettings_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is returned by the <see cref="IPmXCPonFlexRayPlatform" /> interface's <see
  /// href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPlatform.GeneralSettings" />
  /// property:
  ///
  /// ```cs
  /// // Area: Configures page handling
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonFlexRayGeneralSettings
  {
    #region Properties

    /// <summary>
    /// Specifies or returns whether confirmation of page switching is activated.
    /// </summary>
    /// <value>
    /// <c>true</c> if page switching is to be confirmed, otherwise <c>false</c>.
    /// </value>
    [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
    bool ConfirmAutomaticPageSwitch { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns whether page consistency verification is activated.
    /// </summary>
    /// <value>
    /// <c>true</c> if page consistency verification is enabled, otherwise <c>false</c>.
    /// </value>
    [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
    bool VerifyPageConsistency { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns whether the working page or the reference page
    /// should be activated when measurement and calibration begins.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="InitialPageType" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
    InitialPageType InitialPage { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns whether cross-reads from dedicated memory segments in RAM are allowed.
    /// </summary>
    /// <value>
    /// <c>true</c> if cross-reads are to be allowed, otherwise <c>false</c>.
    /// </value>
    [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
    bool CrossRead { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Returns whether the given behavior is supported when online calibration starts.
    /// </summary>
    /// <param name="behavior">The behavior to check.</param>
    /// <returns><c>true</c> if the behavior is supported, otherwise <c>false</c>.</returns>
    [MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
    bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

    /// <summary>
    /// Specifies or returns the behavior when online calibration starts.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="OnlineCalibrationBehavior" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
    OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }

    /// <summary>
    /// Returns whether the given behavior is supported when online calibration resumes.
    /// </summary>
    /// <param name="behavior">The behavior to check.</param>
    /// <returns><c>true</c> if the behavior is supported, otherwise <c>false</c>.</returns>
    [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
    bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

    /// <summary>
    /// Specifies or returns the behavior when online calibration resumes.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="OnlineCalibrationBehavior" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
    OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }

    /// <summary>
    /// Specifies or returns the automatic reconnect behavior.
    /// </summary>
    /// <value>
    /// One of the values of the <see cref="AutomaticReconnectBehavior" /> enumeration.
    /// </value>
    [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
    AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }

    /// <summary>
    /// Specifies or returns whether status information is displayed.
    /// </summary>
    /// <value>
    /// <c>true</c> if status information is displayed, otherwise <c>false</c>.
    /// </value>
    [MethodOrigin(typeof(Internal.IPmDisplayStatusInformationSupportingPlatform))]
    bool DisplayStatusInformation { get; set; }

    #endregion
  }
}
