// Stand-in for the CodeMeter .NET API (namespace CodeMeter) of the CodeMeter licence runtime,
// which no registry here serves. It holds only the members that the licensing layer calls.
// The runtime it stands for has no container and grants no access: CmAccess2 answers null,
// CmGetBoxes an empty list, every operation false, and the last error says why.
using System;
using System.Collections.Generic;
using System.IO;

namespace CodeMeter
{
    /// <summary>Error codes of the runtime.</summary>
    public enum ErrorCodes
    {
        NoError = 0,
        InvalidHandle,
        BoxNotFound,
        ServerNotFound,
        NoLicense,
    }

    /// <summary>A handle the runtime hands out for an opened container, firm item or licence.</summary>
    public class HCMSysEntry
    {
    }

    public class Api
    {
        private ErrorCodes lastError = ErrorCodes.NoError;

        public ErrorCodes CmGetLastErrorCode2()
        {
            return this.lastError;
        }

        /// <summary>Opens an access; no container is attached, so none is ever found.</summary>
        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            // The error depends only on the option: Lan gives ServerNotFound and any other option
            // gives BoxNotFound. The fields of access are ignored, whereas the CodeMeter runtime
            // uses them to choose which container to open.
            this.lastError = option == CmAccessOption.Lan ? ErrorCodes.ServerNotFound : ErrorCodes.BoxNotFound;
            return null;
        }

        public bool CmRelease(HCMSysEntry handle)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public CmBoxInfo[] CmGetBoxes(HCMSysEntry handle, CmGetBoxesOption option)
        {
            // Only a null handle is checked, and the option is ignored. A non-null handle clears
            // the error to NoError but still yields no boxes, whereas the CodeMeter runtime lists
            // the boxes it finds.
            this.lastError = handle == null ? ErrorCodes.InvalidHandle : ErrorCodes.NoError;
            return new CmBoxInfo[0];
        }

        public CmBoxEntry2[] CmGetBoxContents2(HCMSysEntry handle, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo box)
        {
            this.lastError = ErrorCodes.InvalidHandle;
            return new CmBoxEntry2[0];
        }

        public object CmGetInfo(HCMSysEntry handle, CmGetInfoOption option)
        {
            this.lastError = ErrorCodes.InvalidHandle;
            return null;
        }

