/*
 * Holds a list of ticket-based licenses and turns the checked ones into legacy installation files.
 * The user builds the list by typing a ticket or ticket-group ID, or by importing IDs from a
 * report. Ticket lookups run through asynchronous loaders, and their completion handlers pass each
 * returned ticket to one add routine that rejects duplicate product codes. The list reaches the
 * view through a lazily created collection view, and each item carries its own selection and check
 * state, driven by the override methods. When the user moves from the choose-tickets view to the
 * finish view, the navigation check validates the release, the checked licenses and the target
 * folder, then starts file generation with the checked product codes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    public class LegacyInstallationTicketBasedStrategy : LegacyInstallationStrategy
    {
        #region var

        /// <summary>
        /// Created on the first read of Licenses and reused after that, so every binding shares one
        /// view and one current position.
        /// </summary>
        private ListCollectionView licenses;
        /// <summary>
        /// Backing store for all tickets; the constructor hooks its CollectionChanged so that
        /// additions, removals and Clear all refresh IsAnyLicenseAvailable.
        /// </summary>
        private readonly ObservableCollection<TicketViewModel> innerLicenseCollection = new ObservableCollection<TicketViewModel>();
        /// <summary>
        /// Holds the trimmed ticket text; it is emptied after a successful lookup and by Reset.
        /// </summary>
        private string currentTicketInput = string.Empty;

        #endregion

        #region constructor

        public LegacyInstallationTicketBasedStrategy()
        {
            // RemoveAllTicketsCommand listens for this property name through ObservesCanExecute,
            // so raising it here lets that command re-evaluate its can-execute state.
            innerLicenseCollection.CollectionChanged += delegate
            {
                OnPropertyChanged("IsAnyLicenseAvailable");
            };
            ImportFromReportCommand = new DelegateCommand(ImportFromReport);
            // Enabled only while IsAnyLicenseSelected is true; UpdateLicensesSelection raises that
            // property after the view's selection changes.
            RemoveSelectedTicketsCommand = (new DelegateCommand(RemoveSelectedTickets)).ObservesCanExecute(o => IsAnyLicenseSelected);
            RemoveAllTicketsCommand = (new DelegateCommand(RemoveAllTickets)).ObservesCanExecute(o => IsAnyLicenseAvailable);
            AddTicketCommand = new DelegateCommand(AddTickets);
        }

        #endregion

        #region properties

        public override ICollectionView Licenses
        {
            get
            {
                if (licenses == null)
                {
                    licenses = new ListCollectionView(innerLicenseCollection);
                    // Clears the current position so that no ticket starts out as the current item
                    // of the view.
                    licenses.MoveCurrentTo(null);
                }
                return licenses;
            }
        }

        /// <summary>
        /// A new list is built on each read by scanning all items; IsSelected tracks the view's row
        /// selection, while IsChecked on the next line marks tickets to include in file generation.
        /// </summary>
        internal List<TicketViewModel> SelectedLicenses => innerLicenseCollection.Where(license => license.IsSelected).ToList();
        internal List<TicketViewModel> CheckedLicenses => innerLicenseCollection.Where(license => license.IsChecked).ToList();

        #endregion

        #region properties: view citeria

        public override bool IsAnyLicenseAvailable => innerLicenseCollection.Count > 0;

        /// <summary>
        /// Computed by scanning the collection on each read, so it must be raised explicitly after
        /// a selection change before bound controls see the new value.
        /// </summary>
        public override bool IsAnyLicenseSelected => SelectedLicenses.Count > 0;

        public ICommand ImportFromReportCommand { get; }

        public ICommand AddTicketCommand { get; }

        public ICommand RemoveAllTicketsCommand { get; }

        public ICommand RemoveSelectedTicketsCommand { get; }

        public bool CurrentTicketInputIsValid
        {
            get
            {
                // Plain ticket: five groups of five letters or digits joined by hyphens, for
                // example ABCDE-12345-FGHIJ-67890-KLMNO.
                var normalTicketRegex = new Regex("^[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}$");
                // Group ID: the same five groups preceded by an ACT prefix in any letter case, so
                // act-ABCDE-12345-FGHIJ-67890-KLMNO also matches.
                var ticketGroupRegex = new Regex("^[Aa]{1}[Cc]{1}[Tt]{1}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}$");
                // && binds tighter than ||, so a plain ID is valid only if no listed ticket has
                // that Identification, while a group ID is always accepted; for a plain ID already
                // in the list this gives true && false || false = false.
                return normalTicketRegex.IsMatch(CurrentTicketInput) && !ContainsTicket(CurrentTicketInput)
                    || ticketGroupRegex.IsMatch(CurrentTicketInput);
            }
        }

        public bool CurrentTicketInputIsGroup
        {
            get
            {
                // Same group pattern as in CurrentTicketInputIsValid; AddTickets uses it to choose
                // the group loader over the single-ticket loader.
                var ticketGroupRegex = new Regex("^[Aa]{1}[Cc]{1}[Tt]{1}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}-[0-9a-zA-Z]{5}$");
                return ticketGroupRegex.IsMatch(CurrentTicketInput);
            }
        }

        public string CurrentTicketInput
        {
            get { return currentTicketInput; }
            set
            {
                // The comparison uses the raw value, so a value that differs from the stored one
                // only by spaces still gets through and is then stored trimmed.
                if (currentTicketInput == value) return;
                // Trim(' ') strips only space characters, not tabs or line breaks; "
                // ABCDE-12345-FGHIJ-67890-KLMNO " becomes a string the anchored patterns can
                // match.
                currentTicketInput = value.Trim(' ');
                OnPropertyChanged("CurrentTicketInput");
                // Validity depends on the input text, so it is raised again with every stored
                // change.
                OnPropertyChanged("CurrentTicketInputIsValid");
            }
        }

        #endregion

        #region methods protected

        /// <summary>
        /// Called from ConfirmNavigationRequest after the target paths are set; an exception while
        /// collecting codes or starting generation marks the strategy as not succeeded instead of
        /// propagating.
        /// </summary>
        private void PerformFileCreation(ICommand executeCommandWhenFinished)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "PerformFileCreation");
                // Only checked tickets count here; a ticket that is selected but unchecked is left
                // out.
                var checkedLicenses = new List<uint>();
                foreach (var ticketViewModel in CheckedLicenses)
                {
                    // A ticket whose main license has no product code is skipped before the cast
                    // and adds nothing to the generated files.
                    if (ticketViewModel.WrappedItem.MainLicense.ProductCode != null)
                    {
                        checkedLicenses.Add((uint)ticketViewModel.WrappedItem.MainLicense.ProductCode);
                    }
                }
                // The gateway receives the code list, the chosen release, the command for when it
                // is finished, and GenerateLegacyInstallationFilesCompleted as the completion
                // handler.
                GatewayAccess.GenerateLegacyInstallationFiles(checkedLicenses, TargetRelease.Release,
                    executeCommandWhenFinished, GenerateLegacyInstallationFilesCompleted);
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "PerformFileCreation");
            }
            catch (Exception ex)
            {
                Succeeded = false;
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "PerformFileCreation");
            }
        }

        #endregion

        #region methods private

        /// <summary>
        /// GetTicketsFromReport fills the out list; when it returns false, no lookup starts.
        /// </summary>
        private void ImportFromReport()
        {
            try
            {
                if (UserInteraction.GetTicketsFromReport(out List<string> validTicketIds))
                {
                    // Uses the same completion handler as group lookups because both return a list
                    // of tickets.
                    Models.Tickets.GetTickets(validTicketIds, true, GetTicketsForTicketGroupOrFileCompleted);
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ImportFromReport");
            }
        }

        /// <summary>
        /// Runs when a list lookup finishes; a missing, non-list or empty result leaves the input
        /// text as it is, so the user can correct it.
        /// </summary>
        private void GetTicketsForTicketGroupOrFileCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                var ticketList = args.Result as List<CmTicket>;
                if (ticketList != null && ticketList.Count > 0)
                {
                    foreach (var ticket in ticketList)
                    {
                        // Every ticket goes through AddTicket, so each duplicate product code in
                        // the returned list gets its own message box and is skipped.
                        AddTicket(ticket);
                    }
                    // Setting the property rather than the field also raises
                    // CurrentTicketInputIsValid for the cleared text.
                    CurrentTicketInput = string.Empty;
                    OnPropertyChanged("IsAnyLicenseAvailable");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "GetTicketsForTicketGroupOrFileCompleted");
            }
        }

        /// <summary>
        /// Wraps one ticket in a TicketViewModel and adds it already checked, so new tickets are
        /// included in generation by default.
        /// </summary>
        private void AddTicket(CmTicket ticket)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "AddTicket");
                var newLicense = new TicketViewModel(ticket);
                // Duplicates are judged by ProductCode, not by ticket ID; when two different
                // tickets carry the same product code, only the first is kept.
                if (innerLicenseCollection.All(item => newLicense.ProductCode != item.ProductCode))
                {
                    newLicense.IsChecked = true;
                    innerLicenseCollection.Add(newLicense);
                }
                else
                {
                    UserInteraction.ShowMessageBox("There is already an item with product code " + newLicense.ProductCode + ".", "Ticket ignored", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                }

                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "AddTicket");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "AddTicket");
            }
        }

        /// <summary>
        /// Runs for AddTicketCommand; apart from the log entries, invalid input is ignored without
        /// any message.
        /// </summary>
        private void AddTickets()
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "AddTickets");
                if (CurrentTicketInputIsValid)
                {
                    // A group ID loads every ticket of the group as a list, while a plain ID loads
                    // one ticket; each path has its own completion handler.
                    if (CurrentTicketInputIsGroup)
                    {
                        Models.Tickets.GetTicketsForTicketGroup(CurrentTicketInput, true, GetTicketsForTicketGroupOrFileCompleted);
                    }
                    else
                    {
                        Models.Tickets.GetTicket(CurrentTicketInput, true, GetTicketCompleted);
                    }
                }
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "AddTickets");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "AddTickets");
            }
        }

        /// <summary>
        /// Compares Identification exactly and with case sensitivity; only
        /// CurrentTicketInputIsValid uses it.
        /// </summary>
        private bool ContainsTicket(string ticketId)
        {
            if (innerLicenseCollection.Any(ticket => ticket.Identification == ticketId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Single-ticket counterpart of GetTicketsForTicketGroupOrFileCompleted; a null or
        /// non-ticket result keeps the input so the user can try again.
        /// </summary>
        private void GetTicketCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                var ticket = args.Result as CmTicket;
                if (ticket != null)
                {
                    AddTicket(ticket);
                    CurrentTicketInput = string.Empty;
                    OnPropertyChanged("IsAnyLicenseAvailable");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "GetTicketCompleted");
            }
        }

        /// <summary>
        /// Clear raises a reset CollectionChanged, which updates IsAnyLicenseAvailable and so
        /// disables this command again.
        /// </summary>
        private void RemoveAllTickets()
        {
            innerLicenseCollection.Clear();
        }

        private void RemoveSelectedTickets()
        {
            try
            {
                // The selected items are copied first because removing from an
                // ObservableCollection while enumerating it throws InvalidOperationException.
                var selectedTickets = new List<TicketViewModel>();
                foreach (var item in innerLicenseCollection)
                {
                    if (item.IsSelected)
                    {
                        selectedTickets.Add(item);
                    }
                }

                foreach (var ticket in selectedTickets)
                {
                    innerLicenseCollection.Remove(ticket);
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "RemoveSelectedTickets");
            }
        }

        /// <summary>
        /// Copies the view's SelectionChanged into each item's IsSelected flag; a null argument
        /// changes nothing and raises nothing.
        /// </summary>
        protected override void UpdateLicensesSelection(SelectionChangedEventArgs selectionChangedEventArgs)
        {
            try
            {
                if (selectionChangedEventArgs != null)
                {
                    foreach (var addedItem in selectionChangedEventArgs.AddedItems)
                    {
                        // The type pattern ignores any item in the event that is not a
                        // TicketViewModel.
                        if (addedItem is TicketViewModel licenseViewModel)
                        {
                            licenseViewModel.IsSelected = true;
                        }
                    }

                    foreach (var removedItem in selectionChangedEventArgs.RemovedItems)
                    {
                        if (removedItem is TicketViewModel licenseModel)
                        {
                            licenseModel.IsSelected = false;
                        }
                    }
                    // Raised once, after both lists are applied, so RemoveSelectedTicketsCommand
                    // re-evaluates.
                    OnPropertyChanged("IsAnyLicenseSelected");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "UpdateLicensesSelection");
            }
        }

        /// <summary>
        /// Marks every ticket for generation and leaves the selection untouched.
        /// </summary>
        protected override void CheckAllLicenses()
        {
            try
            {
                foreach (var ticket in innerLicenseCollection)
                {
                    ticket.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "CheckAllLicenses");
            }
        }

        /// <summary>
        /// Clears the generation mark on every ticket; ConfirmNavigationRequest then refuses to
        /// continue until at least one ticket is checked again.
        /// </summary>
        protected override void UncheckAllLicenses()
        {
            try
            {
                foreach (var ticket in innerLicenseCollection)
                {
                    ticket.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "UncheckAllLicenses");
            }
        }

        /// <summary>
        /// Flips the checked state of the selection as one group rather than item by item.
        /// </summary>
        protected override void ToggleSelectedLicenses()
        {
            try
            {
                // True if at least one selected ticket is still unchecked.
                var checkItem = SelectedLicenses.Any(licenseViewModel => licenseViewModel.IsSelected && !licenseViewModel.IsChecked);
                // True if every selected ticket is checked; on an empty selection All returns
                // true, but the loop then has nothing to change.
                var uncheckItem = SelectedLicenses.All(licenseViewModel => licenseViewModel.IsSelected && licenseViewModel.IsChecked);
                foreach (var licenseViewModel in SelectedLicenses)
                {
                    // With one checked and one unchecked ticket selected, checkItem is true and
                    // uncheckItem is false, so both become checked; with both already checked,
                    // checkItem is false and both become unchecked.
                    licenseViewModel.IsChecked = checkItem && !uncheckItem;
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ToggleSelectedLicenses");
            }
        }

        #endregion

        #region methods internal

        /// <summary>
        /// Runs the base reset, then empties the ticket text; the field is written directly, so no
        /// change notification is raised here.
        /// </summary>
        internal protected override void Reset()
        {
            base.Reset();

            // Clean up
            currentTicketInput = string.Empty;
        }

        /// <summary>
        /// Does nothing: tickets enter the list only through typed input or report import.
        /// </summary>
        protected override void Rescan()
        {
        }

        #endregion

        #region methods internal: IConfirmNavigationRequest

        /// <summary>
        /// Returns false to hold back every navigation it intercepts, including the one that starts
        /// file generation; all other navigation gets true.
        /// </summary>
        internal protected override bool ConfirmNavigationRequest(NavigationContext navigationContext, ICommand navigateToNextView)
        {
            // Only the step from the choose-tickets view to the finish view is intercepted, and
            // only while Finished is false.
            if (navigationContext.Uri.OriginalString == "LegacyInstallationFinishView" &&
                navigationContext.NavigationService.Journal.CurrentEntry.Uri.OriginalString ==
                "LegacyInstallationChooseTicketsView"
                && !Finished)
            {
                // A release is required because PerformFileCreation reads TargetRelease.Release.
                if (TargetRelease == null)
                {
                    UserInteraction.ShowMessageBox(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifydSPACERelease, Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_NodSPACEReleaseSelected, MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }

                // Counts checked tickets, not selected ones.
                if (CheckedLicenses.Count < 1)
                {
                    UserInteraction.ShowMessageBox(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifyAtLeastOneLicense, Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_NoLicenseSelected, MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }

                var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                folderBrowserDialog.Description = Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_SelectTargetFolder;

                // sets the selected directory to either the most recently used one or the current directory.
                folderBrowserDialog.SelectedPath = System.Environment.CurrentDirectory;
                // The current directory stays in place when the saved folder is unset or no longer
                // exists.
                if (System.IO.Directory.Exists(Settings.Default.RecentFolderPath))
                {
                    folderBrowserDialog.SelectedPath = Settings.Default.RecentFolderPath;
                }

                // Cancelling the dialog keeps the user on the current view and saves nothing.
                if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                // save selected path
                Settings.Default.RecentFolderPath = folderBrowserDialog.SelectedPath;
                // Both output files go into the chosen folder under fixed names.
                var installationFilePath = System.IO.Path.Combine(folderBrowserDialog.SelectedPath, "keys.dsp");
                var licenseFilePath = System.IO.Path.Combine(folderBrowserDialog.SelectedPath, "license.dsp");

                var installationFileExists = System.IO.File.Exists(installationFilePath);
                var licenseFileExists = System.IO.File.Exists(licenseFilePath);

                // Stops if either target file is already present, so the user has to choose
                // another folder.
                if (installationFileExists || licenseFileExists)
                {
                    UserInteraction.ShowMessageBox(string.Format(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_FolderAlreadyContainsFiles, folderBrowserDialog.SelectedPath), Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_FilesAlreadyExist, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    return false;
                }

                // test write access to the directory by creating a temp file
                try
                {
                    // The existence check above has passed, so this create-and-delete cannot
                    // remove a file that was already there.
                    System.IO.File.WriteAllText(installationFilePath, string.Empty);
                    System.IO.File.Delete(installationFilePath);
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfirmNavigationRequest");
                    UserInteraction.ShowMessageBox(string.Format(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_CanNotCreateFileInFolder, folderBrowserDialog.SelectedPath), Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_ErrorCreatingFile, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                // Any answer other than an explicit Yes leaves the view unchanged.
                if (MessageBoxResult.Yes != UserInteraction.ShowMessageBox(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_DoYouReallyWantToGenerateFiles, Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_GenerateFiles, MessageBoxButton.YesNo, MessageBoxImage.Question))
                {
                    return false;
                }
                // The paths are stored before generation starts; the parent view model's
                // OpenFilesInExplorer later reads InstallationFilePath.
                InstallationFilePath = installationFilePath;
                LicenseFilePath = licenseFilePath;
                PerformFileCreation(navigateToNextView);
                // Returns false even though generation has started; the next-view command was
                // passed on as executeCommandWhenFinished.
                return false;
            }
            return true;
        }

        #endregion
    }
}
