/*
 * Declares the enumerations that torneTec platform management automation makes visible to COM.
 * They cover application and connection state, reconnect behaviour, capabilities, byte orders, CAN
 * sampling, CCP checksum types, ECU diagnostics link, connection and protocol choices, and FlexRay
 * settings. Every member carries a LocalizableEnumDescription whose first string is a
 * member-specific key and whose other two strings are the same pair throughout the file, and every
 * enum carries a Description attribute. All numbers are assigned explicitly, so the integer behind
 * each name is fixed here rather than by declaration order. Capabilities is the only enum marked
 * as a bit-flag set, and the file holds no logic, shared state or required call order.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.PropertyGrid;

    /// <summary>
    ///  Enumeration for application state
    /// </summary>
    [Description("Enumeration for application state")]
    [ComVisible(true)]
    public enum ApplicationState
    {
        /// <summary>
        /// Undefined is 0, so default(ApplicationState) and any field that was never assigned read
        /// as Undefined rather than as one of the three real states. Keeping 0 on this member lets
        /// a value that was never set stay distinguishable from Running, Stopped or Terminated.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_APPLICATION_STATE_UNDEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Undefined = 0,

        /// <summary>
        /// Keys follow IDS_ENUM_ plus the type and member in upper snake case, for example
        /// IDS_ENUM_APPLICATION_STATE_RUNNING for Running. They are string literals, so renaming a
        /// member leaves its key unchanged unless the first string is edited too. The two following
        /// strings repeat on every member in the file, so a change to them has to be made on each
        /// member.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_APPLICATION_STATE_RUNNING", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Running = 1,

        /// <summary>
        /// Because the type is ComVisible, COM callers see the numbers themselves. Renumbering
        /// Stopped or Terminated changes the meaning of any value a caller already holds.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_APPLICATION_STATE_STOPPED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Stopped = 2,

        [LocalizableEnumDescription("IDS_ENUM_APPLICATION_STATE_TERMINATED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Terminated = 3
    }

    /// <summary>
    /// Automatic reconnect behavior enumeration
    /// </summary>
    [Description("Connection Type Enumeration")]
    [ComVisible(true)]
    public enum AutomaticReconnectBehavior
    {
        /// <summary>
        /// No member has the value 0, so default(AutomaticReconnectBehavior), an unset field or a
        /// cast of 0 yields a value that matches none of the names. Enum.IsDefined returns false
        /// for it, and a switch over this type sends it to the default branch.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_AUTOMATIC_RECONNECT_BEHAVIOR_RESUME_MEASUREMENT_AND_CALIBRATION", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ResumeMeasurementAndCalibration = 1,

        /// <summary>
        /// Values run 1, 2, 4 with 3 skipped, and the type has no Flags attribute.
        /// (AutomaticReconnectBehavior)3 is therefore a legal cast, but ToString returns "3" rather
        /// than a combination of names.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_AUTOMATIC_RECONNECT_BEHAVIOR_RESUME_MEASUREMENT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ResumeMeasurement = 2,

        /// <summary>
        /// The key is separate from the member name, so renaming DisconnectDevice needs a matching
        /// edit of the ..._DISCONNECT_DEVICE string to keep the two aligned.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_AUTOMATIC_RECONNECT_BEHAVIOR_DISCONNECT_DEVICE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DisconnectDevice = 4
    }

    /// <summary>
    ///  Enumeration for byte order
    /// </summary>
    [Description("Enumeration for byte order")]
    [ComVisible(true)]
    public enum ByteOrder
    {
        /// <summary>
        /// Intel and Motorola are the usual labels for little-endian and big-endian order. Intel is
        /// 0 and so is the value of any unset ByteOrder, while Motorola is 1.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_BYTE_ORDER_INTEL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Intel = 0,

        [LocalizableEnumDescription("IDS_ENUM_BYTE_ORDER_MOTOROLA", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Motorola = 1
    }

    /// <summary>
    ///  Enumeration for CAN Sample Count
    /// </summary>
    [Description("Enumeration for CAN Sample Count")]
    [ComVisible(true)]
    public enum CANSampleCount
    {
        /// <summary>
        /// Each value equals the count it names, so (int)CANSampleCount.Three is 3 and an integer
        /// count can be cast straight back. A cast of 2, or the default 0, gives a value with no
        /// name.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_CAN_SAMPLE_COUNT_ONE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        One = 1,

        [LocalizableEnumDescription("IDS_ENUM_CAN_SAMPLE_COUNT_THREE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Three = 3
    }

    /// <summary>
    /// Members are numbered 1 through 11 in declaration order with nothing at 0, so
    /// default(CCPChecksumCalculationType) is an unnamed value. The digits inside names are not the
    /// numbers: ADD_24 is 5 and CRC_32 is 10, so never derive a value from a name.
    /// </summary>
    [Description("")]
    [ComVisible(true)]
    public enum CCPChecksumCalculationType
    {
        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_ADD_11", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_11 = 1,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_ADD_12", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_12 = 2,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_ADD_14", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_14 = 3,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_ADD_22", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_22 = 4,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_ADD_24", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_24 = 5,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_ADD_44", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_44 = 6,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_CRC_16", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_16 = 7,

        /// <summary>
        /// CRC_16_CITT (8) and CRC_16_CITT_REVERSE (9) have keys where one is the other plus a
        /// suffix. Editing either key string must keep the full text distinct.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_CRC_16_CITT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_16_CITT = 8,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_CRC_16_CITT_REVERSE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_16_CITT_REVERSE = 9,

        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_CRC_32", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_32 = 10,

        /// <summary>
        /// UserDefined is the highest value, 11. Appending a new member with 12 leaves the existing
        /// values 1 to 11 unchanged for COM callers.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_CCP_CHECKSUM_CALCULATION_TYPE_USER_DEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UserDefined = 11
    }

    /// <summary>
    /// This is the only [Flags] enum in the file: None is 0, Calibration is bit 1, Measurement is
    /// bit 2, and MeasurementAndCalibration is their OR, 3. (value &amp; Capabilities.Calibration)
    /// != 0 holds for both Calibration and MeasurementAndCalibration, while
    /// HasFlag(Capabilities.None) is true for every value because its mask is 0.
    /// </summary>
    [Description("")]
    [ComVisible(true)]
    [Flags]
    public enum Capabilities
    {
        [LocalizableEnumDescription("IDS_ENUM_CAPABILITIES_NONE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        None = 0,

        [LocalizableEnumDescription("IDS_ENUM_CAPABILITIES_CALIBRATION", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Calibration = 1,

        [LocalizableEnumDescription("IDS_ENUM_CAPABILITIES_MEASUREMENT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Measurement = 2,

        /// <summary>
        /// Since 3 is a named member, ToString on Calibration | Measurement returns
        /// "MeasurementAndCalibration" rather than "Measurement, Calibration". A further capability
        /// needs the next free bit, 4, to stay separable from these.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_CAPABILITIES_MEASUREMENT_AND_CALIBRATION", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        MeasurementAndCalibration = Measurement | Calibration
    }

    /// <summary>
    /// Connection State Enumeration
    /// </summary>
    [Description("Connection State Enumeration")]
    [ComVisible(true)]
    public enum ConnectionState
    {
        /// <summary>
        /// Connected is 0, so default(ConnectionState) and any field of this type left unassigned
        /// read as Connected, not Disconnected. Code must assign the state explicitly to report a
        /// disconnection.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_CONNECTION_STATE_CONNECTED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Connected = 0,

        [LocalizableEnumDescription("IDS_ENUM_CONNECTION_STATE_DISCONNECTED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Disconnected = 1
    }

    /// <summary>
    /// Enumeration for Intel byte order settings
    /// </summary>
    [Description("Enumeration for Intel byte order settings")]
    [ComVisible(true)]
    public enum DAQIntelByteOrder
    {
        /// <summary>
        /// Forward is 0 and the default, and Sequential is 1. These keys begin
        /// IDS_ENUM_INTEL_BYTE_ORDER without the DAQ prefix of the type name, so look up resource
        /// entries by the key strings as written.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_INTEL_BYTE_ORDER_FORWARD", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Forward = 0,

        [LocalizableEnumDescription("IDS_ENUM_INTEL_BYTE_ORDER_SEQUENTIAL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Sequential = 1
    }

    /// <summary>
    /// Enumeration for Motorola byte order settings
    /// </summary>
    [Description("Enumeration for Motorola byte order settings")]
    [ComVisible(true)]
    public enum DAQMotorolaByteOrder
    {
        /// <summary>
        /// There are four members numbered 0 to 3, with ForwardMSB as the default. Sequential here
        /// is 3 while DAQIntelByteOrder.Sequential is 1. The two are distinct types, so comparing
        /// them with == does not compile and converting needs an explicit cast, which keeps the
        /// number, not the name.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_MOTOROLA_BYTE_ORDER_FORWARD_MSB", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ForwardMSB = 0,

        [LocalizableEnumDescription("IDS_ENUM_MOTOROLA_BYTE_ORDER_FORWARD_LSB", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ForwardLSB = 1,
        //0x02    - Backward
        [LocalizableEnumDescription("IDS_ENUM_MOTOROLA_BYTE_ORDER_BACKWARD", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Backward = 2,

        [LocalizableEnumDescription("IDS_ENUM_MOTOROLA_BYTE_ORDER_SEQUENTIAL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Sequential = 3
    }

    /// <summary>
    /// ECU Diagnostics Logical Link Type
    /// </summary>
    [Description("ECU Diagnostics Logical Link Type")]
    [ComVisible(true)]
    public enum ECUDiagnosticsLogicalLinkType
    {
        /// <summary>
        /// Four members are numbered 0 to 3 in declaration order, with Protocol as the default for
        /// unset values.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_LOGICAL_LINK_TYPE_PROTOCOL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Protocol = 0,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_LOGICAL_LINK_TYPE_FUNCTIONAL_GROUP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        FunctionalGroup = 1,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_LOGICAL_LINK_TYPE_BASE_VARIANT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        BaseVariant = 2,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_LOGICAL_LINK_TYPE_ECU_VARIANT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ECUVariant = 3
    }

    /// <summary>
    /// ECU Diagnostics Physical Connection
    /// </summary>
    [Description("ECU Diagnostics Physical Connection")]
    [ComVisible(true)]
    public enum ECUDiagnosticsPhysicalConnection
    {
        /// <summary>
        /// Simulation is 0, so an unset ECUDiagnosticsPhysicalConnection selects Simulation rather
        /// than CAN (1) or KLine (2).
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PHYSICAL_CONNECTION_SIMULATION", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Simulation = 0,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PHYSICAL_CONNECTION_CAN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CAN = 1,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PHYSICAL_CONNECTION_K_LINE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        KLine = 2
    }

    /// <summary>
    /// ECU Diagnostics Protocol
    /// </summary>
    [Description("ECU Diagnostics Protocol")]
    [ComVisible(true)]
    public enum ECUDiagnosticsProtocol
    {
        /// <summary>
        /// Five members are numbered 0 to 4 in declaration order, with ISO_14229_UDS as the
        /// default. The keys rewrite mixed-case names in upper snake case, so
        /// ISO_14230_KWP2000onKLine has the key suffix ISO_14230_KWP_2000_ON_K_LINE.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PROTOCOL_ISO_14229_UDS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ISO_14229_UDS = 0,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PROTOCOL_ISO_15765_DIAGNOSTICS_ON_CAN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ISO_15765_DiagnosticsOnCAN = 1,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PROTOCOL_ISO_14230_KWP_2000_ON_K_LINE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ISO_14230_KWP2000onKLine = 2,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PROTOCOL_GMLAN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        GMLAN = 3,

        [LocalizableEnumDescription("IDS_ENUM_ECU_DIAGNOSTICS_PROTOCOL_TP_2_0", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        TP_2_0 = 4
    }

    /// <summary>
    /// Wrapper for ECU state flags
    /// </summary>
    [Description("ECU State Flags")]
    [ComVisible(true)]
    public enum ECUStateFlag
    {
        /// <summary>
        /// ECUStateFlag has three values and is not a Flags enum: Undefined is 0, True is 1 and
        /// False is 2. Because False is nonzero, a test like (int)flag != 0 holds for both True and
        /// False, so compare against the named members. A bool cannot be cast to this type; convert
        /// with b ? ECUStateFlag.True : ECUStateFlag.False.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_ECU_STATE_FLAGS_UNDEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Undefined = 0,

        [LocalizableEnumDescription("IDS_ENUM_ECU_STATE_FLAGS_TRUE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        True = 1,

        [LocalizableEnumDescription("IDS_ENUM_ECU_STATE_FLAGS_FALSE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        False = 2
    }

    /// <summary>
    ///  Enumeration for Ethernet protocol
    /// </summary>
    [Description("Ethernet Protocol")]
    [ComVisible(true)]
    public enum EthernetProtocol
    {
        /// <summary>
        /// UDP is 0 and so is the value of an unset EthernetProtocol, while TCP is 1.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_ETHERNET_PROTOCOL_UDP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UDP = 0,

        [LocalizableEnumDescription("IDS_ENUM_ETHERNET_PROTOCOL_TCP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        TCP = 1
    }

    /// <summary>
    ///  Enumeration for FlexRay channel
    /// </summary>
    [Description("Enumeration for FlexRay channel")]
    [ComVisible(true)]
    public enum FlexRayChannel
    {
        /// <summary>
        /// A is 0 and the default, and B is 1. No member stands for both channels, and the type has
        /// no Flags attribute, so A | B gives 1, the same as B.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_CHANNEL_A", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        A = 0,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_CHANNEL_B", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        B = 1
    }

    /// <summary>
    ///  Enumeration for FlexRay controller configuration
    /// </summary>
    [Description("Enumeration for FlexRay controller configuration")]
    [ComVisible(true)]
    public enum FlexRayControllerConfiguration
    {
        /// <summary>
        /// Four configuration sources are numbered 0 to 3, with FibexFileReferencedByA2L as the
        /// default for unset values.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_CONTROLLER_CONFIGURATION_FIBEX_FILE_REFERENCED_BY_A2L", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        FibexFileReferencedByA2L = 0,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_CONTROLLER_CONFIGURATION_EXTERNAL_FIBEX_FILE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ExternalFibexFile = 1,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_CONTROLLER_CONFIGURATION_EXTERNAL_CHI_FILE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ExternalCHIFile = 2,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_CONTROLLER_CONFIGURATION_EXTERNAL_TORNETEC_CONFIGURATION_FILE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ExternalTORNETECConfigurationFile = 3
    }

    /// <summary>
    ///  Enumeration for FlexRay cycle repetition count
    /// </summary>
    [Description("Enumeration for FlexRay cycle repetition count")]
    [ComVisible(true)]
    public enum FlexRayCycleRepetitionCount
    {
        /// <summary>
        /// Each value equals the repetition it names, and each is a power of two from 1 to 64, so
        /// (int)REPETITION_16_CYCLE is 16 and a count of 16 casts straight back. A count that is
        /// not a power of two, such as 3, and the default 0 give unnamed values.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_1_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_1_CYCLE = 1,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_2_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_2_CYCLE = 2,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_4_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_4_CYCLE = 4,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_8_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_8_CYCLE = 8,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_16_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_16_CYCLE = 16,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_32_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_32_CYCLE = 32,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_REPETITION_64_CYCLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        REPETITION_64_CYCLE = 64
    }

    /// <summary>
    ///  Enumeration for FlexRay header type
    /// </summary>
    [Description("Enumeration for FlexRay header type")]
    [ComVisible(true)]
    public enum FlexRayHeaderType
    {
        /// <summary>
        /// Nine members are numbered 0 to 8 in declaration order, with HEADER_NAX as the default.
        /// The numbers follow position only, not the parts joined in each name.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX = 0,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_FILL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_FILL = 1,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_CTR", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_CTR = 2,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_FILL3", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_FILL3 = 3,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_CTR_FILL2", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_CTR_FILL2 = 4,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_LEN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_LEN = 5,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_CTR_LEN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_CTR_LEN = 6,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_FILL2_LEN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_FILL2_LEN = 7,

        /// <summary>
        /// The comma after this last member is legal C# and adds nothing, so a new member such as
        /// one with value 9 can be appended below without editing this line.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_HEADER_TYPE_HEADER_NAX_CTR_FILL_LEN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        HEADER_NAX_CTR_FILL_LEN = 8,
    }

    /// <summary>
    ///  Enumeration for FlexRay key slot usage types
    /// </summary>
    [Description("Enumeration for FlexRay key slot usage types")]
    [ComVisible(true)]
    public enum FlexRayKeySlotUsageType
    {
        /// <summary>
        /// NONE is 0 and the default, SYNC is 1 and STARTUP_SYNC is 2. These are plain sequential
        /// values, not bits, so STARTUP_SYNC does not contain SYNC.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_KEY_SLOT_USAGE_TPYES_NONE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        NONE = 0,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_KEY_SLOT_USAGE_TPYES_SYNC", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        SYNC = 1,

        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_KEY_SLOT_USAGE_TPYES_STARTUP_SYNC", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        STARTUP_SYNC = 2
    }

    /// <summary>
    ///  Enumeration for FlexRay LPDU Item Types
    /// </summary>
    [Description("Enumeration for FlexRay LPDU Item Types")]
    [ComVisible(true)]
    public enum FlexRayLPDUItemType
    {
        /// <summary>
        /// FIXED = 1 is the only member and nothing is defined at 0. default(FlexRayLPDUItemType)
        /// is therefore an unnamed value, and Enum.IsDefined returns true only for 1.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_FLEXRAY_LPDU_ITEM_TYPE_FIXED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        FIXED = 1
    }
}