        public bool CmGetRemoteContextBuffer(HCMSysEntry handle, CmGetContextFileOption option, uint[] firmCodes, out string context)
        {
            context = string.Empty;
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmExecuteRemoteUpdate(HCMSysEntry handle, CmExecuteRemoteUpdateOption option, string update, string extendedInfo, out CmFas[] results)
        {
            results = new CmFas[0];
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmExecuteRemoteUpdate(HCMSysEntry handle, CmExecuteRemoteUpdateOption option, byte[] update, string extendedInfo, out CmFas[] results)
        {
            results = new CmFas[0];
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public byte[] CmCreateSequence(HCMSysEntry handle, GlobalProgrammingOption option, ref CmCreateItem item, CmProgramUpdateFirmItem update)
        {
            this.lastError = ErrorCodes.InvalidHandle;
            return null;
        }

        public byte[] CmCreateSequence(HCMSysEntry handle, GlobalProgrammingOption option, ref CmCreateItem item, CmProgramUpdateProductItem update)
        {
            this.lastError = ErrorCodes.InvalidHandle;
            return null;
        }

        public bool CmCreateProductItemOption(HCMSysEntry handle, CmCreateProductItemOptionOption option, CmCreatePioProductCode pio)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmCreateProductItemOption(HCMSysEntry handle, CmCreateProductItemOptionOption option, CmCreatePioUserData pio)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmProgram(HCMSysEntry handle, GlobalProgrammingOption option, byte[] sequence)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmLtCreateContext(HCMSysEntry handle, CmLtFlags flags, CmLtRequest request, byte[] extension, out byte[] remoteRequest)
        {
            remoteRequest = null;
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmLtDoTransfer(HCMSysEntry handle, CmLtFlags flags, CmLtTransfer transfer, byte[] remoteRequest, out byte[] remoteUpdate)
        {
            remoteUpdate = null;
            return this.Fail(ErrorCodes.NoLicense);
        }

        public bool CmLtImportUpdate(HCMSysEntry handle, CmLtFlags flags, byte[] remoteUpdate)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmLtCreateReceipt(HCMSysEntry handle, CmLtFlags flags, CmLtRequest request, out byte[] remoteReceipt)
        {
            remoteReceipt = null;
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmLtConfirmTransfer(HCMSysEntry handle, CmLtFlags flags, byte[] remoteReceipt)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        public bool CmLtCleanup(HCMSysEntry handle, CmLtCleanupOption option)
        {
            return this.Fail(ErrorCodes.InvalidHandle);
        }

        private bool Fail(ErrorCodes error)
        {
            this.lastError = error;
            return false;
        }
    }

    /// <summary>The CodeMeter servers that advertise themselves in the network.</summary>
    public static class CmServer
    {
        public static string[] GetServerAddresses()
        {
            // no server of this runtime is known
            return new string[0];
        }
    }

    /// <summary>A point in time as seconds since 2000-01-01 (UTC).</summary>
    public class CmTime
    {
        private static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public CmTime()
        {
        }

        public CmTime(uint secondsSince01_01_2000)
        {
            this.SecondsSince01_01_2000 = secondsSince01_01_2000;
        }

        public CmTime(DateTime time)
        {
            this.SecondsSince01_01_2000 = (uint)Math.Max(0, (time.ToUniversalTime() - Epoch).TotalSeconds);
        }

        public uint SecondsSince01_01_2000 { get; set; }

        public DateTime GetDateTime()
        {
            return Epoch.AddSeconds(this.SecondsSince01_01_2000);
        }
    }

    public static class CmConvert
    {
        /// <summary>The entry option is in the low 16 bits of an entry's Ctrl (the high ones hold the product code).</summary>
        public static GlobalEntryOption ToGlobalEntryOption(uint ctrl)
        {
            return (GlobalEntryOption)(ctrl & 0xFFFF);
        }
    }

    public class CmAccess
    {
        [Flags]
        public enum Option : uint
        {
            None = 0,
            CmAccessReadOnly = 0x1,
            CmAccessForce = 0x2,
            UseFirmCodeAccessOnly = 0x4,
            UseGlobalConfig = 0x8,
            LogCtrlPreAddCountIsActivationLicenseId = 0x10,
        }
    }

    public class CmAccess2
    {
        public CmAccess.Option Ctrl { get; set; }
        public ushort BoxMask { get; set; }
        public uint SerialNumber { get; set; }
        public uint FirmCode { get; set; }
        public uint ProductCode { get; set; }
        public uint ProductItemReference { get; set; }
        public string Servername { get; set; }
    }

    public class CmBoxInfo
    {
        public ushort BoxMask { get; set; }
        public uint SerialNumber { get; set; }
        public byte MajorVersion { get; set; }
        public byte MinorVersion { get; set; }
    }

    public class CmBoxStatus
    {
        public uint Status { get; set; }
    }

    public class CmBoxEntry
    {
        public string FirmItemText { get; set; }
        public uint FirmAccessCounter { get; set; }
    }

    public class CmBoxEntry2
    {
        [Flags]
        public enum LQFlags : uint
        {
            None = 0,
            IsServerRestricted = 0x1,
        }

        public enum Status
        {
            None = 0,
            LtErrorExpired,
            LtErrorReturned,
        }

        public uint FirmCode { get; set; }
        public uint ProductCode { get; set; }
        public ushort ProductItemRef { get; set; }
        public ushort ModuleRef { get; set; }
        public uint FeatureMap { get; set; }
        public string FirmItemText { get; set; }
        public uint SetPios { get; set; }
        public LQFlags LicenseQuantityFlags { get; set; }
        public uint LicenseQuantity { get; set; }
        public uint LingerTime { get; set; }
        public uint UnitCounter { get; set; }
        public uint UsagePeriodLifeTime { get; set; }
        public CmTime ActivationTime { get; set; } = new CmTime();
        public CmTime ExpirationTime { get; set; } = new CmTime();
        public CmTime MaintenancePeriodStart { get; set; } = new CmTime();
        public CmTime MaintenancePeriodEnd { get; set; } = new CmTime();
        public CmTime UsagePeriodStartTime { get; set; } = new CmTime();
        public CmTime TransferBorrowExpirationTime { get; set; } = new CmTime();
        public Status TransferStatus { get; set; }
        public ushort TransferBoxMask { get; set; }
        public uint TransferSerialNumber { get; set; }
        public byte[] TransferId { get; set; }
    }

    public class CmPiEntryBase
    {
        public ushort ProductItemRef { get; set; }
        public uint UsagePeriodLifeTime { get; set; }
        public uint ExpirationTimeSecondsSince01_01_2000 { get; set; }
        public uint MaintenancePeriodStartSecondsSince01_01_2000 { get; set; }
        public uint MaintenancePeriodEndSecondsSince01_01_2000 { get; set; }
        public uint UsagePeriodStartTimeSecondsSince01_01_2000 { get; set; }
    }

    public class CmNetInfoCluster
    {
        public ushort ProductItemRef { get; set; }
        public uint Serial { get; set; }
        public ushort Mask { get; set; }
        public uint FirmCode { get; set; }
        public uint UsedLicenses { get; set; }
        public uint FreeLicenses { get; set; }
    }

    public class CmEntryData
    {
        public uint Ctrl { get; set; }
        public uint DataLen { get; set; }
        public byte[] Data { get; set; }
    }

    public class CmActLicenseInfo2
    {
        public string CmActId { get; set; }
    }

    public class CmInternalEntryInfo
    {
        public uint FirmItemReference { get; set; }
        public uint ProductItemReference { get; set; }
        public uint FirmItemType { get; set; }
        public uint FirmUpdateCounter { get; set; }
    }

    public class CmFas
    {
        public ushort Mask { get; set; }
        public uint Serial { get; set; }
    }

    public class CmLtHistory
    {
        public enum HistoryStatus
        {
            CmLthCurrent,
            cmLtAborted,
            cmLtInUseTransit,
        }

        public HistoryStatus Status { get; set; }
        public ushort BoxMask { get; set; }
        public uint SerialNumber { get; set; }
        public byte[] TransferId { get; set; }
    }

    public class CmLtTransferOptions
    {
        public enum eTransferType
        {
            cmLtTransferTypeNone,
            cmLtTransferTypeBorrow,
        }

        public eTransferType TransferType { get; set; }
        public uint TransferDepth { get; set; }
        public uint MaxBorrowPeriod { get; set; }
        public string[] TargetIds { get; set; } = new string[0];
    }

    public class CmLtRequest
    {
        public uint FirmCode { get; set; }
    }

    public class CmLtTransfer
    {
        [Flags]
        public enum Option : uint
        {
            None = 0,
            UseSimpleItems = 0x1,
        }

        public Option Ctrl { get; set; }
        public CmTime BorrowExpirationTime { get; set; }
    }

    public class CmProgramBoxControl
    {
        public enum Option : uint
        {
            Default = 0,
            Indicator = 1,
        }

        public Option Ctrl { get; set; }
        public uint IndicatorFlags { get; set; }
    }

    public class CmProgramUpdateFirmItem
    {
        public enum Option : uint
        {
            None = 0,
            Text = 1,
        }

        public Option Ctrl { get; set; }
        public uint FirmItemReference { get; set; }
        public string Text { get; set; }
    }

    public class CmProgramUpdateProductItem
    {
        public uint FirmItemReference { get; set; }
        public uint ProductItemReference { get; set; }
    }

    public class CmCreateItem
    {
        public uint FirmCode { get; set; }
        public uint FirmItemType { get; set; }
        public uint FirmUpdateCounter { get; set; }
        public uint ProductCode { get; set; }
        public CmBoxInfo BoxInfoUser { get; set; }
    }

    public class CmCreatePioProductCode
    {
        public enum Option : uint
        {
            TvbNone = 0,
        }

        public Option TvbCtrl { get; set; }
        public uint FirmItemReference { get; set; }
        public uint ProductItemReference { get; set; }
        public uint ProductCode { get; set; }
    }

    public class CmCreatePioUserData
    {
        public byte[] Data { get; set; }
    }

    public enum CmGetBoxesOption
    {
        Dongle,
        Act,
    }

    public enum CmGetBoxContentsOption
    {
        Firmitem,
    }

    public enum CmAccessOption
    {
        Local,
        Lan,
        LocalLan,
    }

    public enum CmGetInfoOption
    {
        BoxItemInfo,
        BoxItemInfoEntry,
        BoxStatus,
        ProductItemInfoExtended,
        CmActLicenseInfo2,
        LicenseTransferInfo2,
        CmInternalEntryInfo,
        CmGetTransferOptions,
        CmGetTransferHistory,
        CmGetLicenseInfoCluster,
        CmGetEntryData,
        CmGetInternalInfo,
    }

    public enum GlobalProgrammingOption
    {
        Local,
        BoxControl,
        CMAccessUpdateMaintenance,
    }

    /// <summary>Entry options; as bits they also mark which options an entry has set (SetPios).</summary>
    [Flags]
    public enum GlobalEntryOption : uint
    {
        CMReadFeatureMap = 0x1,
        CMReadCount = 0x2,
        CMReadText = 0x4,
        CMReadUserdata = 0x8,
        CMReadProtectedBin = 0x10,
        CMReadExtProtectedBin = 0x20,
    }

    public enum CmGetContextFileOption
    {
        Default,
    }

    public enum CmExecuteRemoteUpdateOption
    {
        AddCount,
    }

    [Flags]
    public enum CmLtFlags : uint
    {
        None = 0,
        Zip = 0x1,
        UseContentKey = 0x2,
    }

    public enum CmLtCleanupOption
    {
        ReturnedToServer,
        UndoRequest,
    }

    [Flags]
    public enum CmCreateProductItemOptionOption : uint
    {
        CmCreateAdd = 0x1,
        CmCreateUpdate = 0x2,
        CmCreateProductCode = 0x4,
        CmCreateRestoreUserData = 0x8,
        CmCreateOVerData = 0x10,
        CmCreateUseExtFirmItem = 0x20,
    }
}

namespace CodeMeter.Managing
{
    public static class Serializer
    {
        /// <summary>The programming block of a box control: Ctrl and IndicatorFlags, little endian.</summary>
        public static byte[] ToByteArray(CmProgramBoxControl control)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((uint)control.Ctrl);
                writer.Write(control.IndicatorFlags);
                return stream.ToArray();
            }
        }
    }
}
