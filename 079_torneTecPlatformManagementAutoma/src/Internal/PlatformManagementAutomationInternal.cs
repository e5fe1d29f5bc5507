/*
 * Declares the internal contracts for platform-management automation: per-board platform
 * interfaces for DS1006, DS1103, DS1104 and DS2510, the DS230x and DS4505 I/O platforms, and the
 * ECU-diagnostics, Ethernet and FlexRay configuration objects. The interfaces hold signatures only
 * and no implementation. Most carry an InterfaceDeclarationAttribute that pairs the Internal
 * declaration with a public interface name in torneTec.PlatformManagement.Automation and tags it
 * with ComInterfaceType.InterfaceIsIDispatch. Some also carry a BaseInterfacesAttribute that lists
 * base interfaces as strings rather than through C# inheritance, so the compiler does not check
 * those names. Members return the public names, not the Internal types, and those returns form the
 * navigation paths. One path runs from a platform to its MemoryInfo, BoardDetails and
 * GeneralSettings. Another runs from the ECU diagnostics database through its file list and
 * vehicle selection, then the selected vehicle, to its logical links.
 */
namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    ///   <para>IPmDS1006BoardDetailsInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS1006BoardDetailsInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmBoardDetailsBase"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1006BoardDetails", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1006BoardDetailsInternal
    {
        /// <summary>
        ///   <para>Processor Temperature [°C]</para>
        /// </summary>
        double ProcessorTemperature
        {
            // This read-only temperature is the only member the DS1006 board details declare.
            // IPmBoardDetailsBase is attached only by the string in BaseInterfacesAttribute, so
            // renaming that interface would not break compilation here.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1006MemoryInfo Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS1006MemoryInfo Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1006MemoryInfo", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1006MemoryInfoInternal
    {
        /// <summary>
        ///   <para>L2-Cache size in bytes</para>
        /// </summary>
        int L2CacheSize
        {
            // All memory sizes in this file are signed 32-bit ints. The largest size they can
            // report is 2,147,483,647 bytes, just under 2 GiB. Converting to MiB means dividing by
            // 1,048,576; for example, 33,554,432 gives 32.
            get;
        }
        /// <summary>
        ///   <para>Global RAM size in bytes</para>
        /// </summary>
        int GlobalRAMSize
        {
            // Read-only and in bytes, like the other two sizes. The interface declares no setter,
            // so callers cannot resize memory through it.
            get;
        }
        /// <summary>
        ///  Flash EPROM size in bytes
        /// </summary>
        int FlashEPROMSize
        {
            // DS1006 memory info reports L2 cache and flash sizes but no local RAM. DS1103 has
            // local RAM and no flash, and the two share no base, so code cannot treat them
            // interchangeably.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1006PlatformInternal Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS1006PlatformInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmBasePlatform",
            "IPmCalibrationPlatform",
            "IPmMeasurementPlatform",
            "IPmRealTimeApplicationSupportingPlatform",
            "IPmFlashRealTimeApplicationSupportingPlatform",
            "IPmIOPlatformSupportingPlatform",
            "IPmVariableDescriptionSupportingPlatform",
            "IPmInventoryInformationSupportingPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1006Platform", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1006PlatformInternal
    {
        // This undocumented read-write string and ConnectionType are the two settable connection
        // members of DS1006. DS1103 declares the same pair and DS1104 lacks both. DS1006 lists
        // eight base names, including flash and I/O-platform support.
        string NetClient
        {
            get;
            set;
        }
        /// <summary>
        ///   <para>Communication protocol</para>
        /// </summary>
        InterfaceConnectionType ConnectionType
        {
            // This setting is read-write and typed by the InterfaceConnectionType enum, so only
            // that enum's values can be assigned.
            get;
            set;
        }
        /// <summary>
        ///   <para>MemoryInfo subsystem of the DS1006 platform</para>
        /// </summary>
        IPmDS1006MemoryInfo MemoryInfo
        {
            // The platform hands out each subsystem as an object typed by its public name. A
            // caller therefore reads memory sizes through platform.MemoryInfo.GlobalRAMSize, not
            // from the platform itself.
            get;
        }
        /// <summary>
        ///   <para>BoardDetails subsystem of the DS1006 platform</para>
        /// </summary>
        IPmDS1006BoardDetails BoardDetails
        {
            // Read-only. The returned object exposes ProcessorTemperature together with whatever
            // IPmBoardDetailsBase contributes.
            get;
        }
        /// <summary>
        ///   <para>GeneralSettings subsystem of the DS1006 platform</para>
        /// </summary>
        IPmDS1006GeneralSettings GeneralSettings
        {
            // Read-only like the other subsystem getters. The platform offers no way to replace a
            // subsystem, only to reach it.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1103BoardDetailsInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS1103BoardDetailsInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmBoardDetailsBase"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1103BoardDetails", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1103BoardDetailsInternal
    {
        /// <summary>
        ///   <para>Processor Temperature [°C]</para>
        /// </summary>
        double ProcessorTemperature
        {
            // This is the same single temperature member in °C that DS1006 declares, and it also
            // relies on the IPmBoardDetailsBase name in the attribute.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1103MemoryInfo Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS1103MemoryInfo Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1103MemoryInfo", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1103MemoryInfoInternal
    {
        /// <summary>
        ///   <para>Local RAM size in bytes</para>
        /// </summary>
        int LocalRAMSize
        {
            // LocalRAMSize appears only in the DS1103 memory info. Like every size here, it is a
            // read-only int in bytes.
            get;
        }
        /// <summary>
        ///   <para>Global RAM size in bytes</para>
        /// </summary>
        int GlobalRAMSize
        {
            // This is the one member name shared with the DS1006 and DS1104 memory infos. Because
            // the three interfaces share no base, it still cannot be read through a common type.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1103PlatformInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS1103PlatformInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmBasePlatform",
            "IPmCalibrationPlatform",
            "IPmMeasurementPlatform",
            "IPmRealTimeApplicationSupportingPlatform",
            "IPmVariableDescriptionSupportingPlatform",
            "IPmInventoryInformationSupportingPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1103Platform", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1103PlatformInternal
    {
        // This is the same settable NetClient and ConnectionType pair as on DS1006. DS1103's base
        // list has six names and includes neither flash nor I/O-platform support, so flash loading
        // is not among its listed capabilities.
        string NetClient
        {
            get;
            set;
        }
        /// <summary>
        ///   <para>Communication protocol</para>
        /// </summary>
        InterfaceConnectionType ConnectionType
        {
            // Read-write and typed by the InterfaceConnectionType enum, as on DS1006.
            get;
            set;
        }
        /// <summary>
        ///   <para>MemoryInfo subsystem of the DS1103 platform</para>
        /// </summary>
        IPmDS1103MemoryInfo MemoryInfo
        {
            // Read-only subsystem getter. It returns the DS1103 memory info with LocalRAMSize and
            // GlobalRAMSize.
            get;
        }
        /// <summary>
        ///   <para>BoardDetails subsystem of the DS1103 platform</para>
        /// </summary>
        IPmDS1103BoardDetails BoardDetails
        {
            // Read-only. The returned object adds ProcessorTemperature on top of
            // IPmBoardDetailsBase.
            get;
        }
        /// <summary>
        ///   <para>GeneralSettings subsystem of the DS1103 platform</para>
        /// </summary>
        IPmDS1103GeneralSettings GeneralSettings
        {
            // Read-only getter for the DS1103 general settings subsystem.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1104BoardDetailsInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS1104BoardDetailsInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1104BoardDetails", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1104BoardDetailsInternal
    {
        /// <summary>
        ///   <para>Processor type</para>
        /// </summary>
        string ProcessorType
        {
            // DS1104 board details list no base interface and declare their processor, serial and
            // version fields themselves. DS1006 and DS1103, by contrast, attach
            // IPmBoardDetailsBase by name and add only a temperature.
            get;
        }
        /// <summary>
        ///   <para>Processor state</para>
        /// </summary>
        ProcessorState ProcessorState
        {
            // Typed by the ProcessorState enum and read-only, so callers can observe the processor
            // state but not change it through this interface.
            get;
        }
        /// <summary>
        ///   <para>Processor frequency</para>
        /// </summary>
        double ProcessorFrequency
        {
            // No unit is declared for this value or for BusFrequency. Compare the two only after
            // confirming they use the same scale.
            get;
        }
        /// <summary>
        ///   <para>Serial number</para>
        /// </summary>
        int SerialNumber
        {
            // The serial number is an int here and in DS2510 identification and connection
            // settings. Any non-numeric serial cannot be represented.
            get;
        }
        /// <summary>
        ///   <para>Board version</para>
        /// </summary>
        string BoardVersion
        {
            // The board version is kept as a free-form string, so nothing here parses or orders
            // versions.
            get;
        }
        /// <summary>
        ///   <para>Bus frequency</para>
        /// </summary>
        double BusFrequency
        {
            // A read-only double with no declared unit, like ProcessorFrequency.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1104MemoryInfo Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS1104MemoryInfo Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1104MemoryInfo", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1104MemoryInfoInternal
    {
        /// <summary>
        ///   <para>Flash EPROM size in bytes</para>
        /// </summary>
        int FlashEPROMSize
        {
            // DS1104 memory info has flash and global RAM only. Both are read-only int byte counts
            // capped at 2,147,483,647.
            get;
        }
        /// <summary>
        ///   <para> Global RAM size in bytes</para>
        /// </summary>
        int GlobalRAMSize
        {
            // Read-only, in bytes.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS1104PlatformInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS1104PlatformInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmBasePlatform",
            "IPmCalibrationPlatform",
            "IPmMeasurementPlatform",
            "IPmRealTimeApplicationSupportingPlatform",
            "IPmFlashRealTimeApplicationSupportingPlatform",
            "IPmVariableDescriptionSupportingPlatform",
            "IPmInventoryInformationSupportingPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS1104Platform", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS1104PlatformInternal
    {
        /// <summary>
        ///   <para>MemoryInfo subsystem of the DS1104 platform</para>
        /// </summary>
        IPmDS1104MemoryInfo MemoryInfo
        {
            // DS1104 declares only its three subsystem getters, with no NetClient or
            // ConnectionType. Its base list includes flash support but not I/O-platform support.
            get;
        }
        /// <summary>
        ///   <para>BoardDetails subsystem of the DS1104 platform</para>
        /// </summary>
        IPmDS1104BoardDetails BoardDetails
        {
            // Read-only. It returns DS1104 board details, which carry processor and board fields
            // directly rather than through a base interface.
            get;
        }
        /// <summary>
        ///   <para>GeneralSettings subsystem of the DS1104 platform</para>
        /// </summary>
        IPmDS1104GeneralSettings GeneralSettings
        {
            // Read-only getter for the DS1104 general settings subsystem.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS230xIOPlatformInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS230xIOPlatformInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmIOPlatform",
            "IPmRealTimeApplicationSupportingPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS230xIOPlatform", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS230xIOPlatformInternal
    {
        // The bus address is a read-only string, while PortAddress is a settable int. DS4505
        // declares the same PHSBusAddress and ModuleDescription but has no PortAddress or
        // GetRealTimeApplication.
        string PHSBusAddress
        {
            get;
        }
        // This is the only settable member of the DS230x interface, and it is a plain int with no
        // declared range.
        int PortAddress
        {
            get;
            set;
        }
        // Channel is a plain int with no range declared here. GetRealTimeApplication, whose
        // summary speaks of a port, also takes a Channel int. Both return strings per channel, and
        // how they handle an unknown channel is left to the implementing class.
        string ModuleDescription( int Channel );
        /// <summary>
        ///   <para>Gets the file path of the real-time application which uses the
        /// specified port.</para>
        /// </summary>
        string GetRealTimeApplication( int Channel );
    }
    /// <summary>
    ///   <para>IPmDS2510GeneralSettingsInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS2510GeneralSettingsInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmStartOnlineCalibrationBehaviorSettings",
            "IPmObserverSupportingPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS2510GeneralSettings", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS2510GeneralSettingsInternal
    {
        // A read-write flag. The start-online-calibration and observer settings of DS2510 come
        // only through the two names in BaseInterfacesAttribute.
        bool StartRealtimeApplicationAfterLoading
        {
            get;
            set;
        }

    }
    /// <summary>
    ///   <para>IPmDS2510HardwareInformation Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS2510HardwareInformation Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS2510HardwareInformation", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS2510HardwareInformationInternal
    {
        /// <summary>
        ///   <para>Product version</para>
        /// </summary>
        string ProductVersion
        {
            // Every hardware value on DS2510 is read-only. The version is a free-form string.
            get;
        }
        /// <summary>
        ///   <para>Board frequency</para>
        /// </summary>
        double Frequency
        {
            // The board frequency is a double with no declared unit.
            get;
        }
        /// <summary>
        ///   <para>CPU and architecture</para>
        /// </summary>
        string CPU
        {
            // A single string carries both CPU and architecture, so callers that need them apart
            // must split the text themselves.
            get;
        }
        /// <summary>
        ///   <para>RAM size in bytes</para>
        /// </summary>
        int RAMSize
        {
            // The RAM size is an int in bytes, so it reports at most 2,147,483,647 bytes.
            get;
        }
        /// <summary>
        ///   <para>Flash drive size in bytes</para>
        /// </summary>
        int FlashDriveSize
        {
            // The flash drive size is an int in bytes and has the same 2,147,483,647 ceiling.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS2510IdentificationInformation Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS2510IdentificationInformation Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS2510IdentificationInformation", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS2510IdentificationInformationInternal
    {
        /// <summary>
        ///   <para>Board type</para>
        /// </summary>
        string BoardType
        {
            // Identification is read-only, while ConnectionSettings exposes settable BoardName,
            // IPAddress and SerialNumber. They are separate objects, and these interfaces declare
            // nothing that keeps the two sets equal.
            get;
        }
        /// <summary>
        ///   <para>Serial number</para>
        /// </summary>
        int SerialNumber
        {
            // A read-only int, matching the settable SerialNumber in the connection settings.
            get;
        }
        /// <summary>
        ///   <para>Board name</para>
        /// </summary>
        string BoardName
        {
            // The read-only counterpart of the settable BoardName in the connection settings.
            get;
        }
        /// <summary>
        ///   <para>IP address</para>
        /// </summary>
        string IPAddress
        {
            // The IP address is a read-only string. No address type or format is enforced.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS2510PlatformConnectionSettings Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS2510PlatformConnectionSettings Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS2510PlatformConnectionSettings", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS2510PlatformConnectionSettingsInternal
    {
        /// <summary>
        ///   <para>Name of the controller board selected by the user</para>
        /// </summary>
        string BoardName
        {
            // Every connection field is read-write. Nothing in this interface validates the
            // strings or the serial number, so any checks must happen in the implementation or the
            // caller.
            get;
            set;
        }
        /// <summary>
        ///   <para>The board's IP address</para>
        /// </summary>
        string IPAddress
        {
            // A plain string. No address format is checked at this level.
            get;
            set;
        }
        /// <summary>
        ///   <para>Alias name defined by the user for the RCPBOARD target</para>
        /// </summary>
        string AliasName
        {
            // AliasName exists only in the connection settings and has no read-only twin in
            // Identification.
            get;
            set;
        }
        /// <summary>
        ///   <para>Board serial number</para>
        /// </summary>
        int SerialNumber
        {
            // A read-write int. It is the only numeric member of the connection settings.
            get;
            set;
        }

    }
    /// <summary>
    ///   <para>IPmDS2510PlatformInternal Interface (RCP Device)</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS2510PlatformInternal Interface (RCP Device)" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmBasePlatform",
            "IPmCalibrationPlatform",
            "IPmMeasurementPlatform",
            "IPmControllableRealTimeApplicationSupportingPlatform",
            "IPmIOPlatformSupportingPlatform",
            "IPmVariableDescriptionSupportingPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS2510Platform", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS2510PlatformInternal
    {
        /// <summary>
        ///   <para>Connection</para>
        /// </summary>
        IPmDS2510PlatformConnectionSettings ConnectionSettings
        {
            // DS2510 exposes five read-only subsystems. Its base list uses the Controllable
            // real-time-application interface instead of the plain one, and includes neither flash
            // nor inventory information.
            get;
        }
        /// <summary>
        ///   <para>Identification</para>
        /// </summary>
        IPmDS2510IdentificationInformation Identification
        {
            // Read-only board type, serial, name and address.
            get;
        }
        /// <summary>
        ///   <para>Software</para>
        /// </summary>
        IPmDS2510SoftwareInformation Software
        {
            // Read-only firmware, FPGA and BIOS version strings.
            get;
        }
        /// <summary>
        ///   <para>Board hardware</para>
        /// </summary>
        IPmDS2510HardwareInformation BoardHardware
        {
            // Read-only product version, frequency, CPU and sizes.
            get;
        }
        /// <summary>
        ///   <para>General settings</para>
        /// </summary>
        IPmDS2510GeneralSettings GeneralSettings
        {
            // Returns the DS2510 general settings, including StartRealtimeApplicationAfterLoading.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS2510SoftwareInformation Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDS2510SoftwareInformation Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS2510SoftwareInformation", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS2510SoftwareInformationInternal
    {
        /// <summary>
        ///   <para>Firmware version and boot application type.</para>
        /// </summary>
        string FirmwareVersion
        {
            // Every software field, including the two update dates, is a string. No date type or
            // parsing is implied, whereas the ECU database file exposes Date as System.DateTime.
            get;
        }
        /// <summary>
        ///   <para>Date of last firmware update.</para>
        /// </summary>
        string LastFirmwareUpdate
        {
            // The date is a string, so comparing or sorting these values compares text, not dates.
            get;
        }
        /// <summary>
        ///   <para>FPGA version</para>
        /// </summary>
        string FPGAVersion
        {
            // FPGA version and FPGA core version are separate read-only strings.
            get;
        }
        /// <summary>
        ///   <para>Date of last FPGA update</para>
        /// </summary>
        string LastFPGAUpdate
        {
            // A string date, like LastFirmwareUpdate.
            get;
        }
        /// <summary>
        ///   <para>FPGA core version</para>
        /// </summary>
        string FPGACoreVersion
        {
            // Read-only, and distinct from FPGAVersion.
            get;
        }
        /// <summary>
        ///   <para>BIOS version</para>
        /// </summary>
        string BIOSVersion
        {
            // The BIOS version is read-only text.
            get;
        }

    }
    /// <summary>
    ///   <para>IPmDS4505IOPlatformInternal Interface</para>
    /// </summary>
    [System.ComponentModel.Description( "IPmDS4505IOPlatformInternal Interface" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmIOPlatform"} )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmDS4505IOPlatform", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmDS4505IOPlatformInternal
    {
        // DS4505 lists only IPmIOPlatform as a base, without the real-time-application support
        // that DS230x lists. Its bus address is read-only and it has no settable port.
        string PHSBusAddress
        {
            get;
        }
        // This has the same per-channel string signature as DS230x ModuleDescription, with Channel
        // a plain int and no declared range.
        string ModuleDescription( int Channel );
    }
    /// <summary>
    ///   <para>IPmDisplayStatusInformationSupportingPlatform Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmDisplayStatusInformationSupportingPlatform Interface" )]
    public interface IPmDisplayStatusInformationSupportingPlatform
    {
        /// <summary>
        /// This interface and the flash interface below have neither the Internal suffix nor an
        /// InterfaceDeclarationAttribute, and are ComVisible(false). The flag is read-write.
        /// </summary>
        bool DisplayStatusInformation
        {
            get;
            set;
        }

    }
    /// <summary>
    /// A single database file entry. FullPath is read-write and Date is a read-only
    /// System.DateTime, so a file is repointed by setting FullPath.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsDatabaseFile", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsDatabaseFileInternal
    {
        /// <summary>
        /// This is the only settable member of the file entry.
        /// </summary>
        string FullPath
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }
        /// <summary>
        /// Read-only. A caller cannot set Date directly.
        /// </summary>
        System.DateTime Date
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// This file collection follows the pattern shared by every collection here: Count, a
    /// non-generic GetEnumerator and Item(object Index). Because the interface exposes
    /// GetEnumerator, C# foreach works on it, but elements come back as object. Writing the element
    /// type in the foreach performs the cast.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsDatabaseFiles", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsDatabaseFilesInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// A non-generic System.Collections.IEnumerator, so Current is object.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// Add takes no argument and returns an IPmECUDiagnosticsDatabaseFile whose FullPath is
        /// settable. Any path is therefore supplied on the returned object rather than to Add.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsDatabaseFile Add();
        /// <summary>
        /// Takes a directory name as a plain string. What it adds from the directory is decided by
        /// the implementation.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        void AddFilesFromDirectory( string directoryName );
        [System.ComponentModel.Description( "" )]
        void Remove();
        /// <summary>
        /// Index is typed object, so the signature accepts any key. The interface does not fix
        /// which key kinds are honoured.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsDatabaseFile Item( object Index );
    }
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsDatabase", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsDatabaseInternal
    {
        /// <summary>
        /// Update takes no argument. The database object is the entry point that ties its file
        /// list, vehicle selection and settable Name together.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        void Update();
        /// <summary>
        /// Read-only. The file list is reached here and modified through its own Add and
        /// AddFilesFromDirectory.
        /// </summary>
        IPmECUDiagnosticsDatabaseFiles DatabaseFiles
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Read-only. This is the path from the database to vehicles and then to logical links.
        /// </summary>
        IPmECUDiagnosticsVehicleSelection VehicleSelection
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Name is the only settable member of the database.
        /// </summary>
        string Name
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }

    }
    /// <summary>
    /// Envread, FaultclearAll, FaultclearSingle and FaultreadService each redeclare the same five
    /// name strings plus Select() and a read-only Selected. They do not list
    /// IPmECUDiagnosticsNamedObjectInternal as logical links and vehicles do, so a change to that
    /// shape must be made in each one.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsEnvread", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsEnvreadInternal
    {
        string DisplayName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string Description
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// UniqueName and DisplayName sit beside the three names that the named-object interface
        /// also declares.
        /// </summary>
        string UniqueName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string ShortName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string LongName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Selected has no setter, so at this level an item becomes selected only by calling
        /// Select().
        /// </summary>
        void Select();
        bool Selected
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// A collection of envread items. Besides Count, GetEnumerator and Item, it adds Selected() to
    /// return one item.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsEnvreads", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsEnvreadsInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsEnvread Item( object Index );
        /// <summary>
        /// Returns a single IPmECUDiagnosticsEnvread. The interface does not state what comes back
        /// when nothing is selected.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsEnvread Selected();
    }
    /// <summary>
    /// The clear-all item has the same shape as an envread: five read-only names, Select() and a
    /// read-only Selected.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultclearAll", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultclearAllInternal
    {
        string DisplayName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string Description
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string UniqueName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string ShortName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string LongName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// The only way to change selection at this level, since Selected has no setter.
        /// </summary>
        void Select();
        bool Selected
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// A collection of clear-all items with the same Count, GetEnumerator, Item and Selected()
    /// members as the envread collection.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultclearAlls", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultclearAllsInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsFaultclearAll Item( object Index );
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsFaultclearAll Selected();
    }
    /// <summary>
    /// The clear-single item, with the same name, Select() and Selected shape.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultclearSingle", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultclearSingleInternal
    {
        string DisplayName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string Description
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string UniqueName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string ShortName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string LongName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        void Select();
        bool Selected
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// A collection of clear-single items, also offering Selected().
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultclearSingles", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultclearSinglesInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsFaultclearSingle Item( object Index );
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsFaultclearSingle Selected();
    }
    /// <summary>
    /// The fault-read configuration holds the service collection and provides Selected() itself,
    /// because the FaultreadServices collection declares no Selected().
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultreadServiceConfiguration", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultreadServiceConfigurationInternal
    {
        /// <summary>
        /// Read-only. Count, enumeration and Item lookup happen on this collection.
        /// </summary>
        IPmECUDiagnosticsFaultreadServices FaultreadServices
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Returns one fault-read service, whose envread and fault-clear collections then become
        /// reachable.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsFaultreadService Selected();
    }
    /// <summary>
    /// A fault-read service has the usual name, Select() and Selected members, and also owns three
    /// sub-collections. These are its envreads, its single fault-clear services and its clear-all
    /// services, so choosing a service leads to its related services.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultreadService", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultreadServiceInternal
    {
        string DisplayName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string Description
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string UniqueName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string ShortName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string LongName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        void Select();
        bool Selected
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Read-only, and it returns the envread collection with its own Selected().
        /// </summary>
        IPmECUDiagnosticsEnvreads EnvreadServices
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Read-only collection of single-fault clear services for this fault-read service.
        /// </summary>
        IPmECUDiagnosticsFaultclearSingles FaultclearSingleServices
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Read-only collection of clear-all services for this fault-read service.
        /// </summary>
        IPmECUDiagnosticsFaultclearAlls FaultclearAllServices
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// This collection has only Count, GetEnumerator and Item. Selection is read through the
    /// configuration's Selected() instead.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsFaultreadServices", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsFaultreadServicesInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsFaultreadService Item( object Index );
    }
    /// <summary>
    /// A logical link gets its three names through the string base
    /// IPmECUDiagnosticsNamedObjectInternal. It adds a read-only Type, a settable Selected, a
    /// Parent link, settable Protocol and PhysicalConnection enums, and an untyped
    /// InterfaceSelection.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmECUDiagnosticsNamedObjectInternal"
    } )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsLogicalLink", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsLogicalLinkInternal
    {
        ECUDiagnosticsLogicalLinkType Type
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        // Unlike the other diagnostics items, a logical link is selected by setting this flag
        // rather than by calling a Select() method.
        bool Selected
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }
        // The parent is of the same public link type, so links can be walked upward by following
        // Parent repeatedly.
        IPmECUDiagnosticsLogicalLink Parent
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        // Read-write and typed by the ECUDiagnosticsProtocol enum.
        ECUDiagnosticsProtocol Protocol
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }
        // Read-write and typed by the ECUDiagnosticsPhysicalConnection enum.
        ECUDiagnosticsPhysicalConnection PhysicalConnection
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }
        // Typed object, so callers must cast it. The interface does not fix what type is returned.
        object InterfaceSelection
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// Pairs the logical-link collection with one read-write flag about creating variable
    /// descriptions for the selected links.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsLogicalLinkSelection", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsLogicalLinkSelectionInternal
    {
        /// <summary>
        /// This is the only settable member of the selection.
        /// </summary>
        bool CreateVariableDescriptionForSelectedLogicalLinks
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }
        /// <summary>
        /// Read-only. Each link in the collection carries its own Selected flag.
        /// </summary>
        IPmECUDiagnosticsLogicalLinks LogicalLinks
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// A collection of logical links with the same Count, GetEnumerator and Item(object) pattern.
    /// It declares no Selected().
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsLogicalLinks", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsLogicalLinksInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsLogicalLink Item( object Index );
    }
    /// <summary>
    /// Has no InterfaceDeclarationAttribute. Logical link, selected vehicle and vehicle each name
    /// it as a base by string, and each of those strings must match this interface's name exactly.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    public interface IPmECUDiagnosticsNamedObjectInternal
    {
        /// <summary>
        /// ShortName, LongName and Description are all read-only.
        /// </summary>
        string ShortName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string LongName
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string Description
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// The currently selected vehicle: its names through the named-object base plus the
    /// logical-link selection for that vehicle.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmECUDiagnosticsNamedObjectInternal"
    } )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsSelectedVehicle", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsSelectedVehicleInternal
    {
        // Read-only, and it leads to the logical links and the variable-description flag.
        IPmECUDiagnosticsLogicalLinkSelection LogicalLinkSelection
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// A vehicle entry has names through the named-object base and a Select() method. It declares
    /// no Selected property, unlike the other selectable items.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.BaseInterfacesAttribute( new string[] {
            "IPmECUDiagnosticsNamedObjectInternal"
    } )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsVehicle", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsVehicleInternal
    {
        [System.ComponentModel.Description( "" )]
        void Select();
    }
    /// <summary>
    /// Vehicles are picked with IPmECUDiagnosticsVehicle.Select(), while the current choice is read
    /// through SelectedVehicle, a different type that adds LogicalLinkSelection. These interfaces
    /// alone do not tie the two together.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsVehicleSelection", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsVehicleSelectionInternal
    {
        /// <summary>
        /// Read-only. Reads the chosen vehicle as an IPmECUDiagnosticsSelectedVehicle, not as an
        /// IPmECUDiagnosticsVehicle.
        /// </summary>
        IPmECUDiagnosticsSelectedVehicle SelectedVehicle
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Read-only collection of the vehicles that can be chosen.
        /// </summary>
        IPmECUDiagnosticsVehicles Vehicles
        {
            [System.ComponentModel.Description( "" )]
            get;
        }

    }
    /// <summary>
    /// A collection of vehicles with the same Count, GetEnumerator and Item(object) pattern.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmECUDiagnosticsVehicles", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmECUDiagnosticsVehiclesInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmECUDiagnosticsVehicle Item( object Index );
    }
    /// <summary>
    /// Two read-only strings with no InterfaceDeclarationAttribute. The member names are kept as
    /// declared.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    public interface IPmECUInformationBaseInternal
    {
        string EPK_Image
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        string EPK_A2L
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
    }
    /// <summary>
    /// The Ethernet settings consist of a single read-write EthernetProtocol enum value.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmEthernetSettings", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmEthernetSettingsInternal
    {
        EthernetProtocol EthernetProtocol
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }

    }
    /// <summary>
    ///   <para>IPmFlashRealTimeApplicationSupportingPlatform Interface</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    [System.ComponentModel.Description( "IPmFlashRealTimeApplicationSupportingPlatform Interface" )]
    public interface IPmFlashRealTimeApplicationSupportingPlatform
    {
        /// <summary>
        ///   <para>Clear complete flash memory</para>
        /// </summary>
        void ClearCompleteFlash();
        /// <summary>
        ///   <para>Load application to flash memory</para>
        /// </summary>
        void LoadRealTimeApplicationToFlash( string ApplicationFullPath );
    }
    /// <summary>
    /// A FlexRay controller property. Name is read-only and Value is a read-write string, so
    /// numeric settings travel as text and must be parsed by the caller.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmFlexRayCommunicationControllerProperty", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmFlexRayCommunicationControllerPropertyInternal
    {
        string Name
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// A string in both directions. No type or range check is declared here.
        /// </summary>
        string Value
        {
            [System.ComponentModel.Description( "" )]
            get;
            set;
        }

    }
    /// <summary>
    /// A collection of controller properties, following the same Count, GetEnumerator and
    /// Item(object) pattern as the diagnostics collections.
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmFlexRayCommunicationControllerSettings", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmFlexRayCommunicationControllerSettingsInternal
    {
        [System.ComponentModel.Description( "" )]
        int Count
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        [System.ComponentModel.Description( "" )]
        System.Collections.IEnumerator GetEnumerator();
        [System.ComponentModel.Description( "" )]
        IPmFlexRayCommunicationControllerProperty Item( object Index );
    }
    /// <summary>
    /// A controller refers back to its owning FlexRay interface, has a read-only index and offers
    /// Select().
    /// </summary>
    [System.ComponentModel.Description( "" )]
    [global::torneTec.Common.Types.InterfaceGenerator.InterfaceDeclarationAttribute( "torneTec.PlatformManagement.Automation", "IPmFlexRayController", System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch )]
    public interface IPmFlexRayControllerInternal
    {
        IPmFlexRayInterface Interface
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Read-only. The interface declares no range or starting value for the index.
        /// </summary>
        int ControllerIndex
        {
            [System.ComponentModel.Description( "" )]
            get;
        }
        /// <summary>
        /// Select takes no arguments. Which controller is selected is decided by the object it is
        /// called on.
        /// </summary>
        [System.ComponentModel.Description( "" )]
        void Select();
    }
}
