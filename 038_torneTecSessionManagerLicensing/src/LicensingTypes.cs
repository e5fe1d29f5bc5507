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

        /// <summary>
        /// The firm code of the WibuKey (WibuBox) licences before CodeMeter.
        /// </summary>
        internal static int WibuKeyFirmCode
        {
            get { return Properties.Settings.Default.WibuKeyFirmCode; }
        }

        /// <summary>
        /// Product codes of the container's own items (1: WibuKey ID, 3: torneTec ID, 2), which hold no licence to list.
        /// </summary>
        internal static List<uint> HiddenProductCodes
        {
            get { return new List<uint> { 1, 2, 3 }; }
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

        /// <summary>
        /// Whether borrowing of network licences is offered.
        /// </summary>
        internal static bool SupportBorrowing
        {
            get { return Properties.Settings.Default.SupportBorrowing; }
        }

        /// <summary>
        /// How often the WibuKey ID entry update is tried again during a WibuBox migration.
        /// </summary>
        internal static int WibuKeyIdMigrationMaxCount
        {
            get { return Properties.Settings.Default.WibuKeyIdMigrationMaxCount; }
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
        Remote = LAN,
        LanAndLocal,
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

    internal enum ConfirmationState
    {
        Unknown,
        NotRequired,
        ReceiptRequired,
        Confirmed,
    }

    /// <summary>
    /// A licence ticket as the gateway describes it.
    /// </summary>
    internal class CmTicket
    {
        internal CmTicket(JsonGetTicketInformation ticketInformation)
        {
            this.WrappedItem = ticketInformation;
            this.TicketNo = ticketInformation.Result.TicketNo;
            this.IsReturnAllowed = ticketInformation.Result.ReturnAllowed;
        }

        internal JsonGetTicketInformation WrappedItem { get; private set; }

        internal string TicketNo { get; }

        internal string Identification
        {
            get { return this.TicketNo; }
        }

        internal bool IsReturnAllowed { get; private set; }

        internal JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense MainLicense
        {
            get { return this.GetMainLicense(); }
        }

        internal bool ReturnAllowed()
        {
            return this.IsReturnAllowed;
        }

        /// <summary>
        /// The licence marked as main licence of the ticket, else its first licence; null when it has none.
        /// </summary>
        internal JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense GetMainLicense()
        {
            var licenses = this.WrappedItem.Result.Licenses;
            if (licenses == null || licenses.Length == 0)
            {
                return null;
            }

            return licenses.FirstOrDefault(license => license.IsMainLicense) ?? licenses[0];
        }

        internal string GetCurrentContainerSerial()
        {
            return this.WrappedItem.Result.CurrentSerialNo ?? string.Empty;
        }

        internal string GetSerialForLatestTransfer()
        {
            return this.WrappedItem.Result.LatestTransferSerialNo ?? string.Empty;
        }

        internal ConfirmationState GetConfirmationState()
        {
            ConfirmationState state;
            return Enum.TryParse(this.WrappedItem.Result.ConfirmationState, true, out state) ? state : ConfirmationState.Unknown;
        }

        /// <summary>
        /// Reads the ticket information from the gateway again.
        /// </summary>
        internal CallResult Refresh()
        {
            CallResult result = new JsonCall().GetTicketInformation(this.TicketNo, out JsonGetTicketInformation ticketInformation);
            if (result.Type == CallResultType.Ok && ticketInformation != null && ticketInformation.Result != null)
            {
                this.WrappedItem = ticketInformation;
                this.IsReturnAllowed = ticketInformation.Result.ReturnAllowed;
            }

            return result;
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
    /// Activates, updates and deactivates licence tickets on a container (or for a container's context file) through the gateway.
    /// </summary>
    internal static class LicenseTransfer
    {
        internal static CallResult ActivateLicenses(CmContainer container, List<CmTicket> tickets, bool preferLocalActivation)
        {
            foreach (CmTicket ticket in tickets)
            {
                CallResult result = ActivateOrUpdateLicense(container, ticket, Constants.FirmCode, preferLocalActivation);
                if (result.Type != CallResultType.Ok)
                {
                    return result;
                }
            }

            return new CallResult(CallResultType.Ok);
        }

        /// <summary>
        /// Activates (or updates) one ticket on the container: its context for firmCode goes to the gateway, the answer is programmed.
        /// </summary>
        internal static CallResult ActivateOrUpdateLicense(CmContainer container, CmTicket ticket, uint firmCode, bool preferLocalActivation)
        {
            CallResult result = container.GetRemoteContextBuffer(firmCode, out string context);
            if (result.Type != CallResultType.Ok)
            {
                return result;
            }

            result = new JsonCall().ActivateTicket(ticket.TicketNo, context, out JsonActivateTicket activation);
            if (result.Type != CallResultType.Ok)
            {
                return result;
            }

            return container.SetRemoteUpdateBuffer(activation.Result.UpdateContext);
        }

        /// <summary>
        /// File based activation: the update for the context file's container, one ticket after the other; responseFileContent is the last update.
        /// </summary>
        internal static CallResult ActivateOrUpdateLicenses(string contextFileContent, List<CmTicket> tickets, out string responseFileContent, bool preferLocalActivation)
        {
            responseFileContent = string.Empty;
            foreach (CmTicket ticket in tickets)
            {
                CallResult result = new JsonCall().ActivateTicket(ticket.TicketNo, contextFileContent, out JsonActivateTicket activation);
                if (result.Type != CallResultType.Ok)
                {
                    return result;
                }

                responseFileContent = activation.Result.UpdateContext;
            }

            return new CallResult(CallResultType.Ok);
        }

        internal static CallResult UpdateLicenses(CmContainer container, List<CmTicket> tickets)
        {
            return ActivateLicenses(container, tickets, false);
        }

        internal static CallResult DeactivateLicenses(CmContainer container, List<CmTicket> tickets)
        {
            CallResult result = container.GetRemoteContextBuffer(out string context);
            if (result.Type != CallResultType.Ok)
            {
                return result;
            }

            result = DeactivateLicenses(context, tickets, out string update);
            if (result.Type != CallResultType.Ok)
            {
                return result;
            }

            return container.SetRemoteUpdateBuffer(update);
        }

        internal static CallResult DeactivateLicenses(string contextFileContent, List<CmTicket> tickets, out string responseFileContent)
        {
            responseFileContent = string.Empty;
            CallResult result = new JsonCall().DeactivateTickets(tickets.Select(ticket => ticket.TicketNo).ToArray(), contextFileContent, out JsonActivateTicket deactivation);
            if (result.Type == CallResultType.Ok)
            {
                responseFileContent = deactivation.Result.UpdateContext;
            }

            return result;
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

        /// <summary>
        /// The ids of the ticket licences that can be activated, of all tickets.
        /// </summary>
        internal static List<string> GetTicketLicenseIdsForActivation(this List<CmTicket> tickets)
        {
            return tickets.Select(ticket => ticket.WrappedItem.Result.Licenses)
                .Where(licenses => licenses != null)
                .SelectMany(licenses => licenses)
                .Where(license => license.CanBeActivated)
                .Select(license => license.LicenseId)
                .ToList();
        }

        internal static string GetSemicolonSeparatedValues(this IEnumerable<string> items)
        {
            return string.Join(";", items);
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
