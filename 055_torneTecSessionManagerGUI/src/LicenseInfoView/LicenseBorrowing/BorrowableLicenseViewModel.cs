using torneTec.SessionManagerGUI.LicenseBorrowing;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace torneTec.SessionManagerGUI.LicenseInfoView.LicenseBorrowing
{
    /// <summary>
    /// 
    /// VM class to display borrowable network licenses.
    /// 
    /// </summary>
    public class BorrowableLicenseViewModel : INotifyPropertyChanged
    {
        #region Definitions
        /// <summary>
        /// 
        /// Constant error code for already processed license borrow/return request.
        /// 
        /// </summary>
        private const int ALREADYPROCESSED = -3;
        #endregion

        #region Member variables
        /// <summary>
        /// 
        /// The License Borrowing Server component.
        /// 
        /// </summary>
        private static LicenseBorrowingServer licBServer = LicenseBorrowingServer.Instance;

        /// <summary>
        /// 
        /// The list of borrowable licenses.
        /// 
        /// </summary>
        private static ObservableCollection<BorrowableLicenseViewModel> table = new ObservableCollection<BorrowableLicenseViewModel>();

        /// <summary>
        /// 
        /// The list of borrowable licenses for Update scenario.
        /// 
        /// </summary>
        private static List<BorrowableLicenseViewModel> UpdateTable = new List<BorrowableLicenseViewModel>();

        /// <summary>
        /// 
        /// Background color of the table cell with that instance.
        /// 
        /// </summary>
        private Brush backgroundColor;

        /// <summary>
        /// 
        /// Foreground color of the table cell with that instance.
        /// 
        /// </summary>
        private Brush foregroundColor;

        /// <summary>
        /// 
        /// Selected status of the table cell with that instance.
        /// 
        /// </summary>
        private bool? isSelected;

        /// <summary>
        /// 
        /// Selectable status of the license represented by that instance.
        /// 
        /// </summary>
        private bool isSelectable;

        /// <summary>
        /// 
        /// Borrowed status of the license represented by that instance.
        /// 
        /// </summary>
        private bool isBorrowed;

        /// <summary>
        /// 
        /// Borrowable status of the license represented by that instance.
        /// 
        /// </summary>
        private bool isBorrowable;

        /// <summary>
        /// 
        /// Renewable status of the license represented by that instance.
        /// 
        /// </summary>
        private bool isRenewable;

        /// <summary>
        /// 
        /// Editing status of the license represented by that instance.
        /// 
        /// </summary>
        private bool isEditable;

        /// <summary>
        /// 
        /// Updating status of license represented by that instance.
        /// 
        /// </summary>
        private bool IsUpdated;

        /// <summary>
        /// 
        /// Status of if end date warn date has been reached yet.
        /// 
        /// </summary>
        private bool HasReachedWarningPeriod;

        /// <summary>
        /// 
        /// Name of the license represented by that instance.
        /// 
        /// </summary>
        private string licenseName;

        /// <summary>
        /// 
        /// Number of soft licenses available on license server.
        /// 
        /// </summary>
        private int count;

        /// <summary>
        /// 
        /// Expiration date of the license represented by that instance.
        /// 
        /// </summary>
        private DateTime? expirationDate;

        /// <summary>
        /// 
        /// Renew until date of the license represented by that instance.
        /// 
        /// </summary>
        private DateTime? renewUntilDate;
        #endregion

        #region Constructor
        /// <summary>
        /// 
        /// Constructor.
        /// 
        /// </summary>
        public BorrowableLicenseViewModel()
        {
            // A new item starts unselected, not in the undetermined null state that the select-all
            // logic skips.
            this.isSelected = false;
            this.currentError = "";
        }
        #endregion

        #region Properties
        /// <summary>
        /// 
        /// Table of all borrowable licenses.
        /// 
        /// </summary>
        public static ObservableCollection<BorrowableLicenseViewModel> Table
        {
            get
            {
                return table;
            }
        }

        /// <summary>
        /// 
        /// Background color of the table cell with that instance.
        /// 
        /// </summary>
        public Brush BackgroundColor
        {
            get { return this.backgroundColor; }
            set
            {
                if (value != this.backgroundColor)
                {
                    this.backgroundColor = value;
                    this.OnPropertyChanged("BackgroundColor");
                }
            }
        }

        /// <summary>
        /// 
        /// Foreground color of the instance.
        /// 
        /// </summary>
        public Brush ForegroundColor
        {
            get { return this.foregroundColor; }
            set
            {
                if (value != this.foregroundColor)
                {
                    this.foregroundColor = value;
                    this.OnPropertyChanged("ForegroundColor");
                }
            }
        }

        /// <summary>
        /// 
        /// Selected status of the table cell with that instance.
        /// 
        /// </summary>
        public bool? IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// 
        /// Selectable status of the license represented by that instance.
        /// 
        /// </summary>
        public bool IsSelectable
        {
            get { return this.isSelectable; }
            set
            {
                if (value != this.isSelectable)
                {
                    this.isSelectable = value;
                    this.OnPropertyChanged("IsSelectable");
                }
            }
        }

        /// <summary>
        /// 
        /// Borrowed status of the license represented by that instance.
        /// 
        /// </summary>
        public bool IsBorrowed
        {
            get { return this.isBorrowed; }
            set
            {
                if (value != this.isBorrowed)
                {
                    this.isBorrowed = value;
                    this.OnPropertyChanged("IsBorrowed");
                }
            }
        }

        /// <summary>
        /// 
        /// Borrowable status of the license represented by that instance.
        /// 
        /// </summary>
        public bool IsBorrowable
        {
            get { return this.isBorrowable; }
            set
            {
                if (value != this.isBorrowable)
                {
                    this.isBorrowable = value;
                    this.OnPropertyChanged("IsBorrowable");
                }
            }
        }

        /// <summary>
        /// 
        /// Renewable status of the license represented by that instance.
        /// 
        /// </summary>
        public bool IsRenewable
        {
            get { return this.isRenewable; }
            set
            {
                if (value != this.isRenewable)
                {
                    this.isRenewable = value;
                    this.OnPropertyChanged("IsRenewable");
                }
            }
        }

        /// <summary>
        /// 
        /// Editing status of the license represented by that instance.
        /// 
        /// </summary>
        public bool IsEditable
        {
            get { return this.isEditable; }
            set
            {
                if (value != this.isEditable)
                {
                    this.isEditable = value;
                    // Any change of the editable state resets the background to the colour of a
                    // not-editable license.
                    this.BackgroundColor = ColorToBrush(LicBorDefaultColorProvider.GetDefaultBorrowableLicNotEditable());
                    this.OnPropertyChanged("IsEditable");
                }
            }
        }

        /// <summary>
        /// 
        /// Status of if the borrow period is expired.
        /// 
        /// </summary>
        public bool IsBorrowPeriodExpired
        {
            get;
            private set;
        }

        /// <summary>
        /// 
        /// Name of the license represented by that instance.
        /// 
        /// </summary>
        public string Name
        {
            get { return this.licenseName; }
            set
            {
                if (value != this.licenseName)
                {
                    this.licenseName = value;
                    this.OnPropertyChanged("LicenseName");
                }
            }
        }

        /// <summary>
        /// 
        /// Version of the license represented by that instance.
        /// 
        /// </summary>
        public string Version
        {
            get;
            private set;
        }

        /// <summary>
        /// 
        /// Number of soft licenses available on license server.
        /// 
        /// </summary>
        public int Count
        {
            get { return this.count; }
            set
            {
                if (value != this.count)
                {
                    this.count = value;
                    this.OnPropertyChanged("Count");
                }
            }
        }

        /// <summary>
        /// 
        /// Start date of license represented by that instance.
        /// 
        /// </summary>
        public DateTime? StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// Expiration date of the license represented by that instance.
        /// 
        /// </summary>
        public DateTime? ExpirationDate
        {
            get { return this.expirationDate; }
            set
            {
                if (value != this.expirationDate)
                {
                    this.expirationDate = value;
                    this.OnPropertyChanged("ExpirationDate");
                }
            }
        }

        /// <summary>
        /// 
        /// Renew until date of the license represented by that instance.
        /// 
        /// </summary>
        public DateTime? RenewUntilDate
        {
            get { return this.renewUntilDate; }
            set
            {
                if (value != this.renewUntilDate)
                {
                    this.renewUntilDate = value;
                    this.OnPropertyChanged("RenewUntilDate");
                }
            }
        }

        /// <summary>
        /// 
        /// Installation set name of the license represented by that instance.
        /// 
        /// </summary>
        public string InstallationSetName
        {
            get;
            private set;
        }

        /// <summary>
        /// 
        /// License server of the license represented by that instance.
        /// 
        /// </summary>
        public string LicenseServer
        {
            get;
            private set;
        }

        /// <summary>
        /// 
        /// The installation set belonging to that instance.
        /// 
        /// </summary>
        internal IInstallationSet InstSet
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// Current error code.
        /// 
        /// </summary>
        public string currentError
        {
            get;
            internal set;
        }
        #endregion

        #region Property change handling methods
        /// <summary>
        /// 
        /// Event for handling of notification about the change of a property's value.
        /// 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 
        /// Standard method for dispatching the event to signal a change to a property.
        /// 
        /// </summary>
        /// <param name="propertyName"> Name of the changed property. </param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Model manipulation methods
        /// <summary>
        /// 
        /// Replaces the current table with the UpdateTable containing the updated content.
        /// 
        /// </summary>
        internal static void UpdateView()
        {
            // Replacing the current table content might look dangerous,
            // but there is no usable way in the current WPF environment
            // to replace object that is bound to a view.

            // The items are added with the use of dispatcher because it is an
            // observable collection and may not be changed from a thread
            // that is not a view's GUI thread.
            Application.Current.Dispatcher.Invoke((System.Action)(() =>
            {
                table.Clear();
            }));
            // Each item is added through the dispatcher, because the bound observable collection
            // must be changed on the GUI thread. Invoke blocks, so the items keep the order of
            // UpdateTable.
            foreach (BorrowableLicenseViewModel item in UpdateTable)
                Application.Current.Dispatcher.Invoke((System.Action)(() =>
                {
                    table.Add(item);
                }));
        }

        /// <summary>
        /// 
        /// Does the preparation of UpdateTable containing the updated license list.
        /// 
        /// </summary>
        /// <returns> Operation status. </returns>
        internal static bool PrepareForUpdate(bool adminMode)
        {
            Dictionary<string, LocalLicBInfo> localLicensesBorrowInfo = null;
            bool allowSelecting = false;
            // The local borrow info is read before ReInitialize, so the table is built from the
            // borrow state as it was when the update started.
            localLicensesBorrowInfo = licBServer.GetLocalBorrowingInfoAsDictionary();
            licBServer.ReInitialize();
            // When the server is not connected, UpdateTable is left as it was and false is
            // returned.
            if (licBServer.IsConnected == true)
            {
                Dictionary<string, RuntimeLicenseViewModel> requestedLicenses = new Dictionary<string, RuntimeLicenseViewModel>();
                Dictionary<string, Version> versionsList = new Dictionary<string, Version>();
                // Only network licenses can be borrowed. Per license name, only the entry with the
                // highest parsed version is requested. For example, 2.1 wins over 2.0.10 only if
                // its parsed Version is greater, and here 2.0.10 is the greater one.
                foreach (RuntimeLicenseViewModel model in RuntimeLicenseViewModel.Table)
                    if (model.License.IsNetworkLicense == true)
                    {
                        Version modelVersion = null;
                        try
                        {
                            // A version string that Version cannot parse throws, so that entry is
                            // logged and skipped, and the other licenses still go through.
                            modelVersion = new Version(model.Version);
                            if (versionsList.ContainsKey(model.LicenseName))
                            {
                                Version selectedVersion = versionsList[model.LicenseName];
                                if (modelVersion > selectedVersion)
                                {
                                    versionsList[model.LicenseName] = modelVersion;
                                    requestedLicenses[model.LicenseName] = model;
                                }
                            }
                            else
                            {
                                versionsList[model.LicenseName] = modelVersion;
                                requestedLicenses[model.LicenseName] = model;
                            }
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format("Failed parsing license Version: '{0}' :: '{1}' :: '{2}' :: '{3}'", model.License.Name, model.License.Version, model.InstSetDisplayName, model.InstSetPath);
                            MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                        }
                    }
                // UpdateTable is cleared only after a connection is confirmed, so a failed
                // connection leaves the previous content for UpdateView.
                UpdateTable.Clear();
                foreach (RuntimeLicenseViewModel model in requestedLicenses.Values)
                {
                    try
                    {
                        // A failure while fetching one license ends the whole loop. Items added
                        // before that stay in UpdateTable and still count as success.
                        LicenseConfig configInfo = licBServer.GetLicenseInfo(model.LicenseName, model.Version);
                        if (configInfo.ErrorCode == 0)
                        {
                            BorrowableLicenseViewModel item = new BorrowableLicenseViewModel();
                            SetItemViewProperties(item, configInfo, localLicensesBorrowInfo, adminMode, model.LicenseName, model.Version, true);
                            UpdateTable.Add(item);
                            // The return value is true as soon as at least one license could be
                            // read from the server.
                            allowSelecting = true;
                        }
                        else
                            MessageHandler.Instance.WriteToLog("Could not retrieve data from server for license " + model.LicenseName + " during filling up of the table view.", true);
                    }
                    catch (Exception ex)
                    {
                        MessageHandler.Instance.WriteExceptionToLog("First time filling of the BorrowableLicensesViewModel table failed.", ex, true);
                        break;
                    }
                }
            }
            return allowSelecting;
        }

        /// <summary>
        /// 
        /// Updates the select all container,
        /// 
        /// </summary>
        /// <param name="model"> The model to update.</param>
        /// <param name="oldValue"> Old status. </param>
        /// <param name="newValue"> New status. </param>
        /// <returns> New select all container status. </returns>
        internal static bool? UpdateSelectAllBorrowableLic(BorrowableLicenseViewModel model, bool? oldValue, bool? newValue)
        {
            // A null new value means the clicked row is in no definite state, so the header also
            // becomes undetermined.
            if (newValue == null)
                return null;
            bool?status;
            bool allFalse = true;
            bool allTrue = true;
            // The clicked model is judged by its new value, because its IsSelected may not yet
            // hold it. Rows that are unselectable or have a null selection are ignored.
            foreach (BorrowableLicenseViewModel modelIterator in table)
            {
                if (modelIterator == model)
                {
                    if (newValue == true)
                        allTrue = false;
                    else
                        allFalse = false;
                }
                else
                {
                    if (!modelIterator.IsSelectable)
                        continue;
                    status = modelIterator.IsSelected;
                    if (status == null)
                        continue;
                    status = modelIterator.IsSelected;
                    if (status == true)
                        allTrue = false;
                    else
                        allFalse = false;
                }
                // Once both a selected and an unselected row are seen, the header is mixed and the
                // loop can stop early.
                if (allFalse == false && allTrue == false)
                    return null;
            }
            // After the loop, allFalse is true when no counted row is selected. An empty table or
            // a table with no selectable rows also returns true.
            return allFalse;
        }

        /// <summary>
        /// 
        /// Updates the select all container during table updates.
        /// 
        /// </summary>
        /// <returns> New select all container status. </returns>
        internal static bool? UpdateSelectAllBorrowableLic()
        {
            bool allFalse = true;
            bool allTrue = true;
            bool? status;
            // This variant judges every row by its current IsSelected, for use after the table
            // content has changed.
            foreach (BorrowableLicenseViewModel model in table)
            {
                if (model.IsSelectable == false)
                    continue;
                status = model.IsSelected;
                if (status == null)
                    continue;
                status = model.IsSelected;
                if (status == true)
                    allTrue = false;
                else
                    allFalse = false;
                if (allFalse == false && allTrue == false)
                    return null;
            }
            return allFalse;
        }

        /// <summary>
        /// 
        /// Updates the select status of the license belonging
        /// to the select checkbox column header.
        /// 
        /// </summary>
        /// <param name="selectStatus"> Select status to be set. </param>
        internal static void SetIsSelectedForAllSelectable(bool? selectStatus)
        {
            foreach (BorrowableLicenseViewModel model in table)
                if (model.IsSelectable == true)
                    model.IsSelected = selectStatus;
        }

        /// <summary>
        /// 
        /// Borrows a license.
        /// 
        /// </summary>
        /// <returns> Operation status. </returns>
        internal int Borrow()
        {
            int retVal = 0;
            // Every license can be processed at most once per session. After a success IsEditable
            // turns false and further calls return ALREADYPROCESSED.
            if (IsEditable == false)
            {
                this.currentError = "License is already processed in this session. Please start a new Installation Manager session to be able to manipulate the license status again.";
                return ALREADYPROCESSED;
            }
            // A borrowed license that is not renewable is left as it is, and 0 is returned without
            // a server call.
            if (this.IsBorrowed == true && this.IsRenewable == false)
                return retVal;
            if (this.IsBorrowed == true)
            {
                // Renewing means returning the license first and borrowing it again. When
                // RenewUntilDate is null, no return happens and the borrow is attempted directly.
                if (this.RenewUntilDate != null)
                {
                    retVal = licBServer.ReturnLicense(this.Name);
                    if (retVal == 0)
                    {
                        this.IsBorrowPeriodExpired = false;
                        this.IsBorrowed = false;
                    }
                }
            }
            else
            {
                // A new borrow needs an expiration date; without one, -1 is returned and the
                // server is not contacted.
                if (this.ExpirationDate == null)
                    retVal = -1;
            }
            string borrowErrMsg;
            int borrowReturnCode;
            // The server is contacted only if the steps before succeeded. On failure its own
            // return code and message become the result.
            if (retVal == 0 && licBServer.BorrowLicense(this.Name, this.Version, this.IsRenewable, this.RenewUntilDate, this.ExpirationDate, out borrowErrMsg, out borrowReturnCode) == false)
            {
                retVal = borrowReturnCode;
                this.currentError = borrowErrMsg;
            }
            if (retVal == 0)
            {
                this.IsBorrowPeriodExpired = false;
                this.IsBorrowed = true;
                this.IsRenewable = true;
                this.IsSelected = false;
                this.IsEditable = false;
            }
            else
            {
                // After a failed borrow the item is no longer renewable until the mode switch
                // below recomputes it.
                this.IsRenewable = false;
            }
            // The flags are recomputed as if in admin mode, since borrowing is only offered there.
            // A successful borrow leaves the item non-editable, so all action flags drop to false.
            BorrowableLicenseViewModel.SwitchLicBorItemModeAccordingAdminMode(this, true);
            return retVal;
        }

        /// <summary>
        /// 
        /// Returns a license
        /// 
        /// </summary>
        /// <returns> Operation status. </returns>
        internal int Return()
        {
            if (IsEditable == false)
            {
                this.currentError = "License is already processed in this session. Please start a new Installation Manager session to be able to manipulate the license status again.";
                return ALREADYPROCESSED;
            }
            // Return always goes to the server once the item is still editable. A non-zero result
            // leaves the flags unchanged, so the user can try again.
            int retVal = licBServer.ReturnLicense(this.Name);
            if (retVal == 0)
            {
                this.IsBorrowPeriodExpired = false;
                this.IsBorrowed = false;
                this.IsRenewable = false;
                this.IsEditable = false;
            }
            // The flags are recomputed in admin mode. After a successful return the item is no
            // longer editable, so it cannot be borrowed again in this session.
            BorrowableLicenseViewModel.SwitchLicBorItemModeAccordingAdminMode(this, true);
            return retVal;
        }

        /// <summary>
        /// 
        /// Switches the visibility of license borrowing checkboxes and colouring
        /// between user mode and admin mode.
        /// 
        /// </summary>
        /// <param name="adminMode"> Mode enabled or disabled. </param>
        internal static void SwitchLicBorItemModeAccordingAdminModeAllItems(bool adminMode)
        {
            foreach (BorrowableLicenseViewModel model in table)
                SwitchLicBorItemModeAccordingAdminMode(model, adminMode);
        }

        /// <summary>
        /// 
        /// Switches the visibility of license borrowing checkboxes and clolouring
        /// between user mode and admin mode.
        /// 
        /// </summary>
        /// <param name="item"> Item upon which the reaction takes place. </param>
        /// <param name="adminMode"> Mode enabled or disabled. </param>
        private static void SwitchLicBorItemModeAccordingAdminMode(BorrowableLicenseViewModel item, bool adminMode)
        {
            // Outside admin mode, an editable item drops the date the user could have edited: the
            // renew-until date for a renewable item, otherwise the expiration date.
            if (adminMode == false && item.IsEditable == true)
            {
                if (item.IsRenewable)
                    item.RenewUntilDate = null;
                else
                    item.ExpirationDate = null;
            }
            // Only a license not yet borrowed and not yet processed in this session can be
            // borrowed, and only in admin mode.
            item.IsBorrowable = adminMode && !item.isBorrowed && item.IsEditable;
            // An expired borrow still counts as renewable, so a license whose period ran out can
            // be borrowed again without a return first.
            item.IsRenewable = adminMode && (item.IsBorrowed || item.IsBorrowPeriodExpired) && item.IsEditable;
            // Items handled in this session stay unselectable even in admin mode, which keeps the
            // select-all state from counting them.
            item.IsSelectable = adminMode && item.IsEditable;
            // Leaving admin mode always clears the selection, so no license stays queued for an
            // action the user can no longer start.
            item.IsSelected = adminMode ? item.IsSelected : false;
        }

        /// <summary>
        /// 
        /// Resets table to default after changes done by user.
        /// 
        /// </summary>
        /// <param name="adminMode"> Current administration mode. </param>
        /// <returns> Operation status. </returns>
        internal static bool RefreshTable(bool adminMode)
        {
            bool retVal = true;
            try
            {
                LicenseConfig configInfo;
                Dictionary<string, LocalLicBInfo> localLicensesBorrowInfo = licBServer.GetLocalBorrowingInfoAsDictionary();

                foreach (BorrowableLicenseViewModel model in BorrowableLicenseViewModel.Table)
                {
                    // Only items already processed in this session are reloaded from the server,
                    // so the new state of those items becomes visible. Items with IsUpdated set
                    // are skipped.
                    if (model.IsEditable == false && model.IsUpdated == false)
                    {
                        try
                        {
                            configInfo = licBServer.GetLicenseInfo(model.Name, model.Version);
                            // Invariant attributes are not touched, so IsEditable stays false and
                            // the item remains locked for the rest of the session.
                            if (configInfo.ErrorCode == 0)
                                SetItemViewProperties(model, configInfo, localLicensesBorrowInfo, adminMode, null, null, false);
                            else
                            {
                                MessageHandler.Instance.WriteToLog("Could not retrieve data from server for updating license " + model.Name, true);
                                retVal = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageHandler.Instance.WriteExceptionToLog("Refreshing the BorrowableLicensesViewModel table failed.", ex, true);
                            retVal = false;
                            // A thrown error ends the refresh for the remaining items. A server
                            // error code only marks the result as failed and carries on.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Refreshing borrowowable licenses table failed after server registration.", ex, true);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// 
        /// Does the setting of properties if config and borrow info are known.
        /// 
        /// </summary>
        /// <param name="item"> Item to be set up. </param>
        /// <param name="configInfo"> License configuration information. </param>
        /// <param name="borrowInfo"> Borrow information. </param>
        /// <param name="adminMode"> Current administration mode. </param>
        /// <param name="licenseName"> Name of the license. </param>
        /// <param name="licenseVersion"> Version of the license. </param>
        /// <param name="setInvariantAttributes"> Flag if invariant attributes shoud be set. </param>
        private static void SetItemViewProperties(BorrowableLicenseViewModel item, LicenseConfig configInfo, Dictionary<string, LocalLicBInfo> borrowInfo, bool adminMode, string licenseName, string licenseVersion, bool setInvariantAttributes)
        {
            // The expiration date is cleared first so that a license no longer found in the local
            // borrow info shows no stale date.
            item.ExpirationDate = null;
            item.Count = configInfo.Count;
            LocalLicBInfo localLicenseBorrowInfo;
            LicBorrowingConfiguration config = ApplicationState.Instance.LicenseBorrowingConfig;
            // Local borrow info is keyed by the license name that the server reports in the
            // config, not by the version.
            if (borrowInfo.ContainsKey(configInfo.Name))
            {
                localLicenseBorrowInfo = borrowInfo[configInfo.Name];
                item.StartDate = localLicenseBorrowInfo.StartDate;
                item.ExpirationDate = localLicenseBorrowInfo.EndDate;
                item.IsBorrowed = true;
                // A borrowed license is renewable exactly when admin mode is on; the later
                // invariant block sets the same value again on first fill.
                item.IsRenewable = adminMode;
                // A borrow whose end date has passed takes the expired colour and the expired
                // flag, and the warning check is skipped.
                if (DateTime.Now > localLicenseBorrowInfo.EndDate)
                {
                    item.IsBorrowPeriodExpired = true;
                    item.ForegroundColor = ColorToBrush(config.GetExpiredFgColor());
                }
                else
                {
                    item.IsBorrowPeriodExpired = false;
                    int warnDays = config.GetWarningDaysAsInt();
                    // The warning applies when the remaining time is at most the configured number
                    // of days. For example, 2.5 days left with 3 warning days gives the warning
                    // colour, and 3.5 days left does not.
                    if (localLicenseBorrowInfo.EndDate.Subtract(DateTime.Now).TotalDays <= warnDays)
                    {
                        // HasReachedWarningPeriod is stored so that UpdateColorPrefs can repaint
                        // the item without reading the borrow info again.
                        item.HasReachedWarningPeriod = true;
                        item.ForegroundColor = ColorToBrush(config.GetWarningFgColor());
                    }
                    else
                    {
                        item.HasReachedWarningPeriod = false;
                        item.ForegroundColor = ColorToBrush(config.GetDisplayFgColor());
                    }
                }
            }
            else
            {
                item.IsBorrowed = false;
                item.IsBorrowPeriodExpired = false;
                item.ForegroundColor = ColorToBrush(config.GetDisplayFgColor());
            }
            if (setInvariantAttributes == true)
            {
                // A license with no free seats stays editable only if it is already borrowed here,
                // so it can still be renewed or returned. For example, Count 0 and not borrowed
                // gives false.
                item.IsEditable = (item.Count > 0 || (item.Count == 0 && item.IsBorrowed == true));
                // The borrow, renew and select flags start from the admin mode and the borrow
                // state; later changes go through SwitchLicBorItemModeAccordingAdminMode, which
                // also takes IsEditable into account.
                item.IsBorrowable = adminMode && !item.IsBorrowed;
                item.IsRenewable = adminMode && (item.IsBorrowed || item.IsBorrowPeriodExpired);
                item.IsSelectable = adminMode;
                // A freshly built item starts with IsUpdated false, which RefreshTable requires
                // before it reloads an item.
                item.IsUpdated = false;
                // Name and Version are set only here, because RefreshTable passes null for both
                // and must keep the existing values.
                item.Name = licenseName;
                item.Version = licenseVersion;
                item.BackgroundColor = ColorToBrush(LicBorDefaultColorProvider.GetDefaultStandardGridCellBackground());
            }
        }

        /// <summary>
        /// 
        /// Converts a normal color to a brush.
        /// 
        /// </summary>
        /// <param name="color"> Color to convert. </param>
        /// <returns> Color as brush. </returns>
        internal static Brush ColorToBrush(Color color)
        {
            // The brush is frozen so it cannot be changed afterwards and can be used from threads
            // other than the one that created it.
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }

        /// <summary>
        /// 
        /// Updates che colors in table according to the current colour preferences.
        /// 
        /// </summary>
        internal static void UpdateColorPrefs()
        {
            LicBorrowingConfiguration config = ApplicationState.Instance.LicenseBorrowingConfig;
            foreach (BorrowableLicenseViewModel model in BorrowableLicenseViewModel.Table)
            {
                try
                {
                    // The colour order matches SetItemViewProperties: expired first, then warning,
                    // then the normal display colour.
                    if (model.IsBorrowPeriodExpired == true)
                        model.ForegroundColor = ColorToBrush(config.GetExpiredFgColor());
                    else if (model.HasReachedWarningPeriod == true)
                        model.ForegroundColor = ColorToBrush(config.GetWarningFgColor());
                    else
                        model.ForegroundColor = ColorToBrush(config.GetDisplayFgColor());
                }
                catch (Exception ex)
                {
                    MessageHandler.Instance.WriteExceptionToLog("Updating the color preferences failed.", ex, true);
                    // The first failure stops the whole update, so later rows keep their previous
                    // colours.
                    return;
                }
            }
        }
        #endregion
    }
}
