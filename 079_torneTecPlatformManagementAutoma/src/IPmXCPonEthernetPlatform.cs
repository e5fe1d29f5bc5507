namespace torneTec.PlatformManagement.Automation
{
  using torneTec.Common.Types.InterfaceGenerator;
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using torneTec.PlatformManagement.Automation.Internal;

  /// <summary>
  /// Interface to the XCP on Ethernet platform integration. More information: <see href="~/EH_IPmXCPonEthernetPlatform_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is returned by the <see cref="IPmCalibrationPlatform" /> interface's <see
  /// href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmCalibrationPlatform.XCPonEthernetPlatform" />
  /// property:
  ///
  /// ```cs
  /// // Area: Creates the XCP on Ethernet platform object for a calibration platform, see also references for IPmCalibrationPlatform
  ///
  /// // Area: Accesses the XCP on Ethernet platform object(s) for a calibration platform
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonEthernetPlatform
  {
    #region Properties

    /// <summary>
    /// Returns an object that gives access to the network adapter selection for XCP on Ethernet communication.
    /// </summary>
    /// <value>
    /// The object for network adapter selection. The selection is accessible via the interface 
    /// <see cref="IPmNetworkAdapterSelection" />.
    /// </value>
    [ MethodOrigin(typeof(IPmXCPonEthernetPlatformInternal)) ]
    IPmNetworkAdapterSelection NetworkAdapterSelection { [Description("")] get; }

    /// <summary>
    /// Returns an object that gives access to the low-level settings for XCP on Ethernet communication.
    /// </summary>
    /// <value>
    /// The object for Ethernet settings. The Ethernet settings are accessible via the interface 
    /// <see cref="IPmEthernetSettings" />.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Accesses the Ethernet settings for platform "Platform1"
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetPlatformInternal))]
    IPmEthernetSettings EthernetSettings { [Description("")] get; }

    /// <summary>
    /// Returns an object that gives access to the high-level settings for XCP on Ethernet communication.
    /// </summary>
    /// <value>
    /// The object for XCP on Ethernet communication settings. The XCP on Ethernet communication settings 
    /// are accessible via the interface <see cref="IPmXCPonEthernetSettings" />.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Accesses the high-level XCP on Ethernet communication settings for platform "XCPEthPlatform1"
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetPlatformInternal))]
    IPmXCPonEthernetSettings XCPonEthernetSettings { [Description("")] get; }

    /// <summary>
    /// Returns an object that gives access to the protocol-layer settings for ETK-like XCP on Ethernet communication.
    /// </summary>
    /// <value>
    /// The object for ETK-like XCP protocol-layer settings. The settings are accessible via the interface 
    /// <see cref="IPmXCPSettings" />.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonEthernetPlatformInternal))]
    IPmXCPSettings XCPSettings { [Description("")] get; }

    /// <summary>
    /// Returns an object that gives access to the transport-layer settings for ETK-like XCP on Ethernet communication.
    /// </summary>
    /// <value>
    /// The object for transport-layer settings. The transport-layer settings are accessible via the interface 
    /// <see cref="IPmXCPonEthernetTransportLayerSettings" />.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonEthernetPlatformInternal))]
    IPmXCPonEthernetTransportLayerSettings XCPonEthernetTransportLayerSettings { [Description("")] get; }

    /// <summary>
    /// Returns an object that gives access to the general ETK-like XCP on Ethernet communication settings.
    /// </summary>
    /// <value>
    /// The object for general ETK-like XCP on Ethernet communication settings. The settings are accessible via the interface 
    /// <see cref="IPmXCPonEthernetGeneralSettings" />.
    /// </value>
    [MethodOrigin(typeof(IPmXCPonEthernetPlatformInternal))]
    IPmXCPonEthernetGeneralSettings GeneralSettings { [Description("")] get; }

    #endregion

    #region Platform members

    /// <summary>
    /// Returns the path to the ECU image file.
    /// </summary>
    /// <value>The full path of the ECU image file, as a string.</value>
    [MethodOrigin(typeof(Internal.IPmImageSupportingPlatform))]
    string ECUImageFullPath { [Description("Gets the path to the ECU image file")] get; }

    /// <summary>
    /// Connects the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    [Description("")]
    void Connect();

    /// <summary>
    /// Disconnects the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    [Description("")]
    void Disconnect();

    /// <summary>
    /// Returns the name of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    string Name { [Description("")] get; }

    /// <summary>
    /// Returns the display name of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    string DisplayName { [Description("")] get; }

    /// <summary>
    /// Returns the connection state of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    ConnectionState ConnectionState { [Description("")] get; }

    /// <summary>
    /// Returns the capabilities of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    Capabilities Capabilities { [Description("")] get; }

    /// <summary>
    /// Returns the type of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmBasePlatform))]
    PlatformType Type { [Description("")] get; }

    /// <summary>
    /// Returns the calibration state of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmCalibrationPlatform))]
    PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }

    /// <summary>
    /// Returns the proposed calibration state of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmCalibrationPlatform))]
    PlatformProposedCalibrationState ProposedCalibrationState { [Description("TODO: Add scripting description here.")] get; }

    /// <summary>
    /// Returns the plug state of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmHotPlugPlatform))]
    PlugState PlugState { [Description("Returns the platform's plug state")] get; }

    /// <summary>
    /// Returns the measurement state of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmMeasurementPlatform))]
    MeasurementState MeasurementState { [Description("")] get; }

    /// <summary>
    /// Returns the memory segments of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmMemorySegmentSupportingPlatform))]
    IPmMemorySegments MemorySegments { [Description("")] get; }

    /// <summary>
    /// Returns the variable descriptions of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmVariableDescriptionSupportingPlatform))]
    object VariableDescriptions { [Description("")] get; }

    /// <summary>
    /// Returns the active variable description of the platform.
    /// </summary>
    [MethodOrigin(typeof(Internal.IPmVariableDescriptionSupportingPlatform))]
    object ActiveVariableDescription { [Description("")] get; }

    /// <summary>
    /// Returns the EPK read from the ECU.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    string EPK_ECU { [Description("")] get; }

    /// <summary>
    /// Returns the page concept of the ECU.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    PageConcept PageConcept { [Description("")] get; }

    /// <summary>
    /// Returns the XCP slave identifications.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    IPmXCPSlaveIdentifications SlaveIdentification { [Description("")] get; }

    /// <summary>
    /// Returns the transport-layer version of the ECU.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    string TransportLayerVersion { [Description("")] get; }

    /// <summary>
    /// Returns the XCP session states.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    IPmXCPSessionStates SessionStates { [Description("")] get; }

    /// <summary>
    /// Returns the XCP resource protection states.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    IPmXCPResourceProtectionStates ResourceProtectionStates { [Description("")] get; }

    /// <summary>
    /// Returns the XCP resources.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPECUInformationInternal))]
    IPmXCPResources Resources { [Description("")] get; }

    /// <summary>
    /// Returns the EPK of the ECU image.
    /// </summary>
    [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
    string EPK_Image { [Description("")] get; }

    /// <summary>
    /// Returns the EPK of the A2L file.
    /// </summary>
    [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
    string EPK_A2L { [Description("")] get; }

    /// <summary>
    /// Activates data page freezing on the ECU.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPMethodsInternal))]
    [Description("")]
    void ActivateDataPageFreezing();

    /// <summary>
    /// Prepares the ECU for a quick start.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPMethodsInternal))]
    [Description("")]
    void PrepareECUForQuickStart();

    /// <summary>
    /// Clears the quick start configuration.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPMethodsInternal))]
    [Description("")]
    void ClearQuickStartConfiguration();

    /// <summary>
    /// Copies the working page to the reference page.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPMethodsInternal))]
    [Description("")]
    void CopyWorkingPageToReferencePage();

    /// <summary>
    /// Copies the reference page to the working page.
    /// </summary>
    [MethodOrigin(typeof(IPmXCPMethodsInternal))]
    [Description("")]
    void CopyReferencePageToWorkingPage();

    #endregion
  }

  #region Before Legacy V - IPmXCPonEthernetSettings

  /// <summary>
  /// Interface to high-level settings for ETK-like XCP on Ethernet communication. More information: <see href="~/EH_IPmXCPonEthernetSettings_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is returned by the <see cref="IPmXCPonEthernetPlatform" /> interface's <see
  /// href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonEthernetPlatform.XCPonEthernetSettings" />
  /// property:
  ///
  /// ```cs
  /// // Area: Accesses the Ethernet settings for platform "Platform4"
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonEthernetSettings
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the IP address of the ECU for communication
    /// via XCP on Ethernet.
    /// </summary>
    /// <value>IP address of the ECU as a string in the form "A.B.C.D" (e.g. "192.168.101.24").</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the IP address and port settings 
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetSettingsInternal))]
    string ECUIPAddress { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the port for communication between the ETK
    /// and the ECU.
    /// </summary>
    /// <value>Port number to use, as an integer value.</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the IP address and port settings 
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetSettingsInternal))]
    int ECUPort { [Description("")] get; [Description("")] set; }

    #endregion
  }

  #endregion

  #region Since Legacy V - IPmXCPonEthernetTransportLayerSettings

  /// <summary>
  /// Interface to transport-layer settings for ETK-like XCP on Ethernet communication. More information: <see href="~/EH_IPmXCPonEthernetTransportLayerSettings_Methods.htm" />.
  /// </summary>
  /// <remarks>
  /// Within the scripting API, this interface is returned by the <see cref="IPmXCPonEthernetPlatform" /> interface's <see
  /// href="@PlatformManagement.Automation!torneTec.PlatformManagement.Automation.IPmXCPonEthernetPlatform.XCPonEthernetTransportLayerSettings" />
  /// property:
  ///
  /// ```cs
  /// // Area: Accesses the transport-layer settings for platform "Platform4"
  /// ```
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmXCPonEthernetTransportLayerSettings
  {
    #region Properties

    /// <summary>
    /// Specifies or returns the size of the receive buffer for the LAN adapter
    /// in Windows.
    /// </summary>
    /// <value>Receive buffer size in bytes, as an integer value.</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the TL settings
    /// // Area: Gets and if necessary sets the TL settings
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    int EthernetReceiveBufferSize { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the size of the send buffer for the LAN adapter
    /// in Windows.
    /// </summary>
    /// <value>Send buffer size in bytes, as an integer value.</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the TL settings
    /// // Area: Gets and if necessary sets the TL settings
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    int EthernetSendBufferSize { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the size of the buffer for streaming measurement or 
    /// calibration data between the ETK and the software.
    /// </summary>
    /// <value>Buffer size in bytes, as an integer value.</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the TL settings
    /// // Area: Gets and if necessary sets the TL settings
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    int MessageBufferSize { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Specifies or returns the priority of the low-level sending and receiving
    /// processes.
    /// </summary>
    /// <value>Communication thread priority, as an enumeration value of type <see cref="XCPThreadPriority" />.</value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the thread priority 
    /// // Area: Gets and if necessary sets the TL settings
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    XCPThreadPriority CommunicationThreadPriority { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Returns an object giving access to the XCP packet counter settings. These settings are used when an ETK
    /// is included in a communication.
    /// </summary>
    /// <value>
    /// The object for XCP packet counter settings. The XCP packet counter settings are accessible via the interface 
    /// <see cref="IPmXCPonEthernetCounterSettings" />.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Accesses the transport-layer settings for platform "Platform1"
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    IPmXCPonEthernetCounterSettings CounterSettings { [Description("")] get; }

    /// <summary>
    /// Specifies or returns whether linear interpolation is performed if the time
    /// stamp supplied by the ECU equals zero.
    /// </summary>
    /// <value>
    /// <c>True</c> if linear interpolation is performed if the time stamp supplied by
    /// the ECU equals zero, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Gets and if necessary sets the TL settings
    /// // Area: Gets and if necessary sets the TL settings
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    bool InterpolateTimeStampValues { [Description("")] get; [Description("")] set; }

    /// <summary>
    /// Returns an object that gives access to the transport-layer logging settings.
    /// </summary>
    /// <value>
    /// The object for TL logging settings. The settings are accessible via the interface
    /// <see cref="IPmCalibrationPlatformTransportLayerLogging" />.
    /// </value>
    /// <remarks>
    /// Within the scripting API, this interface is typically used as follows:
    /// 
    /// ```cs
    /// // Area: Accesses the high-level XCP on Ethernet communication settings for platform "XCPEthPlatform1"
    /// // Area: Gets and sets the transport layer logging settings
    /// ```
    /// </remarks>
    [MethodOrigin(typeof(IPmXCPonEthernetTransportLayerSettingsInternal))]
    IPmCalibrationPlatformTransportLayerLogging TransportLayerLogging { [Description("")] get; }

    #endregion
  }

  #endregion
}
