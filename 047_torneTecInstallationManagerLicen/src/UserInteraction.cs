/*
 * Static helpers that put the licensing UI in front of the user: message boxes, open/save dialogs
 * for WibuCmRaC context files and WibuCmRaU update files, and saving or importing license and
 * ticket reports through ReportAccess. Message boxes are not shown directly; each call resolves
 * IUserInteraction from ServiceLocator at that moment, and the class keeps no state between calls.
 * Every method wraps its work in try/catch, logs any exception through SessionManagerLogging and
 * then falls back to a fixed result. That result is MessageBoxResult.OK for message boxes and
 * false or an empty path for dialogs; the report methods also show an error box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonServiceLocator;
using torneTec.InstallationManager.Interfaces;
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using torneTec.SessionManager.Licensing.Gateway;
using torneTec.SessionManager.Licensing.Report;
using Microsoft.Win32;
using System.Windows;

namespace torneTec.InstallationManager.Licensing
{
    /// <summary>
    /// Routines for user interaction.
    /// </summary>
    internal static class UserInteraction
    {
        /// <summary>
        /// Builds the text with CallResult.GenerateMessageString from callResult and the optional
        /// leading text, then picks caption and icon together from isError, so an error always
        /// shows "Error" with the error icon and anything else shows "Info" with the information
        /// icon.
        /// </summary>
        internal static MessageBoxResult ShowMessageToUser(bool isError, CallResult callResult, MessageBoxButton buttonsToBeDisplayed, 
            string firstPartOfMessage = "", bool onlyDisplayFirstPartOfMessage = false)
        {
            try
            {
                string caption = isError ? "Error" : "Info";
                MessageBoxImage icon = isError ? MessageBoxImage.Error : MessageBoxImage.Information;
                string message = CallResult.GenerateMessageString(callResult, firstPartOfMessage, onlyDisplayFirstPartOfMessage);
                // If no IUserInteraction is registered, or the box itself fails, the exception is
                // caught below instead of reaching the caller.
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message, caption, buttonsToBeDisplayed, icon);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageToUser));
            }
            // This fallback is also returned when a Yes/No or OK/Cancel box was requested, so a
            // caller testing for Yes, No or Cancel sees none of them after a failure.
            return MessageBoxResult.OK;
        }

        /// <summary>
        /// Each ShowMessageBox overload forwards its arguments unchanged to the matching
        /// IUserInteraction overload and follows the same log-and-return-OK pattern on failure.
        /// </summary>
        internal static MessageBoxResult ShowMessageBox(string message)
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageBox));
            }
            return MessageBoxResult.OK;
        }

        internal static MessageBoxResult ShowMessageBox(string message, string caption)
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message, caption);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageBox));
            }
            return MessageBoxResult.OK;
        }
        internal static MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons)
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message, caption, buttons);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageBox));
            }
            return MessageBoxResult.OK;
        }
        internal static MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message, caption, buttons, icon);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageBox));
            }
            return MessageBoxResult.OK;
        }
        /// <summary>
        /// The most detailed overload also passes defaultButton, the result preselected in the box.
        /// </summary>
        internal static MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultButton)
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message, caption, buttons, icon, defaultButton);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageBox));
            }
            return MessageBoxResult.OK;
        }



        /// <summary>
        /// Opens a dialog limited to *.WibuCmRaC files. Returns true only when the user confirms a
        /// file; on cancel or failure it returns false and the path is an empty string.
        /// </summary>
        internal static bool BrowseContextFile(out string contextFilePath)
        {
            bool browseSuccessful = false;
            // Assigned before the try so the out parameter has a defined value even if creating or
            // showing the dialog throws.
            contextFilePath = string.Empty;
            try
            {
                OpenFileDialog contextFileDlg = new OpenFileDialog
                {
                    Filter = "WibuCmRaC files (*.WibuCmRaC)|*.WibuCmRaC",
                    RestoreDirectory = true,
                    Title = Resources.BrowseContextFile
                };
                // ShowDialog returns bool?, so comparing with true treats both false and null as a
                // cancel.
                if (contextFileDlg.ShowDialog() == true)
                {
                    contextFilePath = contextFileDlg.FileName;
                    browseSuccessful = true;
                }
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), 
                    true, exception, nameof(BrowseContextFile));
            }
            return browseSuccessful;
        }

        /// <summary>
        /// Save dialog for the update file that answers a context file. If contextFilePath names an
        /// existing file, the dialog opens in that file's folder and proposes the same name with
        /// the extension swapped; for example C:\lic\box.WibuCmRaC proposes box.WibuCmRaU in
        /// C:\lic.
        /// </summary>
        internal static bool BrowseUpdateFile(out string updateFilePath, string contextFilePath = null)
        {
            bool browseSuccessful = false;
            updateFilePath = string.Empty;
            try
            {
                SaveFileDialog updateFileDlg = new SaveFileDialog
                {
                    Filter = "WibuCmRaU files (*.WibuCmRaU)|*.WibuCmRaU",
                    RestoreDirectory = true,
                    Title = Resources.BrowseUpdateFile
                };
                // A null, empty or nonexistent context path leaves the dialog's default folder and
                // name untouched.
                if(!string.IsNullOrEmpty(contextFilePath))
                {
                    FileInfo fileInfo = new FileInfo(contextFilePath);
                    if (fileInfo.Exists)
                    {
                        if (fileInfo.DirectoryName != null)
                        {
                            updateFileDlg.InitialDirectory = fileInfo.DirectoryName;
                        }
                        // string.Replace is case-sensitive, so only the exact spelling
                        // ".WibuCmRaC" is swapped.
                        updateFileDlg.FileName = fileInfo.Name.Replace(".WibuCmRaC", ".WibuCmRaU");
                    }
                }
                if (updateFileDlg.ShowDialog() == true)
                {
                    updateFilePath = updateFileDlg.FileName;
                    browseSuccessful = true;
                }
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction),
                    true, exception, nameof(BrowseUpdateFile));
            }
            return browseSuccessful;
        }


        /// <summary>
        /// Same save dialog, but the caller supplies the proposed file name directly and no initial
        /// folder is set.
        /// </summary>
        internal static bool BrowseUpdateFile(string proposedUpdateFileName, out string updateFilePath)
        {
            bool browseSuccessful = false;
            updateFilePath = string.Empty;
            try
            {
                SaveFileDialog updateFileDlg = new SaveFileDialog
                {
                    Filter = "WibuCmRaU files (*.WibuCmRaU)|*.WibuCmRaU",
                    RestoreDirectory = true,
                    Title = Resources.BrowseUpdateFile,
                    FileName = proposedUpdateFileName
                };
                if (updateFileDlg.ShowDialog() == true)
                {
                    updateFilePath = updateFileDlg.FileName;
                    browseSuccessful = true;
                }
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction),
                    true, exception, nameof(BrowseUpdateFile));
            }
            return browseSuccessful;
        }

        /// <summary>
        /// Lets the user choose where to save a report of licenseEntries, offering xml and csv,
        /// then hands the chosen path to ReportAccess.GenerateLicenseReport.
        /// </summary>
        internal static void GenerateReport(List<CmLicenseEntry> licenseEntries)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(typeof(UserInteraction),
                    "Start.", nameof(GenerateReport));
                SaveFileDialog fileDialog = new SaveFileDialog
                {
                    Filter = "xml files (*.xml)|*.xml|csv files (*.csv)|*.csv",
                    RestoreDirectory = true
                };

                DateTime currentTime = DateTime.Now;
                // Uses local time at minute resolution with underscores instead of colons, which
                // Windows does not allow in file names; two reports within the same minute propose
                // the same name.
                string currentTimeString = currentTime.ToString("yyyy-MM-dd_HH_mm");

                fileDialog.FileName = "LicenseReport_" + currentTimeString;

                if (fileDialog.ShowDialog() == true)
                {
                    // On cancel nothing is written, but the "End." log entry is still written.
                    ReportAccess.GenerateLicenseReport(licenseEntries, fileDialog.FileName);
                }
                SessionManagerLogging.WriteInfoLogEntry(typeof(UserInteraction),
                    "End.", nameof(GenerateReport));
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), 
                    true, exception, nameof(GenerateReport));
                // Failures from the dialog or from ReportAccess are logged and also reported to
                // the user with the exception message.
                ShowMessageBox("An error occurred while trying to generate a report file. " +
                               "The following message was received: '" + exception.Message + "'",
                    "Could not generate report file",
                    MessageBoxButton.OK, 
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saves a ticket report named preferredFileNamePrefix, an underscore and the timestamp.
        /// When serializeTickets is set, it also writes each ticket as its own XML file next to the
        /// report.
        /// </summary>
        internal static void GenerateReport(List<CmTicket> tickets, string preferredFileNamePrefix, bool serializeTickets = false)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(typeof(UserInteraction),
                    "Start.", nameof(GenerateReport));
                SaveFileDialog fileDialog = new SaveFileDialog
                {
                    Filter = "xml files (*.xml)|*.xml|csv files (*.csv)|*.csv",
                    RestoreDirectory = true,
                    FilterIndex = 0
                };

                DateTime currentTime = DateTime.Now;
                string currentTimeString = currentTime.ToString("yyyy-MM-dd_HH_mm");

                fileDialog.FileName = preferredFileNamePrefix + "_" + currentTimeString;

                // The result is kept so that the per-ticket files are written only when the user
                // actually chose a report file.
                bool reportFileSelected = fileDialog.ShowDialog() == true;
                if (reportFileSelected)
                {
                    ReportAccess.GenerateTicketReport(tickets, fileDialog.FileName);
                }

                if (serializeTickets && reportFileSelected)
                {
                    FileInfo fileInfo = new FileInfo(fileDialog.FileName);
                    if (fileInfo.DirectoryName != null)
                    {
                        // An exception while saving one ticket ends the loop; the report is
                        // already written, later tickets are skipped and the error box below is
                        // shown.
                        foreach (CmTicket ticket in tickets)
                        {
                            // The file name comes from the ticket's Identification, so tickets
                            // with the same Identification resolve to the same path.
                            string ticketFilePath = Path.Combine(fileInfo.DirectoryName, ticket.Identification + ".xml");
                            JsonGetTicketInformation.Save(ticket.WrappedItem, ticketFilePath);
                        }
                    }
                }
                SessionManagerLogging.WriteInfoLogEntry(typeof(UserInteraction),
                    "End.", nameof(GenerateReport));
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), 
                    true, exception, nameof(GenerateReport));
                ShowMessageBox(
                    string.Format(Resources.TicketInfoViewModel_CreateReport_An_error_occurred_while_trying_to_generate_a_report_xml_file__The_following_message_was_received____0__, exception.Message),
                    Resources.TicketInfoViewModel_CreateReport_Could_not_generate_report_file,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Lets the user pick an xml or csv report and reads ticket identifiers from it through
        /// ReportAccess.GetTicketsFromReport. Returns false on cancel, on a failed import or on an
        /// exception; a failed import also shows an error box.
        /// </summary>
        internal static bool GetTicketsFromReport(out List<string> ticketIdentifiers)
        {
            bool ticketsSuccessfullyImported = false;
            // On cancel, or when the dialog fails before the import runs, the caller receives this
            // empty list, never null.
            ticketIdentifiers = new List<string>();
            try
            {
                OpenFileDialog import = new OpenFileDialog
                {
                    Filter = "xml files (*.xml)|*.xml|csv files (*.csv)|*.csv",
                    RestoreDirectory = true
                };
                if (import.ShowDialog() == true)
                {
                    // The out argument replaces the empty list with whatever ReportAccess
                    // produced.
                    ticketsSuccessfullyImported = ReportAccess.GetTicketsFromReport(import.FileName, out ticketIdentifiers,
                        out string errorString);
                    if (!ticketsSuccessfullyImported)
                    {
                        string importError = string.Format(Resources.TicketInfoViewModel_ImportFromReport_Could_not_get_any_ticket_information_from_the_following_file___0__, import.FileName);
                        // A specific error text from ReportAccess takes precedence over the
                        // generic message naming the file.
                        if(!string.IsNullOrEmpty(errorString))
                        {
                            importError = errorString;
                        }
                        ShowMessageBox(
                            importError,
                            Resources.TicketInfoViewModel_ImportFromReport_Error,
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and shown with the exception message appended on a new
                // line after the resource text.
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(GetTicketsFromReport));
                ShowMessageBox(
                    Resources.UserInteraction_GetTicketsFromReport_An_error_occurred + 
                    Environment.NewLine + exception.Message, 
                    Resources.TicketInfoViewModel_ImportFromReport_Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            return ticketsSuccessfullyImported;
        }
    }
}
