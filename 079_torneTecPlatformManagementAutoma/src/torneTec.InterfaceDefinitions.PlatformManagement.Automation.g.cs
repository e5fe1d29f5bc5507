using System;
using System.Runtime.InteropServices;
using InterfaceGenerator = torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation
{
  /// <summary>
  /// SUMMARY:
  /// The IPmCCPResourceProtectionStates interface gives access to resource protection information for CCP.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPResourceProtectionStates
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the protection state of the CAL resource.
    /// </summary>
    /// <value>The protection state of the CAL resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPResourceProtectionStatesInternal))]
    ECUStateFlag CAL
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the protection state of the DAQ resource.
    /// </summary>
    /// <value>The protection state of the DAQ resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPResourceProtectionStatesInternal))]
    ECUStateFlag DAQ
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the protection state of the PGM resource.
    /// </summary>
    /// <value>The protection state of the PGM resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPResourceProtectionStatesInternal))]
    ECUStateFlag PGM
    {
      [System.ComponentModel.Description("")]
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// The IPmCCPResources interface gives access to resource availability for CCP.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPResources
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the availability state of the CAL resource.
    /// </summary>
    /// <value>The availability state of the CAL resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPResourcesInternal))]
    ECUStateFlag CAL
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the availability state of the DAQ resource.
    /// </summary>
    /// <value>The availability state of the DAQ resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPResourcesInternal))]
    ECUStateFlag DAQ
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the availability state of the PGM resource.
    /// </summary>
    /// <value>The availability state of the PGM resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPResourcesInternal))]
    ECUStateFlag PGM
    {
      [System.ComponentModel.Description("")]
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for determining the seed and key settings for communication via CCP.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPSeedAndKeySettings
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets the file name of the library for CAL resource seed and key calculation.
    /// </summary>
    /// <value>The file name of the CAL seed and key DLL.</value>
    /// <exception cref="System.ArgumentNullException">Thrown when value is null or empty.</exception>
    /// <exception cref="System.ArgumentException">Thrown when value doesn't exist at the specified path.</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSeedAndKeySettingsInternal))]
    string SeedAndKeyCALDLLFullPath
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the file name of the library for DAQ resource seed and key calculation.
    /// </summary>
    /// <value>The file name of the DAQ seed and key DLL.</value>
    /// <exception cref="System.ArgumentNullException">Thrown when value is null or empty.</exception>
    /// <exception cref="System.ArgumentException">Thrown when value doesn't exist at the specified path.</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSeedAndKeySettingsInternal))]
    string SeedAndKeyDAQDLLFullPath
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the file name of the library for PGM resource seed and key calculation.
    /// </summary>
    /// <value>The file name of the PGM seed and key DLL.</value>
    /// <exception cref="System.ArgumentNullException">Thrown when value is null or empty.</exception>
    /// <exception cref="System.ArgumentException">Thrown when value doesn't exist at the specified path.</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSeedAndKeySettingsInternal))]
    string SeedAndKeyPGMDLLFullPath
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// The IPmCCPSessionStates interface gives access to session state information for CCP communication.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPSessionStates
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the communication state of the CAL resource.
    /// </summary>
    /// <value>The communication state of the CAL resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSessionStatesInternal))]
    ECUStateFlag CAL
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the communication state of the DAQ resource.
    /// </summary>
    /// <value>The communication state of the DAQ resource.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSessionStatesInternal))]
    ECUStateFlag DAQ
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the communication state of the 'RESUME' action.
    /// </summary>
    /// <value>The communication state of the 'RESUME' action.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSessionStatesInternal))]
    ECUStateFlag RESUME
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the communication state of the 'STORE' action.
    /// </summary>
    /// <value>The communication state of the 'STORE' action.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSessionStatesInternal))]
    ECUStateFlag STORE
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the communication state of the 'RUN' action.
    /// </summary>
    /// <value>The communication state of the 'RUN' action.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSessionStatesInternal))]
    ECUStateFlag RUN
    {
      [System.ComponentModel.Description("")]
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// The IPmCCPSettings interface gives access to the CCP settings for Calibration Platforms.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPSettings
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the currently used CCP specification version.
    /// </summary>
    /// <value>The used CCP specification version.</value>
    /// <remarks>
    /// The version of the CCP specification used is set to 2.1 by default.
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    string CCPVersion
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the CAN identifier used to communicate from the ECU to the Calibration Platform.
    /// </summary>
    /// <value>CAN identifier for communication direction ECU -> Calibration Platform.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    IPmCANIdentifier MasterIdentifier
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the CAN identifier used to communicate from the Calibration Platform to the ECU.
    /// </summary>
    /// <value>CAN identifier for communication direction Calibration Platform -> ECU.</value>
    /// <remarks>
    /// The CCP specification allows only extended CAN identifiers with a value range of 0x18DA0000 .. 0x18DAFFFF.
    /// <br />
    /// The value range can be configured with ConfigurationDesk.
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    IPmCANIdentifier SlaveIdentifier
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the station address of the ECU.
    /// </summary>
    /// <value>The address of the ECU in the target system.</value>
    /// <remarks>
    /// The address of the ECU must be unique in your system.
    ///           It is recommended to set the address via an ASAM-MCD 2 XCP platform file. Since CCP doesn't support setting the address in an ASAM-MCD 2 XCP platform file,
    ///           the default address 0 is always set. Manually modifying the address via ConfigurationDesk is not allowed regardless of whether an ASAM-MCD 2 XCP platform file is used or not.
    ///           The address can only be set using the scripting interface.
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    int StationAddress
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the parameters for checksum calculation.
    /// </summary>
    /// <value>The parameters for checksum calculation.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    IPmCCPChecksumCalculation ChecksumCalculation
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the seed and key settings.
    /// </summary>
    /// <value>The seed and key settings.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    IPmCCPSeedAndKeySettings SeedAndKeySettings
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets whether to read settings from the ECU without user interaction or display login dialog box.
    /// </summary>
    /// <value><b>true</b> if settings should be read from the ECU without user interaction; otherwise <b>false</b>.</value>
    /// <remarks>
    /// Settings to read from the ECU:
    /// <ul>
    /// <li>Station address</li>
    /// <li>Seed and key function</li>
    /// <li>Seed and key approach</li>
    /// <li>CCP APIs</li>
    /// </ul>
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    bool QuickStart
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the advanced settings of this protocol.
    /// </summary>
    /// <value>The advanced settings of this protocol.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsInternal))]
    IPmCCPSettingsAdvanced Advanced
    {
      [System.ComponentModel.Description("")]
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the advanced settings of CCP communication protocol on a Calibration Platform.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPSettingsAdvanced
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the timeout settings.
    /// </summary>
    /// <value>The timeout settings.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    IPmCCPTimeoutSettings TimeoutSettings
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the configuration setting for the segmentation of the calibration data that is managed by this protocol.
    /// </summary>
    /// <value>The configuration setting for the segmentation of the calibration data.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    IPmCCPPageConcept PageConcept
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the byte order for multi-byte service parameters in CCP.
    /// </summary>
    /// <value>The byte order for multi-byte service parameters in CCP.</value>
    /// <remarks>
    /// Using byte order "Motorola" is an optional feature in the CCP standard. However, all ECUs shall support At least the "Intel" byte order.
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    ByteOrder ServiceByteOrder
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether the protocol instance starts reading the protocol settings from the ECU during the online calibration startup.
    /// </summary>
    /// <value>
    /// <c>true</c> if the protocol instance starts reading the protocol settings from the ECU during the online calibration startup; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    bool ReadCCPSettingsFromECU
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether the status of the connection to the ECU is detected cyclic.
    /// </summary>
    /// <value>
    /// <c>true</c> if the status of the connection to the ECU is detected cyclically; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    bool CyclicStatusDetection
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether communication overload is indicated while active behavior.
    /// </summary>
    /// <value>
    /// <c>true</c> if the communication overload should be indicated while active behavior; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    bool OverloadIndication
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether array objects are split into array elements of base types while active behavior.
    /// </summary>
    /// <value>
    /// <c>true</c> if array objects are split into array elements of base types while active behavior; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    bool SplitArrayIntoBaseTypes
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the settings for the protocol layer logging for CCP communication protocol instances.
    /// </summary>
    /// <value>The settings for the protocol layer logging for CCP communication protocol instances.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPSettingsAdvancedInternal))]
    IPmCalibrationPlatformProtocolLogging ProtocolLayerLogging
    {
      [System.ComponentModel.Description("")]
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the timeout settings which control the amount of time before the actual communication protocol instance times out while waiting for an ECU response.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPTimeoutSettings
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets the timeout in milliseconds for messages concerning the "Commands" of the CCP communication session layer.
    /// </summary>
    /// <value>The timeout in milliseconds for messages concerning the "Commands".</value>
    /// <remarks>
    /// Using value 0 means that the timeout is determined by each service command automatically.
    /// </remarks>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when value is outside the range of [0, 1000000].</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPTimeoutSettingsInternal))]
    int Commands
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the timeout in milliseconds for messages concerning the "BUILD_CHECKSUM" command of the CCP communication session layer.
    /// </summary>
    /// <value>The timeout in milliseconds for messages concerning the "BUILD_CHECKSUM" command.</value>
    /// <remarks>
    /// Using value 0 means that the timeout is determined by each 'BUILD_CHECKSUM' command automatically.
    /// </remarks>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when value is outside the range of [0, 1000000].</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPTimeoutSettingsInternal))]
    int BUILD_CHECKSUM
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the working page assignment for CCP.
  /// </summary>
  /// <remarks>
  /// The working page assignment determines the page number of the currently active page.
  /// <br />
  /// If the address is 0 (Default), then the assignment can be skipped, and the currently active page is also the target for the access type that is set via the IPmCalibrationPlatform.Type property.
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCCPWorkingPage
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets the memory address of the ECU that points to the currently active calibration page.
    /// </summary>
    /// <value>The address of the currently active page.</value>
    /// <remarks>
    /// The resulting address is calculated according to the CCP specification.
    /// </remarks>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when value is smaller than 0.</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPWorkingPageInternal))]
    int Address
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the address extension that belongs to the address that is set by the Address property.
    /// </summary>
    /// <value>The address extension of the current working page address in the ECU.</value>
    /// <remarks>
    /// The resulting address is calculated according to the CCP specification.
    /// </remarks>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when value is smaller than 0.</exception>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCCPWorkingPageInternal))]
    int AddressExtension
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for a calibration platform that uses CCP for communication with an ECU in a system.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCSMPlatform
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the protocol settings for a Calibration Platform using the CCP communication protocol.
    /// </summary>
    /// <value>The protocol settings.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCSMPlatformInternal))]
    IPmCANInterfaceSelection InterfaceSelection
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the CAN settings for a Calibration Platform using the CCP communication protocol.
    /// </summary>
    /// <value>The CAN settings.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCSMPlatformInternal))]
    IPmCANSettings CANSettings
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the Measurement Data Acquisition settings for a CAN-based Measurement Platform.
    /// </summary>
    /// <value>The measurement data acquisition settings.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCSMPlatformInternal))]
    IPmCANbasedDAQSettings DAQSettings
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Establishes the connection of the represented Platform.
    /// </summary>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    [System.ComponentModel.Description("Establishes the connection of the represented Platform.")]
    void Connect();

    /// <summary>
    /// SUMMARY:
    /// Terminates the connection to the represented Platform.
    /// </summary>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    [System.ComponentModel.Description("Terminates the connection to the represented Platform.")]
    void Disconnect();

    /// <summary>
    /// SUMMARY:
    /// Gets the name of this Platform.
    /// </summary>
    /// <value>The name of this Platform.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    string Name
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the name of this Platform configured within the Project Administration of ConfigurationDesk.
    /// </summary>
    /// <value>The name of the Platform configured within the Project Administration of ConfigurationDesk.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    string DisplayName
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the connection state of this Platform.
    /// </summary>
    /// <value>The connection state of this Platform.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    ConnectionState ConnectionState
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the capabilities of this platform.
    /// </summary>
    /// <value>The capabilities of this platform.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    Capabilities Capabilities
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the type of this platform.
    /// </summary>
    /// <value>The type of this platform.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmBasePlatform))]
    PlatformType Type
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the state of the Measurement and Calibration feature.
    /// </summary>
    /// <value>State of measurement and calibration.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmMeasurementPlatform))]
    MeasurementState MeasurementState
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the variable descriptions as combobox items of this Platform.
    /// </summary>
    /// <value>The variable descriptions.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmVariableDescriptionSupportingPlatform))]
    object VariableDescriptions
    {
      [System.ComponentModel.Description("")]
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the active variable source description combobox item of this platform.
    /// </summary>
    /// <value>The active variable source description.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmVariableDescriptionSupportingPlatform))]
    object ActiveVariableDescription
    {
      [System.ComponentModel.Description("")]
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the general settings for runnable Calibration desk instances.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCalibrationPlatformGeneralSettings
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether the online calibration startup procedure should display a dialog box for confirmation of an automatic page switch during the "Start online calibration" operation.
    /// </summary>
    /// <value>
    /// <c>true</c> if the online calibration startup procedure should display a dialog box for confirmation of an automatic page switch during the "Start online calibration" operation; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
    bool ConfirmAutomaticPageSwitch
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether the calibration protocol instances should verify the page consistency during the phase "Initializing target" of the online calibration startup procedure.
    /// </summary>
    /// <value>
    /// <c>true</c> if the calibration protocol instances should verify the page consistency during the phase "Initializing target" of the online calibration startup procedure; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
    bool VerifyPageConsistency
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets whether reference or the ECU page should be active as initial page for a measurement and calibration startup.
    /// </summary>
    /// <value>The initial page for a measurement and calibration startup.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
    InitialPageType InitialPage
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets whether the data can be read from the working and the reference page, or only from the working page.
    /// </summary>
    /// <value>Whether the data can be read from the working and the reference page, or only from the working page.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
    bool CrossRead
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether status information is shown by graying out inaccessible variables.
    /// </summary>
    /// <value>
    /// <c>true</c> if status information is shown by graying out inaccessible variables; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmDisplayStatusInformationSupportingPlatform))]
    bool DisplayStatusInformation
    {
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Checks whether you can set the specified Resume online calibration behavior for Calibration Platform instances.
    /// </summary>
    /// <param name="behavior">The Resume online calibration behavior to be checked.</param>
    /// <returns><c>true</c> if the specified Resume online calibration behavior is supported; <c>false</c> otherwise.</returns>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
    bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the Resume online calibration behavior for runnable instances of Platform types that implement the method.
    /// </summary>
    /// <value>The Resume online calibration behavior.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
    OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
    {
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the state of the automatic reconnect behavior.
    /// </summary>
    /// <value>The state of the automatic reconnect behavior.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
    AutomaticReconnectBehavior AutomaticReconnectBehavior
    {
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Checks whether you can set the specified Start online calibration behavior for Platform instances.
    /// </summary>
    /// <param name="behavior">The Start online calibration behavior to be checked.</param>
    /// <returns><c>true</c> if the specified Start online calibration behavior is supported; <c>false</c> otherwise.</returns>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
    bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the Start online calibration behavior for runnable Platform instances.
    /// </summary>
    /// <value>The Start online calibration behavior.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
    OnlineCalibrationBehavior StartOnlineCalibrationBehavior
    {
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the settings for the protocol layer logging for communication protocol instances on the Calibration Platform.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCalibrationPlatformProtocolLogging
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets the name of the directory in which the log text files for configuration and communication protocol layer logging are saved for communication protocol instances.
    /// </summary>
    /// <value>
    /// The name of the directory in which the log text files for communication protocol layer logging are saved for communication protocol instances.
    /// </value>
    /// <remarks>
    /// If null or empty then the log text files for protocol layer logging are saved in the directory defined in the properties (Advanced) of a protocol Instance.
    /// <br />
    /// Another path can be a (fully qualified) directory name. If the defined directory is not accessible, then no protocol layer logging takes place for communication protocol instances.
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformProtocolLoggingInternal))]
    string LogFilesDirectoryName
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the maximum size in bytes of the log text files that are saved for configuration and communication protocol layer logging for communication protocol instances.
    /// </summary>
    /// <value>The maximum file size (in bytes) for log text files.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformProtocolLoggingInternal))]
    int MaximumFileSize
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the object containing the settings for the configuration layer logging for communication protocol instances.
    /// </summary>
    /// <value>The configuration layer logging settings for communication protocol instances.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformProtocolLoggingInternal))]
    ProtocolConfigurationLogging Configuration
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the object containing the settings for the communication layer for communication protocol instances.
    /// </summary>
    /// <value>The communication layer for communication protocol instances.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformProtocolLoggingInternal))]
    ProtocolCommunicationLogging Communication
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the settings for the transport layer logging for communication protocol instances on the Calibration Platform.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmCalibrationPlatformTransportLayerLogging
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets the name of the directory in which the log text files for configuration and communication transport layer logging are saved for communication protocol instances.
    /// </summary>
    /// <value>
    /// The name of the directory in which the log text files for communication transport layer logging are saved for communication protocol instances.
    /// </value>
    /// <remarks>
    /// If null or empty then the log text files for transport layer logging are saved in the directory
    ///                 defined in the properties (Advanced) of a protocol Instance.
    /// <br />
    /// Another path can be a (fully qualified) directory name. If the defined
    ///                 directory is not accessible, then no transport layer logging will take
    ///                 place for communication protocol instances.
    /// </remarks>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformTransportLayerLoggingInternal))]
    string LogFilesDirectoryName
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the maximum file size in bytes of the log text files
    ///             that are saved for configuration and communication transport layer
    ///             logging for communication protocol instances.
    /// </summary>
    /// <value>The maximum file size (in bytes) for log text files.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformTransportLayerLoggingInternal))]
    int MaximumFileSize
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the object containing the settings for the configuration layer
    ///             logging for communication protocol instances.
    /// </summary>
    /// <value>
    /// The configuration layer logging settings for communication protocol instances.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformTransportLayerLoggingInternal))]
    TransportLayerConfigurationLogging Configuration
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the object containing the settings for the communication layer
    ///             for communication protocol instances.
    /// </summary>
    /// <value>
    /// The communication layer for communication protocol instances.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmCalibrationPlatformTransportLayerLoggingInternal))]
    TransportLayerCommunicationLogging Communication
    {
      [System.ComponentModel.Description("")]
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for controllable real-time applications.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmControllableRealTimeApplication
  {
    /// <summary>
    /// SUMMARY:
    /// Starts the real-time application.
    /// </summary>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmControllableRealTimeApplicationInternal))]
    void Start();

    /// <summary>
    /// SUMMARY:
    /// Stops the real-time application.
    /// </summary>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmControllableRealTimeApplicationInternal))]
    void Stop();

    /// <summary>
    /// SUMMARY:
    /// Unloads the real-time application.
    /// </summary>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmControllableRealTimeApplicationInternal))]
    void Unload();

    /// <summary>
    /// SUMMARY:
    /// Gets the state of the real-time application.
    /// </summary>
    /// <value>The state of the real-time application.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmControllableRealTimeApplicationInternal))]
    ApplicationState State
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the full path to the application.
    /// </summary>
    /// <value>The full path to the application.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmRealTimeApplicationBase))]
    string FullPath
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the name of the real-time application.
    /// </summary>
    /// <value>The name of the real-time application.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmRealTimeApplicationBase))]
    string Name
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the date and time when the real-time application was built.
    /// </summary>
    /// <value>The date and time when the real-time application was built.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmRealTimeApplicationBase))]
    System.DateTime BuildDateTime
    {
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Platform manager interface representing detailed information about the DS1005 board.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface IPmDS1005BoardDetails
  {
    /// <summary>
    /// SUMMARY:
    /// Gets the current temperature of the processor of a board.
    /// </summary>
    /// <value>The board temperature.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmDS1005BoardDetailsInternal))]
    double ProcessorTemperature
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the port address of the board.
    /// </summary>
    /// <value>The port address of the board.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    int PortAddress
    {
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the type of the board processor.
    /// </summary>
    /// <value>The type of the board processor.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    string ProcessorType
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the state of the processor of a board.
    /// </summary>
    /// <value>The state of the processor of a board.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    ProcessorState ProcessorState
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the processor frequency of the board.
    /// </summary>
    /// <value>The processor frequency of the board.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    double ProcessorFrequency
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the serial number of the board.
    /// </summary>
    /// <value>The serial number of the board.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    int SerialNumber
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the version of the board.
    /// </summary>
    /// <value>The version of the board.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    string BoardVersion
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets the bus frequency of the board.
    /// </summary>
    /// <value>The bus frequency of the board.</value>
    [InterfaceGenerator.MethodOrigin(typeof(IPmBoardDetailsBase))]
    double BusFrequency
    {
      get;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// Interface for the general settings for DS1005-based Calibration Platforms.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface IPmDS1005GeneralSettings
  {
    /// <summary>
    /// SUMMARY:
    /// Gets or sets whether the additional or the original working page is observed.
    /// </summary>
    /// <value>Whether the additional or the original working page is observed.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmObserverSupportingPlatform))]
    bool EnableVariableObserver
    {
      [System.ComponentModel.Description("TODO: Add scripting description here.")]
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Gets or sets a value that indicates whether measurement data may be read from target when the measurement and calibration feature is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if measurement data may be read from target when the measurement and calibration feature is active; otherwise, <c>false</c>.
    /// </value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmObserverSupportingPlatform))]
    bool EnableObserveMeasurementsOnline
    {
      get;
      set;
    }

    /// <summary>
    /// SUMMARY:
    /// Checks whether you can set the specified Start online calibration behavior for Calibration Platform instances.
    /// </summary>
    /// <param name="behavior">The Start online calibration behavior to be checked.</param>
    /// <returns><c>true</c> if the specified Start online calibration behavior is supported; <c>false</c> otherwise.</returns>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
    bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

    /// <summary>
    /// SUMMARY:
    /// Gets or sets the default Start online calibration behavior for runnable Calibration Platform instances.
    /// </summary>
    /// <value>The default Start online calibration behavior.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
    OnlineCalibrationBehavior StartOnlineCalibrationBehavior
    {
      get;
      set;
    }
  }

  /// <summary>
  /// SUMMARY:
  /// The IPmDS1005MemoryInfo interface provides different memory sizes of a DS1005.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IPmDS1005MemoryInfo
  {
    /// <summary>
    /// SUMMARY:
    /// Returns the size of the L2 cache in bytes.
    /// </summary>
    /// <value>The size of the L2 cache in bytes</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmDS1005MemoryInfoInternal))]
    int L2CacheSize
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Returns the size of the global RAM in bytes.
    /// </summary>
    /// <value>The size of the global RAM in bytes.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmDS1005MemoryInfoInternal))]
    int GlobalRAMSize
    {
      get;
    }

    /// <summary>
    /// SUMMARY:
    /// Returns the size of the FlashEPROM in bytes.
    /// </summary>
    /// <value>The size of the FlashEPROM in bytes.</value>
    [InterfaceGenerator.MethodOrigin(typeof(Internal.IPmDS1005MemoryInfoInternal))]
    int FlashEPROMSize
    {
      get;
    }
  }
}
