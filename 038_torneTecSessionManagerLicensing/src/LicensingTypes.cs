using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.SessionManager.Licensing.Gateway;

namespace torneTec.SessionManager.Licensing
{
    /// <summary>
    /// Firm codes and CodeMeter tool locations of the licensing layer.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The UFC firm code: 6000107, or the test firm code 6000010 when the test UFC is configured.
        /// </summary>
        internal static uint FirmCode
        {
            get { return ApplicationSettings.FirmCodeSupport == FirmCodeSupport.TestUfc ? 6000010u : 6000107u; }
        }

        /// <summary>
        /// The firm code of '2-' dongles (before UFC): 102372, or 10 beside the test firm code.
        /// </summary>
        internal static uint PreUfcFirmCode
        {
            get { return FirmCode == 6000107u ? 102372u : 10u; }
        }

        internal static uint[] PreUfcFirmCodes
        {
            get { return new[] { PreUfcFirmCode }; }
        }

        /// <summary>
        /// The CodeMeter tool cmu32, found through the registry value 'ExePath' of the CodeMeter runtime; null when absent.
        /// </summary>
        internal static string CodeMeterCmuExecutablePath
        {
            get { return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WIBU-SYSTEMS\CodeMeter\Setup", "ExePath", null) as string; }
        }

        /// <summary>
        /// %programdata%\CodeMeter\dongle.fw
        /// </summary>
        internal static string CodeMeterDongleFirmwareUpdateFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CodeMeter", "dongle.fw"); }
        }
    }

    internal enum FirmCodeSupport
    {
        TornetecUfc,
        TestUfc,
    }

    /// <summary>
    /// Application wide licensing settings (from Properties.Settings).
    /// </summary>
    internal static class ApplicationSettings
    {
        internal static FirmCodeSupport FirmCodeSupport
        {
            get { return Properties.Settings.Default.FirmCodeSupport; }
        }

        /// <summary>
        /// Seconds taken off the longest borrow period when borrowing automatically.
        /// </summary>
        internal static uint AutomaticBorrowTimeReduction
        {
            get { return Properties.Settings.Default.AutomaticBorrowTimeReduction; }
        }

        /// <summary>
        /// Number of current transfer history items above which returned items are cleaned up.
        /// </summary>
        internal static int LicenseHistoryCleanupLimit
        {
            get { return Properties.Settings.Default.LicenseHistoryCleanupLimit; }
        }
    }

    internal enum CmContainerType
    {
        Box,
        Act,
        CmDongle = Box,
    }

    internal enum CmContainerLocation
    {
        Local,
        LAN,
    }

    internal enum LicenseType
    {
        Unknown,
        Standard,
        PlatformBound,
        Named,
        TornetecId,
        WibuKeyId,
        ProtectionOnly,
    }

    internal enum BorrowType
    {
        None,
        Borrowable,
        Borrowed,
    }

    /// <summary>
    /// A licence ticket as the gateway describes it.
    /// </summary>
    internal class CmTicket
    {
        internal CmTicket(JsonGetTicketInformation ticketInformation)
        {
            this.TicketNo = ticketInformation.Result.TicketNo;
            this.IsReturnAllowed = ticketInformation.Result.ReturnAllowed;
        }

        internal string TicketNo { get; }

        internal bool IsReturnAllowed { get; }

        internal bool ReturnAllowed()
        {
            return this.IsReturnAllowed;
        }
    }

    /// <summary>
    /// Information about one borrow, taken from a transfer history item.
    /// </summary>
    internal class CmBorrowedLicenseInfo
    {
        internal CmBorrowedLicenseInfo(CodeMeter.CmLtHistory historyItem)
        {
            this.SerialNumber = ExtensionMethods.ToSerialNumber(historyItem.BoxMask, historyItem.SerialNumber);
            this.TransferId = historyItem.TransferId.ToHexString();
        }

        internal string SerialNumber { get; }

        internal string TransferId { get; }
    }

    /// <summary>
    /// Activates licence tickets on a container through the gateway.
    /// </summary>
    internal static class LicenseTransfer
    {
        internal static CallResult ActivateLicenses(CmContainer container, List<CmTicket> tickets, bool preferLocalActivation)
        {
            foreach (CmTicket ticket in tickets)
            {
                CallResult result = container.GetRemoteContextBuffer(out string context);
                if (result.Type != CallResultType.Ok)
                {
                    return result;
                }

                result = new JsonCall().ActivateTicket(ticket.TicketNo, context, out JsonActivateTicket activation);
                if (result.Type != CallResultType.Ok)
                {
                    return result;
                }

                result = container.SetRemoteUpdateBuffer(activation.Result.UpdateContext);
                if (result.Type != CallResultType.Ok)
                {
                    return result;
                }
            }

            return new CallResult(CallResultType.Ok);
        }
    }

    internal static class ExtensionMethods
    {
        /// <summary>
        /// BoxMask-SerialNumber, e.g. "3-1234567".
        /// </summary>
        internal static string ToSerialNumber(this ushort boxMask, uint serialNumber)
        {
            return boxMask + "-" + serialNumber;
        }

        internal static string SerialNumber(CmContainerInfo info)
        {
            return info.BoxMask.ToSerialNumber(info.SerialNumber);
        }

        internal static string Version(this CmContainerInfo info)
        {
            return info.MajorVersion + "." + info.MinorVersion;
        }

        internal static CodeMeter.CmTime ToCmTime(this DateTime time)
        {
            return new CodeMeter.CmTime(time);
        }

        internal static string ToHexString(this byte[] bytes)
        {
            return bytes == null ? string.Empty : BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        internal static string GetCommaSeparatedStrings(this IEnumerable<string> items)
        {
            return string.Join(", ", items);
        }

        internal static string GetCommaSeperatedSerialNumbers(this IEnumerable<CmContainerInfo> items)
        {
            return string.Join(", ", items.Select(SerialNumber));
        }

        internal static bool IsContained(this IEnumerable<CmContainerInfo> items, CmContainerInfo item)
        {
            return items.Any(x => SerialNumber(x) == SerialNumber(item));
        }
    }
}
