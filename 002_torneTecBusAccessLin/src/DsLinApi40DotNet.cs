/*
 * Defines the plain value types shared with a LIN bus access layer: int-backed enums for
 * acceptance filtering, data kinds, channel capabilities, checksum and protocol choices, error
 * codes and frame flags, plus one fixed-layout statistics struct. None of them carries behavior.
 * BusStatistics and BusStatisticsFlag go together, since each flag bit names one statistics field
 * after Flags, in the same order.
 */
namespace torneTec.BusAccess.Lin
{
	using System;
	using System.Runtime.InteropServices;

    public enum AcceptanceFilter : int
    {
        /// <summary>
        /// -1 has every bit set, while BlockAllIds is 0 with no bits set.
        /// </summary>
        AcceptAllIds = -1,
        BlockAllIds = 0
    }

    public enum BusDataType : int
    {
        DataFrame = 1,
        BusStatistics = 2
    }

    /// <summary>
    /// Fields are laid out in declared order with 8-byte packing, so padding follows the single
    /// bytes: Flags sits at 0, MeasuredBaudrate at 4, BusLoad at 8, and AvgCycleTime moves up to
    /// 16. Likewise HeaderTolerance and ResponseTolerance sit at 104 and 105, HeaderDuration at
    /// 112, and the struct ends at 152. Reordering or retyping any field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct BusStatistics
    {
        public uint Flags;
        public uint MeasuredBaudrate;
        public byte BusLoad;
        public ulong AvgCycleTime;
        public ulong MinCycleTime;
        public ulong MaxCycleTime;
        public uint SleepCommands;
        public uint WakeupCommands;
        public uint RxResponses;
        public uint TxResponses;
        public uint ETFRxResponses;
        public uint ETFTxResponses;
        public uint BusErrors;
        public uint DetectedResponseErrors;
        public uint RxResponseErrors;
        public uint TxResponseErrors;
        public uint ETFRxResponseErrors;
        public uint ETFTxResponseErrors;
        public uint ETFCollisions;
        public uint ResolvedETFCollisions;
        public uint DiagNoResponse;
        public uint RxBufferOverflows;
        public byte HeaderTolerance;
        public byte ResponseTolerance;
        public ulong HeaderDuration;
        public ulong ResponseDuration;
        public ulong ResponseSpaceDuration;
        public ulong WakeUpDuration;
        public ulong MasterInitDuration;
    }

    /// <summary>
    /// Values are the powers of two from 1 to 134217728, 28 bits in total, so they combine freely;
    /// None is the empty set.
    /// </summary>
    [FlagsAttribute()]
    public enum BusStatisticsFlag : int
    {
        MeasuredBaudrate = 1,
        BusLoad = 2,
        AvgCycleTime = 4,
        MinCycleTime = 8,
        MaxCycleTime = 16,
        SleepCommands = 32,
        WakeupCommands = 64,
        RxResponses = 128,
        TxResponses = 256,
        EtfRxResponses = 512,
        EtfTxResponses = 1024,
        BusErrors = 2048,
        DetectedResponseErrors = 4096,
        RxResponseErrors = 8192,
        TxResponseErrors = 16384,
        EtfRxResponseErrors = 32768,
        EtfTxResponseErrors = 65536,
        EtfCollisions = 131072,
        ResolvedEtfCollisions = 262144,
        DiagNoResponse = 524288,
        RxBufferOverflows = 1048576,
        HeaderTolerance = 2097152,
        ResponseTolerance = 4194304,
        HeaderDuration = 8388608,
        ResponseDuration = 16777216,
        ResponseSpaceDuration = 33554432,
        WakeUpDuration = 67108864,
        MasterInitDuration = 134217728,
        None = 0
    }

    public enum ChannelCapability : int
    {
        FixedControllerConfiguration = 1,
        BusStatistics = 2
    }

    public enum ChannelsSearchAttributeType : int
    {
        IpV4Address = 1
    }

    public enum ChecksumType : int
    {
        Classic = 1,
        Enhanced = 2,
        Autodetect = 3
    }

    public enum ErrorCode : int
    {
        /// <summary>
        /// Zero means success; the one negative value, VendorSpecific, stands apart from the
        /// positive codes.
        /// </summary>
        NoError = 0,
        InvalidPointer = 1,
        OutOfMemory = 2,
        FunctionNotSupported = 3,
        InvalidParameter = 4,
        LoadVendorApi = 5,
        MapVendorApiFunctions = 6,
        VendorApiNotSupported = 7,
        VendorApiNotLoaded = 8,
        ChannelNotFound = 9,
        InvalidChannelHandle = 10,
        ChannelNotInitialized = 11,
        ChannelActivated = 12,
        ChannelNotActivated = 13,
        NoAccessPermission = 14,
        GetVendorInformation = 15,
        GetAvailableChannels = 16,
        RegisterChannel = 17,
        ChannelNotAccessible = 18,
        VendorSpecific = -1
    }

    [FlagsAttribute()]
    public enum FrameFlag : int
    {
        Tx = 1,
        Wakeup = 2,
        Sleep = 4,
        EnhancedChecksum = 2048,
        ErrChecksum = 4096,
        ErrDlc = 8192,
        ErrParity = 16384,
        ErrSync = 32768,
        ErrNoResponse = 65536,
        ErrCorruptFrame = 131072,
        None = 0
    }

    public enum Mode : int
    {
        Master = 1,
        Slave = 2
    }

    public enum Protocol : int
    {
        /// <summary>
        /// These are sequential codes rather than version numbers, so Version22 is 4.
        /// </summary>
        Version13 = 1,
        Version20 = 2,
        Version21 = 3,
        Version22 = 4
    }
}
