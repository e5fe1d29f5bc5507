namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.TreeList;
    using Microsoft.Win32;
    using torneTec.SessionManagerGUI.LicenseBorrowing;
    using torneTec.SessionManagerGUI.LicenseInfoView.LicenseBorrowing;
    using torneTec.SessionManagerGUI.LicenseKeyStore;
    using torneTec.SessionManagerGUI.Mail;
    using torneTec.SessionManagerGUI.OS;
    using torneTec.SessionManagerGUI.UserMessages;
    using torneTec.SessionManagerGUI.Utils;
    using torneTec.SessionManagerGUI.Validator;
    using torneTec.SessionManagerInterfaces;

    public partial class LicenseInfoView : UserControl, IUpdateView, INotifyPropertyChanged
    {
        private ISessionManager sessionManager;

        private bool licenseBorrowingAdminMode;

        private bool licBorStartupRetrieveDataDone;

        private bool localBorrowStateRefreshDataDone;

        private bool serverStateRefreshDataDone;

        private System.Nullable<bool> selectAllRuntimeLic = false;

        private System.Nullable<bool> selectAllNetLic = false;

        private System.Nullable<bool> selectAllBorrowableLic = false;

        private System.Nullable<bool> selectAllKeyDisk = false;

        private bool isDataLocalBorrowStateDirty = true;

        private bool isDataServerStateDirty = true;

        private Brush serverAvailabilityColor = Brushes.Black;

        private string serverAvailabilityText = "Server state: unknown.";

        public LicenseInfoView(ISessionManager sessionManager)
        {
            this.sessionManager = sessionManager;
            KeyTable = InstallationKeyInfo.Table;
            RuntimeTable = RuntimeLicenseInfo.Table;
            KeyDiskTable = KeyDiskViewModel.Table;
            RuntimeLicenseTable = RuntimeLicenseViewModel.Table;
            NetworkLicenseTable = NetLicenseViewModel.Table;
            BorrowableLicenseTable = BorrowableLicenseViewModel.Table;
            FNLServerUsageTable = FNLServerUsageInfoViewModel.Table;
            LocalBorrowUsageTable = LocalBorrowInfoViewModel.Table;
            MacAddressTable = MacAddressViewModel.Table;
            DongleTable = DongleViewModel.Table;
            LicenseBorrowingAdminMode = false;
            SelectAllNetLic = false;
            RuntimeLicenseViewModel.SetIsSelectedForAll(false);
            BorrowableLicenseViewModel.SetIsSelectedForAllSelectable(false);
            BorrowConfig = new BorrowConfigurationInfoViewModel();
            InitializeComponent();
        }

        public ObservableCollection<DongleViewModel> DongleTable { get; set; }

        public ObservableCollection<InstallationKeyInfo> KeyTable { get; set; }

        public ObservableCollection<RuntimeLicenseInfo> RuntimeTable { get; set; }

        public ObservableCollection<ConfigurationInfo> ConfigurationInfos { get; set; }

        public BorrowConfigurationInfoViewModel BorrowConfig { get; private set; }

        public ObservableCollection<KeyDiskViewModel> KeyDiskTable { get; set; }

        public ObservableCollection<RuntimeLicenseViewModel> RuntimeLicenseTable { get; set; }

        public ObservableCollection<NetLicenseViewModel> NetworkLicenseTable { get; set; }

        public ObservableCollection<BorrowableLicenseViewModel> BorrowableLicenseTable { get; set; }

        public ObservableCollection<FNLServerUsageInfoViewModel> FNLServerUsageTable { get; private set; }

        public ObservableCollection<LocalBorrowInfoViewModel> LocalBorrowUsageTable { get; private set; }

        public ObservableCollection<MacAddressViewModel> MacAddressTable { get; set; }

        public void Update()
        {
        }

        private void RetrieveDataFromLicenseBorrowingServer(bool force)
        {
            bool proceed = false;
            if (force)
            {
                proceed = true;
            }
            else
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine("Retrieving information from the license borrowing server may be time consuming.");
                message.AppendLine();
                message.AppendLine();
                message.AppendLine("Press Ok to proceed or Cancel to abort.");
                MessageBoxResult result = MessageHandler.Instance.WriteToLogAndDisplay(message.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, false);
                proceed = result == MessageBoxResult.OK;
            }

            if (proceed && ApplicationState.Instance.IsConfiguredForLicenseBorrowing())
            {
                try
                {
                    bool success = false;
                    DoWorkAsyncronously((o, args) =>
                    {
                        try
                        {
                            success = BorrowableLicenseViewModel.PrepareForUpdate(LicenseBorrowingAdminMode);
                            MessageHandler.Instance.WriteToLog("License Borrowing successfully initialized.", false);
                        }
                        catch (Exception ex)
                        {
                            MessageHandler.Instance.WriteExceptionToLog("The initialization of license borrowing failed.", ex, true);
                        }
                    }, "Reading licenses from the license borrowing server ...", (o, args) =>
                    {
                        StopProgressBar();
                        ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                        if (success)
                        {
                            SetLicBServerAvailable();
                        }
                        else
                        {
                            SetLicBServerUnAvailable();
                        }
                        BorrowableLicenseViewModel.UpdateView();
                        NotifyUserActionCompleted("Reading licenses from the license borrowing server completed.");
                        treeListControlKeyDisk.RefreshData();
                    });
                }
                catch (Exception ex)
                {
                    string message = "Reading licenses from the license borrowing server failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, false);
                    NotifyUserActionCompleted(message);
                }
            }
        }

        public bool LicenseBorrowingAdminMode
        {
            get
            {
                return licenseBorrowingAdminMode;
            }
            private set
            {
                if (value != licenseBorrowingAdminMode)
                {
                    licenseBorrowingAdminMode = value;
                    OnPropertyChanged("LicenseBorrowingAdminMode");
                }
            }
        }

        private void buttonAddFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = Properties.Resources.Lic_LicenseFilesFilter;
            fileDialog.Multiselect = true;
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastKeyStoreAddFile);
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LastKeyStoreAddFile = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LastKeyStoreAddFile, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                try
                {
                    DoWorkAsyncronously((o, args) =>
                    {
                        foreach (string fileName in fileDialog.FileNames)
                        {
                            MessageHandler.Instance.WriteToLog(string.Format("Adding file '{0}'", fileName), false);
                            AddToKeyStoreAndDisplay(fileName);
                        }
                    }, "Adding file(s) to Keystore...", (o, args) =>
                    {
                        StopProgressBar();
                        ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                        NotifyUserActionCompleted("Adding file(s) to Keystore completed.");
                        treeListControlKeyDisk.RefreshData();
                    });
                }
                catch (Exception ex)
                {
                    string message = "Adding file(s) to Keystore failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, false);
                    NotifyUserActionCompleted(message);
                }
            }
        }

        private void AddToKeyStoreAndDisplay(string fileName)
        {
            bool alreadyContained;
            string id = KeyStore.Instance.Add(fileName, out alreadyContained);
            if (!alreadyContained)
            {
                KeyStoreItem item = KeyStore.Instance.GetById(id);
                treeListControlKeyDisk.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    KeyDiskViewModel.Add(item);
                }));
            }
        }

        private void NotifyUserActionCompleted(string msg)
        {
            MessageHandler.Instance.WriteToLogAndDisplay(msg, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
        }

        private void DoWorkAsyncronously(DoWorkEventHandler doWork, string workDescription, RunWorkerCompletedEventHandler runWorkerCompleted)
        {
            ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(false);
            StartProgressBar(workDescription);
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += runWorkerCompleted;
            worker.RunWorkerAsync();
        }

        private void StartProgressBar(string actionDescription)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            this.IsEnabled = false;
            textBlockActionDescription.Text = actionDescription;
            gridShowProgress.Visibility = Visibility.Visible;
        }

        private void StopProgressBar()
        {
            textBlockActionDescription.Text = "";
            gridShowProgress.Visibility = Visibility.Collapsed;
            this.IsEnabled = true;
            Mouse.OverrideCursor = null;
        }

        private void buttonExportKeystore_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Properties.Resources.Lic_KeystoreFilesFilter;
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastKeyStoreExportPath);
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LastKeyStoreExportPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LastKeyStoreExportPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                try
                {
                    DoWorkAsyncronously((o, args) =>
                    {
                        MessageHandler.Instance.WriteToLog(string.Format("Exporting keystore to '{0}'", fileDialog.FileName), false);
                        KeyStore.Instance.Export(fileDialog.FileName);
                    }, "Exporting Keystore...", (o, args) =>
                    {
                        StopProgressBar();
                        ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                        NotifyUserActionCompleted("Exporting Keystore completed.");
                    });
                }
                catch (Exception ex)
                {
                    string message = "Exporting Keystore failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                    NotifyUserActionCompleted(message);
                }
            }
        }

        private void buttonImportKeystore_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastKeyStoreImportPath);
            fileDialog.Filter = Properties.Resources.Lic_KeystoreFilesFilter;
            fileDialog.Multiselect = false;
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LastKeyStoreImportPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LastKeyStoreImportPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                try
                {
                    bool success = true;
                    RemoveAllKeyDiskItems();
                    DoWorkAsyncronously((o, args) =>
                    {
                        foreach (string fileName in fileDialog.FileNames)
                        {
                            MessageHandler.Instance.WriteToLog(string.Format("Importing keystore to '{0}'", fileName), false);
                            success &= KeyStore.Instance.ImportReplaceKeyStore(fileName);
                        }
                    }, "Importing Keystore...", (o, args) =>
                    {
                        if (KeyStore.Instance.ReadKeystoreToCache())
                        {
                            IList<KeyStoreItem> items = KeyStore.Instance.Items;
                            foreach (KeyStoreItem item in items)
                            {
                                KeyDiskViewModel.Add(item);
                            }
                        }
                        else
                        {
                            success = false;
                        }
                        ResetKeyDiskViewToDefault();
                        treeListViewKeyDisk.CollapseAllNodes();
                        treeListControlKeyDisk.RefreshData();
                        StopProgressBar();
                        ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                        if (success)
                        {
                            NotifyUserActionCompleted("Importing Keystore completed.");
                            return;
                        }
                        NotifyUserActionCompleted("Importing Keystore failed.");
                    });
                }
                catch (Exception ex)
                {
                    string message = "Importing Keystore failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                    NotifyUserActionCompleted(message);
                }
            }
        }

        private void buttonMerge_Click(object sender, RoutedEventArgs e)
        {
            int count = -1;
            List<string> licensesToMerge = null;
            List<string> standaloneRuntimeLicenses = null;
            List<string> standaloneInstallationKeys = null;
            KeyDiskViewModel.CollectInformationAboutMergedKeyDisk(out count, out licensesToMerge, out standaloneRuntimeLicenses, out standaloneInstallationKeys);

            if (standaloneRuntimeLicenses.Count > 0 || standaloneInstallationKeys.Count > 0)
            {
                standaloneRuntimeLicenses.Sort();
                standaloneInstallationKeys.Sort();
                StringBuilder message = new StringBuilder();
                if (standaloneRuntimeLicenses.Count > 0)
                {
                    message.AppendLine("");
                    message.AppendLine("The following runtime license files have been identified as standalone:");
                    message.AppendLine("");
                    foreach (string fileName in standaloneRuntimeLicenses)
                    {
                        message.AppendLine(fileName);
                    }
                    message.AppendLine("");
                }
                if (standaloneInstallationKeys.Count > 0)
                {
                    message.AppendLine("");
                    message.AppendLine("The following installation key files have been identified as standalone:");
                    message.AppendLine("");
                    foreach (string fileName in standaloneInstallationKeys)
                    {
                        message.AppendLine(fileName);
                    }
                    message.AppendLine("");
                }
                message.AppendLine();
                message.AppendLine(Properties.Resources.LicView_Merge_4);
                MessageBoxResult result = MessageHandler.Instance.WriteToLogAndDisplay(string.Format(Properties.Resources.LicView_Merge_3, message.ToString()), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, false);
                if (result != MessageBoxResult.OK)
                {
                    return;
                }
            }

            if (licensesToMerge.Count > 0)
            {
                licensesToMerge.Sort();
                StringBuilder message = new StringBuilder();
                message.AppendLine();
                foreach (string fileName in licensesToMerge)
                {
                    message.AppendLine(fileName);
                }
                message.AppendLine();
                message.AppendLine(Properties.Resources.LicView_Merge_2);
                MessageBoxResult result = MessageHandler.Instance.WriteToLogAndDisplay(string.Format(Properties.Resources.LicView_Merge_1, message.ToString()), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, false);
                if (result != MessageBoxResult.OK)
                {
                    return;
                }
            }

            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Properties.Resources.Lic_PackedKeyDiskFilesFilter;
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastMergePath);
            fileDialog.CheckPathExists = true;
            bool? dialogResult = fileDialog.ShowDialog();
            Properties.Settings.Default.LastMergePath = MruPathAccessor.StoreLastDirectory(dialogResult, Properties.Settings.Default.LastMergePath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (dialogResult == true)
            {
                try
                {
                    bool success = true;
                    DoWorkAsyncronously((o, args) =>
                    {
                        MessageHandler.Instance.WriteToLog(string.Format("Merging license files to '{0}'", fileDialog.FileName), false);
                        success = KeyDiskViewModel.MergeKeyDisk(fileDialog.FileName);
                    }, "Merging license files...", (o, args) =>
                    {
                        StopProgressBar();
                        ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                        if (success)
                        {
                            NotifyUserActionCompleted("Merging license files completed.");
                            return;
                        }
                        NotifyUserActionCompleted("Merging license files failed.");
                    });
                }
                catch (Exception ex)
                {
                    string message = "Merging license files failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                    NotifyUserActionCompleted(message);
                }
            }
        }

        private void menuItemExpandAll_Click(object sender, RoutedEventArgs e)
        {
            treeListViewKeyDisk.ExpandAllNodes();
        }

        private void menuItemCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            treeListViewKeyDisk.CollapseAllNodes();
        }

        private void menuItemInvertSelection_Click(object sender, RoutedEventArgs e)
        {
            KeyDiskViewModel lastRoot = null;
            foreach (KeyDiskViewModel keyDisk in KeyDiskTable)
            {
                if (keyDisk.IsRoot)
                {
                    KeyDiskViewModel.InvertSelected(keyDisk);
                    if (keyDisk.IsSelected.HasValue)
                    {
                        HandleAccordingFileType(keyDisk, keyDisk.IsSelected.Value);
                    }
                    lastRoot = keyDisk;
                }
            }
            if (lastRoot != null)
            {
                bool? oldValue = !lastRoot.IsSelected;
                SelectAllKeyDisk = KeyDiskViewModel.UpdateSelectAllKeyDisks(lastRoot, oldValue, lastRoot.IsSelected);
            }
        }

        private void menuItemMergeRemoveCurrent_Click(object sender, RoutedEventArgs e)
        {
            TreeListNode node = treeListViewKeyDisk.FocusedNode;
            if (node != null)
            {
                KeyDiskViewModel keyDisk = node.Content as KeyDiskViewModel;
                if (keyDisk.Parent != null)
                {
                    MessageBoxResult result = MessageHandler.Instance.WriteToLogAndDisplay("Deleting the selected item implies deletion of the container file and therefore all of its content. Do you want to continue?", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Question, false);
                    if (result == MessageBoxResult.OK)
                    {
                        UpdateSelectionStateForSelected(KeyDiskViewModel.CollectTreeNodes(keyDisk));
                    }
                }
                else
                {
                    UpdateSelectionStateForSelected(KeyDiskViewModel.CollectTreeNodes(keyDisk));
                }
            }
            treeListControlKeyDisk.RefreshData();
        }

        private void UpdateSelectionStateForSelected(List<KeyDiskViewModel> items)
        {
            foreach (KeyDiskViewModel item in items)
            {
                if (item.IsSelected == true)
                {
                    UpdateSelectionState(item, false, true, false);
                }
                KeyDiskViewModel.Clear(item);
            }
        }

        private void menuItemMergeRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            RemoveAllKeyDiskItems();
            treeListControlKeyDisk.RefreshData();
        }

        private void RemoveAllKeyDiskItems()
        {
            List<KeyDiskViewModel> items = new List<KeyDiskViewModel>(KeyDiskViewModel.Table);
            foreach (KeyDiskViewModel item in items)
            {
                if (item.IsRoot)
                {
                    UpdateSelectionStateForSelected(KeyDiskViewModel.CollectTreeNodes(item));
                }
            }
        }

        private void buttonRefreshConnectedDongles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool success = true;
                DoWorkAsyncronously((o, args) =>
                {
                    MessageHandler.Instance.WriteToLog("Start refreshing available licenses", false);
                    RuntimeLicenseViewModel.ComputeAvailableDongles();
                }, "Refreshing available licenses...", (o, args) =>
                {
                    RuntimeLicenseViewModel.RefreshAvailableDongles();
                    StopProgressBar();
                    ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                    if (success)
                    {
                        NotifyUserActionCompleted("Refreshing available licenses completed.");
                        return;
                    }
                    NotifyUserActionCompleted("Refreshing available licenses failed.");
                });
            }
            catch (Exception ex)
            {
                string message = "Refreshing available licenses failed.";
                MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                NotifyUserActionCompleted(message);
            }
        }

        private void treeListViewKeyDisk_CellValueChanged(object sender, TreeListCellValueChangedEventArgs e)
        {
            TreeListView view = sender as TreeListView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            KeyDiskViewModel keyDisk = rowData.Row as KeyDiskViewModel;
            if (keyDisk == null)
            {
                return;
            }
            if (column.FieldName == "Annotation")
            {
                keyDisk.SaveChangesToDisk();
            }
        }

        private void tableViewNetworkLicenseView_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            TableView view = sender as TableView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            NetLicenseViewModel netLicense = rowData.Row as NetLicenseViewModel;
            if (netLicense == null)
            {
                return;
            }
            if (column.FieldName == "LicenseServerName" || column.FieldName == "LicenseServerPort")
            {
                if (netLicense.IsReadOnly)
                {
                    e.Cancel = true;
                }
            }
            else if (column.FieldName == "IsSelected" && !netLicense.IsNetworkLicense)
            {
                e.Cancel = true;
            }
        }

        private void tableViewNetworkLicenseView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            TableView view = sender as TableView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            NetLicenseViewModel netLicense = rowData.Row as NetLicenseViewModel;
            if (netLicense == null)
            {
                return;
            }
            if (column.FieldName == "LicenseServerName" || column.FieldName == "LicenseServerPort")
            {
                if (!netLicense.IsReadOnly)
                {
                    NetLicenseViewModel.SaveChangesToDisk(netLicense);
                }
            }
        }

        private void checkBoxNetLicSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            NetLicenseViewModel.UpdateNetLicViewModel(checkBox.IsChecked);
            gridServerEditor.Visibility = Visibility.Visible;
        }

        private void checkBoxNetLicSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            NetLicenseViewModel.UpdateNetLicViewModel(checkBox.IsChecked);
            gridServerEditor.Visibility = Visibility.Collapsed;
        }

        private void tableViewNetworkLicenseView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView view = sender as TableView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            NetLicenseViewModel netLicense = rowData.Row as NetLicenseViewModel;
            if (netLicense == null)
            {
                return;
            }
            if (column.FieldName == "IsSelected")
            {
                SelectAllNetLic = NetLicenseViewModel.UpdateSelectAllNetLic(netLicense, e.OldValue as bool?, e.Value as bool?);
                if (SelectAllNetLic == false)
                {
                    gridServerEditor.Visibility = Visibility.Collapsed;
                    return;
                }
                gridServerEditor.Visibility = Visibility.Visible;
            }
        }

        public System.Nullable<bool> SelectAllRuntimeLic
        {
            get
            {
                return selectAllRuntimeLic;
            }
            set
            {
                if (value != selectAllRuntimeLic)
                {
                    selectAllRuntimeLic = value;
                    OnPropertyChanged("SelectAllRuntimeLic");
                }
            }
        }

        public System.Nullable<bool> SelectAllNetLic
        {
            get
            {
                return selectAllNetLic;
            }
            set
            {
                if (value != selectAllNetLic)
                {
                    selectAllNetLic = value;
                    OnPropertyChanged("SelectAllNetLic");
                }
            }
        }

        public System.Nullable<bool> SelectAllBorrowableLic
        {
            get
            {
                return selectAllBorrowableLic;
            }
            set
            {
                if (value != selectAllBorrowableLic)
                {
                    selectAllBorrowableLic = value;
                    OnPropertyChanged("SelectAllBorrowableLic");
                }
            }
        }

        public System.Nullable<bool> SelectAllKeyDisk
        {
            get
            {
                return selectAllKeyDisk;
            }
            set
            {
                if (selectAllKeyDisk != value)
                {
                    selectAllKeyDisk = value;
                    OnPropertyChanged("SelectAllKeyDisk");
                    OnPropertyChanged("ShowAnnotationMultiEdit");
                }
            }
        }

        public Visibility ShowAnnotationMultiEdit
        {
            get
            {
                if (SelectAllKeyDisk == false)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        private void buttonApplyToSelected_Click(object sender, RoutedEventArgs e)
        {
            NetLicenseViewModel.SetLicServerAndPortForSelected(textBoxLicenseServerName.Text, textBoxLicenseServerPort.Text);
        }

        private void buttonSendMacAddressByMail_Click(object sender, RoutedEventArgs e)
        {
            string macAddress = GetMacAddressIfSelected();
            MapiMailMessage mail = new MapiMailMessage();
            mail.Recipients.Add("network-licenses@vendor.example");
            mail.Subject = "MAC address for Floating Network License";
            mail.Body = PrepareMailBody(macAddress);
            mail.ShowDialog();
        }

        private void buttonSendMacAddressToClipboard_Click(object sender, RoutedEventArgs e)
        {
            string macAddress = GetMacAddressIfSelected();
            Clipboard.SetText(PrepareMailBody(macAddress));
        }

        private void buttonSendMacAddressToFile_Click(object sender, RoutedEventArgs e)
        {
            string macAddress = GetMacAddressIfSelected();
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Properties.Resources.Lic_TextFilesFilter;
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastMACAddressPath);
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LastMACAddressPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LastMACAddressPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(fileDialog.FileName))
                    {
                        writer.Write(PrepareMailBody(macAddress));
                        writer.Close();
                    }
                }
                catch (Exception ex)
                {
                    string message = "Saving MAC Address to disk failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                }
            }
        }

        private string GetMacAddressIfSelected()
        {
            MacAddressViewModel macAddress = gridControlMACAdresses.View.DataControl.CurrentItem as MacAddressViewModel;
            string physicalAddress = string.Empty;
            if (macAddress != null)
            {
                physicalAddress = macAddress.PhysicalAddress;
            }
            return physicalAddress;
        }

        private string PrepareMailBody(string macAddress)
        {
            if (string.IsNullOrEmpty(macAddress))
            {
                macAddress = string.Empty;
            }
            StringBuilder body = new StringBuilder();
            body.AppendLine("Dear Sir or Madam,");
            body.AppendLine("Please find enclosed the required information about our torneTec License Server.");
            body.AppendLine("");
            if (string.IsNullOrWhiteSpace(macAddress))
            {
                macAddress = "<enter your MAC address here>";
            }
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine(string.Format("MAC address     : {0}", macAddress));
            try
            {
                body.AppendLine("torneTec license ID  numbers: ");
                Dictionary<string, List<string>> licenseIdsByInstallation = new Dictionary<string, List<string>>();
                foreach (RuntimeLicenseViewModel runtimeLicense in RuntimeLicenseViewModel.Table)
                {
                    if (runtimeLicense.License.IsNetworkLicense && runtimeLicense.License.IsActive)
                    {
                        string installationName = runtimeLicense.InstSetDisplayName;
                        string licenseId = runtimeLicense.License.DongleNumber;
                        if (!licenseIdsByInstallation.ContainsKey(installationName))
                        {
                            licenseIdsByInstallation.Add(installationName, new List<string>());
                            licenseIdsByInstallation[installationName].Add(licenseId);
                            body.AppendLine(string.Format(" [ ] License ID: {0,10}    Installation Set Name: {1}", licenseId, installationName));
                        }
                        else if (!licenseIdsByInstallation[installationName].Contains(licenseId))
                        {
                            licenseIdsByInstallation[installationName].Add(licenseId);
                            body.AppendLine(string.Format(" [ ] License ID: {0,10}    Installation Set Name: {1}", licenseId, installationName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Failed to collect torneTec System ID's.", ex, true);
                body.AppendLine("torneTec license ID: <enter your license ID here>");
            }
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("Please send me the new license files to the following e-mail address: <enter your e-mail address here>");
            body.AppendLine("");
            body.AppendLine("Kind regards,");
            body.AppendLine("");
            body.AppendLine("    <enter your name here>");
            return body.ToString();
        }

        private void checkBoxRuntimeLicSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            RuntimeLicenseViewModel.SetIsSelectedForAll(checkBox.IsChecked);
        }

        private void checkBoxRuntimeLicSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            RuntimeLicenseViewModel.SetIsSelectedForAll(checkBox.IsChecked);
        }

        private void checkBoxKeyDiskSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            KeyDiskViewModel.UpdateKeyDiskViewModel(checkBox.IsChecked);
        }

        private void checkBoxKeyDiskSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            KeyDiskViewModel.UpdateKeyDiskViewModel(checkBox.IsChecked);
        }

        private void treeListViewKeyDisk_CellValueChanging(object sender, TreeListCellValueChangedEventArgs e)
        {
            TreeListView view = sender as TreeListView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            KeyDiskViewModel keyDisk = rowData.Row as KeyDiskViewModel;
            if (keyDisk == null)
            {
                return;
            }
            if (column.FieldName == "IsSelected")
            {
                UpdateSelectionState(keyDisk, e.Value as bool?, e.OldValue as bool?, e.Value as bool?);
            }
        }

        private void UpdateSelectionState(KeyDiskViewModel kdvm, System.Nullable<bool> isChecked, System.Nullable<bool> oldValue, System.Nullable<bool> newValue)
        {
            if (isChecked.HasValue)
            {
                bool isSelected = isChecked.Value;
                if (kdvm.IsRoot)
                {
                    HandleAccordingFileType(kdvm, isSelected);
                }
                else
                {
                    HandleAccordingFileType(kdvm.Parent, isSelected);
                }
            }
            SelectAllKeyDisk = KeyDiskViewModel.UpdateSelectAllKeyDisks(kdvm, oldValue, newValue);
        }

        private void HandleAccordingFileType(KeyDiskViewModel kdvm, bool isSelected)
        {
            switch (kdvm.Item.Kind)
            {
                case FileKind.KeyFile:
                    HandleKeysForKeyfile(kdvm, isSelected);
                    return;
                case FileKind.RuntimeFile:
                    HandleLicensesForRuntimeFile(isSelected, kdvm);
                    return;
                case FileKind.ZipFile:
                case FileKind.PizFile:
                    UpdateChildren(kdvm, isSelected);
                    return;
                default:
                    return;
            }
        }

        private static void HandleKeysForKeyfile(KeyDiskViewModel kdvm, bool isSelected)
        {
            if (isSelected)
            {
                InstallationKeyInfo.Add(kdvm);
                return;
            }
            InstallationKeyInfo.Remove(kdvm);
        }

        private static void UpdateChildren(KeyDiskViewModel kdvm, bool isSelected)
        {
            if (kdvm != null)
            {
                kdvm.IsSelected = isSelected;
                foreach (KeyDiskViewModel child in kdvm.Children)
                {
                    child.IsSelected = isSelected;
                    if (child.Item.Kind == FileKind.KeyFile)
                    {
                        HandleKeysForKeyfile(child, isSelected);
                    }
                    else if (child.Item.Kind == FileKind.RuntimeFile)
                    {
                        HandleLicensesForRuntimeFile(isSelected, child);
                    }
                }
            }
        }

        private static void HandleLicensesForRuntimeFile(bool isSelected, KeyDiskViewModel kdvm)
        {
            if (isSelected)
            {
                RuntimeLicenseInfo.Add(kdvm);
                return;
            }
            RuntimeLicenseInfo.Remove(kdvm);
        }

        private void buttonApplyToSelectedKeyDisk_Click(object sender, RoutedEventArgs e)
        {
            KeyDiskViewModel.SetAnnotationForSelected(textBoxAnnotation.Text);
        }

        private void buttonResetViewToDefault_Click(object sender, RoutedEventArgs e)
        {
            ResetRuntimeLicenseViewToDefault();
        }

        private void ResetRuntimeLicenseViewToDefault()
        {
            foreach (GridColumn column in gridControlRuntimeLicenses.Columns)
            {
                gridControlRuntimeLicenses.ClearColumnFilter(column);
            }
            gridControlRuntimeLicenses.ClearGrouping();
            gridControlRuntimeLicenses.ClearSorting();
            gridColumnRtIsName.SortIndex = 0;
            gridControlRuntimeLicenses.GroupBy(gridColumnRtIsName, ColumnSortOrder.Ascending, false);
            checkBoxShowGroupPanel.IsChecked = false;
            checkBoxShowColumnSelector.IsChecked = false;
            checkBoxShowAutofilter.IsChecked = false;
            gridColumnRtIsSelected.VisibleIndex = 0;
            gridColumnRtName.VisibleIndex = 1;
            gridColumnRtVersion.VisibleIndex = 2;
            gridColumnRtVersion.AllowBestFit = DefaultBoolean.True;
            gridColumnRtVersion.BestFitArea = BestFitArea.Header;
            gridColumnRtVersion.BestFitMode = BestFitMode.Smart;
            gridColumnRtIdentificationNumber.VisibleIndex = 3;
            gridColumnRtDongleAvailable.VisibleIndex = 4;
            gridColumnRtIsActive.VisibleIndex = 5;
            gridColumnRtIsExpired.VisibleIndex = 6;
            gridColumnRtExpirationDate.VisibleIndex = 7;
            gridColumnRtKind.VisibleIndex = 8;
            gridColumnRtType.VisibleIndex = 9;
            gridColumnRtNote.VisibleIndex = 10;
            gridColumnRtProduct.Visible = false;
            gridColumnRtInfo.Visible = false;
            gridColumnRtIsCategory.Visible = false;
            gridColumnRtIsPath.Visible = false;
            gridColumnRtDongleAvailable.Width = 70d;
            gridColumnRtVersion.Width = 70d;
            gridColumnRtIsSelected.Width = 60d;
            gridColumnRtIsExpired.Width = 70d;
            gridColumnRtIsActive.Width = 70d;
            gridColumnRtKind.Width = 60d;
            gridColumnRtType.Width = 60d;
            gridColumnRtIdentificationNumber.Width = 75d;
            gridColumnRtIsActive.ReadOnly = true;
        }

        private void menuItemRtlExpandAll_Click(object sender, RoutedEventArgs e)
        {
            gridControlRuntimeLicenses.ExpandAllGroups();
        }

        private void menuItemRtlCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            gridControlRuntimeLicenses.CollapseAllGroups();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ResetRuntimeLicenseViewToDefault();
            ResetKeyDiskViewToDefault();
            ResetMergedKeyDiskRuntimeLicenses();
            ResetMergedKeyDiskInstallationKeys();
            ResetFnlServerConfiguration();
            RuntimeLicenseViewModel.DumpToDisk();
            tableViewNetworkLicenseView.IsEnabled = PreconditionValidator.Instance.CanModifyNetworkLicenseConfigFiles;
            bool canModifyRuntimeLicenseFiles = PreconditionValidator.Instance.CanModifyRuntimeLicenseFiles;
            buttonResetViewToDefault.IsEnabled = canModifyRuntimeLicenseFiles;
            tableViewRtLicenses.IsEnabled = canModifyRuntimeLicenseFiles;
            checkBoxShowAutofilter.IsEnabled = canModifyRuntimeLicenseFiles;
            checkBoxShowColumnSelector.IsEnabled = canModifyRuntimeLicenseFiles;
            checkBoxShowGroupPanel.IsEnabled = canModifyRuntimeLicenseFiles;
            contextMenuRtLicenses.IsEnabled = canModifyRuntimeLicenseFiles;
            contextMenuRtLicenses.Visibility = canModifyRuntimeLicenseFiles ? Visibility.Visible : Visibility.Collapsed;
            listBoxRuntimeLicenseActions.IsEnabled = canModifyRuntimeLicenseFiles;
            if (!ApplicationState.Instance.IsConfiguredForLicenseBorrowing())
            {
                tabItemLicenseBorrowing.Visibility = Visibility.Collapsed;
                return;
            }
            ResetLicenseBorrowing();
            SetInitialLicBorTopic();
            BorrowConfig.InitalizeFromConfig();
        }

        private void SetInitialLicBorTopic()
        {
            tabControlLicBorTopics.SelectedItem = tabItemBorrowing;
            BorrowConfig.SetBorrowingText();
        }

        private void ResetLicenseBorrowing()
        {
            switch (BorrowConfig.GetDefaultConfigFileFormat())
            {
                case "xml":
                    radioButtonXmlFileFormat.IsChecked = true;
                    return;
                case "ini":
                    radioButtonIniFileFormat.IsChecked = true;
                    return;
                default:
                    MessageHandler.Instance.WriteToLog("Fallback: Resetting to ini-file format.", true);
                    radioButtonIniFileFormat.IsChecked = true;
                    return;
            }
        }

        private void ReInitializeLicenseBorrowing()
        {
            RetrieveDataFromLicenseBorrowingServer(true);
            BorrowableLicenseViewModel.RefreshTable(LicenseBorrowingAdminMode);
            SetDataLocalBorrowStateDirty();
            SetDataServerStateDirty();
        }

        private void SetDataServerStateDirty()
        {
            isDataServerStateDirty = true;
        }

        private void SetDataLocalBorrowStateDirty()
        {
            isDataLocalBorrowStateDirty = true;
        }

        private void ClearDataServerStateDirty()
        {
            isDataServerStateDirty = false;
        }

        private void ClearDataLocalBorrowStateDirty()
        {
            isDataLocalBorrowStateDirty = false;
        }

        private void ResetFnlServerConfiguration()
        {
            gridColumnFnlName.VisibleIndex = 0;
            gridColumnFnlSelected.VisibleIndex = 1;
            gridColumnFnlServerName.VisibleIndex = 2;
            gridColumnFnlServerPort.VisibleIndex = 3;
            gridColumnFnlInstallationRoot.VisibleIndex = 4;
            gridColumnFnlInstallationRoot.Visible = false;
        }

        private void ResetMergedKeyDiskInstallationKeys()
        {
            gridColumnInstKeyKeyName.VisibleIndex = 0;
            gridColumnInstKeyVersion.VisibleIndex = 1;
            gridColumnInstKeyProduct.VisibleIndex = 2;
            gridColumnInstKeyCDBuildNo.VisibleIndex = 3;
            gridColumnInstKeyCDVersion.VisibleIndex = 4;
            gridColumnInstKeyFileName.VisibleIndex = 5;
            gridColumnInstKeyCDBuildNo.Visible = false;
            gridColumnInstKeyCDVersion.Visible = false;
            gridColumnInstKeyFileName.Visible = false;
        }

        private void ResetMergedKeyDiskRuntimeLicenses()
        {
            gridColumnRtLicVersion.VisibleIndex = 1;
            gridColumnRtLicName.VisibleIndex = 0;
            gridColumnRtLicDongle.VisibleIndex = 3;
            gridColumnRtLicProduct.VisibleIndex = 4;
            gridColumnRtLicExpDate.VisibleIndex = 5;
            gridColumnRtLicType.VisibleIndex = 6;
            gridColumnRtLicFilename.VisibleIndex = 7;
            gridColumnRtLicRemarks.VisibleIndex = 8;
            gridColumnRtLicSelect.Visible = false;
            gridColumnRtLicProduct.Visible = false;
            gridColumnRtLicFilename.Visible = false;
            gridColumnRtLicRemarks.Visible = false;
        }

        private void ResetKeyDiskViewToDefault()
        {
            treeListControlKeyDisk.SortBy("Releases");
            treeListColumnReleaseName.SortIndex = 0;
            treeListColumnReleaseName.SortOrder = ColumnSortOrder.Ascending;
            treeListColumnSelected.VisibleIndex = 0;
            treeListColumnReleaseName.VisibleIndex = 1;
            treeListColumnDongles.VisibleIndex = 2;
            treeListColumnAnnotation.VisibleIndex = 3;
            treeListColumnPath.VisibleIndex = 4;
            treeListColumnSelected.Fixed = FixedStyle.Left;
            treeListColumnFileName.Visible = false;
            treeListColumnDate.Visible = false;
            treeListColumnKind.Visible = false;
            treeListColumnReleaseName.Width = 200d;
            treeListColumnSelected.Width = 50d;
        }

        private void treeListViewKeyDisk_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            TreeListView view = sender as TreeListView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            KeyDiskViewModel keyDisk = rowData.Row as KeyDiskViewModel;
            if (keyDisk == null)
            {
                return;
            }
            if (keyDisk.Item.Kind == FileKind.KeyFile)
            {
                tabControlKeydiskItems.SelectedItem = tabItemInstallationKeys;
                return;
            }
            if (keyDisk.Item.Kind == FileKind.RuntimeFile)
            {
                tabControlKeydiskItems.SelectedItem = tabItemRuntimeLicenses;
            }
        }

        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            gridControlMACAdresses.View.DataControl.CurrentItem = null;
            foreach (KeyDiskViewModel keyDisk in KeyDiskTable)
            {
                KeyDiskViewModel.AddDisplayInfo(keyDisk);
            }
        }

        private void menuItemSelectLicensesOfInstallation_Click(object sender, RoutedEventArgs e)
        {
            SelectLicensesOfInstallation(true);
            SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic();
        }

        private void SelectLicensesOfInstallation(bool newValue)
        {
            RuntimeLicenseViewModel runtimeLicense = gridControlRuntimeLicenses.View.DataControl.CurrentItem as RuntimeLicenseViewModel;
            if (runtimeLicense == null)
            {
                return;
            }
            string installationName = runtimeLicense.InstSetDisplayName;
            RuntimeLicenseViewModel.SelectLicensesOfInstallation(newValue, installationName);
        }

        private void menuItemDeSelectLicensesOfInstallation_Click(object sender, RoutedEventArgs e)
        {
            SelectLicensesOfInstallation(false);
            SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic();
        }

        private void menuItemDeSelectFilteredLicenses_Click(object sender, RoutedEventArgs e)
        {
            SelectFilteredLicenses(false);
            SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic();
        }

        private void menuItemOpenLicenseFilesFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RuntimeLicenseViewModel runtimeLicense = gridControlRuntimeLicenses.View.DataControl.CurrentItem as RuntimeLicenseViewModel;
                if (runtimeLicense != null)
                {
                    IInstallationSet installationSet = runtimeLicense.InstSet;
                    string folder = Path.Combine(SessionManager.Constants.ProgramDataTornetecFolder, installationSet.GUID);
                    SystemService.StartExternalProcess("explorer.exe", "/root," + folder, null);
                }
            }
            catch (Exception ex)
            {
                SessionManager.SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "menuItemOpenLicenseFilesFolder_Click");
            }
        }

        private void SelectFilteredLicenses(bool newValue)
        {
            List<int> rowHandles = GetFilteredDataRowHandles(gridControlRuntimeLicenses);
            foreach (int rowHandle in rowHandles)
            {
                object row = gridControlRuntimeLicenses.GetRow(rowHandle);
                RuntimeLicenseViewModel runtimeLicense = row as RuntimeLicenseViewModel;
                runtimeLicense.IsSelected = newValue;
            }
        }

        private void menuItemSelectFilteredLicenses_Click(object sender, RoutedEventArgs e)
        {
            SelectFilteredLicenses(true);
            SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic();
        }

        private static List<int> GetFilteredDataRowHandles(GridControl grid)
        {
            List<int> rowHandles = new List<int>();
            for (int i = 0; i < grid.VisibleRowCount; i++)
            {
                int rowHandle = grid.GetRowHandleByVisibleIndex(i);
                if (!grid.IsGroupRowHandle(rowHandle))
                {
                    rowHandles.Add(rowHandle);
                }
            }
            return rowHandles;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void gridControlRuntimeLicenses_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            GridControl grid = sender as GridControl;
            if (grid == null)
            {
                return;
            }
            if (grid.IsGroupRowHandle(grid.View.FocusedRowHandle))
            {
                bool isInstallationGroup = gridColumnRtIsName.IsGrouped && gridColumnRtIsName.GroupIndex == grid.GetRowLevelByRowHandle(grid.View.FocusedRowHandle);
                menuItemSelectLicensesOfInstallation.IsEnabled = isInstallationGroup;
                menuItemDeSelectLicensesOfInstallation.IsEnabled = isInstallationGroup;
            }
        }

        private void tableViewRtLicenses_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView view = sender as TableView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            RuntimeLicenseViewModel runtimeLicense = rowData.Row as RuntimeLicenseViewModel;
            if (runtimeLicense == null)
            {
                return;
            }
            if (column.FieldName == "IsSelected")
            {
                SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic(runtimeLicense, e.OldValue as bool?, e.Value as bool?);
            }
        }

        private void treeListViewKeyDisk_ShowingEditor(object sender, TreeListShowingEditorEventArgs e)
        {
            TreeListView view = sender as TreeListView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            KeyDiskViewModel keyDisk = rowData.Row as KeyDiskViewModel;
            if (keyDisk == null)
            {
                return;
            }
            if (column.FieldName == "IsSelected")
            {
                _ = keyDisk.IsSelectionEditable;
            }
        }

        private void buttonRefreshAvailableDongles_Click(object sender, RoutedEventArgs e)
        {
            RefreshConnectedDongles();
        }

        private void tabItemConnectedDongles_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void RefreshConnectedDongles()
        {
            DongleViewModel.Refresh();
            if (!DongleViewModel.IsAnyDongleConnected)
            {
                richTextBoxNoDonglesAvailable.Visibility = Visibility.Visible;
                return;
            }
            richTextBoxNoDonglesAvailable.Visibility = Visibility.Collapsed;
        }

        private void tabControlLicensingUseCases_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            if (tabControl != null && tabControlLicensingUseCases == e.Source as TabControl && tabControl.SelectedItem == tabItemConnectedDongles)
            {
                RefreshConnectedDongles();
            }
        }

        private void menuItemLocalCopy_Click(object sender, RoutedEventArgs e)
        {
            TreeListNode node = treeListViewKeyDisk.FocusedNode;
            if (node != null)
            {
                KeyDiskViewModel keyDisk = node.Content as KeyDiskViewModel;
                if (keyDisk != null)
                {
                    FileInfo source = keyDisk.Item.LocalFullPath;
                    SaveFileDialog fileDialog = new SaveFileDialog();
                    fileDialog.AddExtension = false;
                    fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastLocalCopyPath);
                    fileDialog.CheckPathExists = true;
                    fileDialog.FileName = source.Name;
                    bool? result = fileDialog.ShowDialog();
                    Properties.Settings.Default.LastLocalCopyPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LastLocalCopyPath, fileDialog.FileName);
                    Properties.Settings.Default.Save();
                    if (result == true)
                    {
                        string destination = fileDialog.FileName;
                        try
                        {
                            source.CopyTo(destination, true);
                        }
                        catch (Exception ex)
                        {
                            MessageHandler.Instance.WriteExceptionToLog(string.Format("Failed copying '{0}' to local destination '{1}'.", source.FullName, destination), ex, false);
                            MessageHandler.Instance.WriteToLogAndDisplay(string.Format(Properties.Resources.LicView_CreateLocalCopy, source.Name, destination), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                        }
                    }
                }
            }
        }

        private void menuItemMergeRemoveSelected_Click(object sender, RoutedEventArgs e)
        {
            RemoveSelectedKeyDiskItems();
            treeListControlKeyDisk.RefreshData();
        }

        private void RemoveSelectedKeyDiskItems()
        {
            List<KeyDiskViewModel> items = new List<KeyDiskViewModel>(KeyDiskViewModel.Table);
            List<KeyDiskViewModel> toBeRemoved = new List<KeyDiskViewModel>();
            foreach (KeyDiskViewModel item in items)
            {
                if (item.IsSelected == true)
                {
                    if (item.IsRoot)
                    {
                        if (!toBeRemoved.Contains(item))
                        {
                            toBeRemoved.Add(item);
                        }
                    }
                    else
                    {
                        KeyDiskViewModel parent = item.Parent;
                        if (!toBeRemoved.Contains(parent))
                        {
                            toBeRemoved.Add(parent);
                        }
                    }
                }
            }
            foreach (KeyDiskViewModel item in toBeRemoved)
            {
                UpdateSelectionStateForSelected(KeyDiskViewModel.CollectTreeNodes(item));
            }
        }

        private void buttonPromoteByFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LastUpdateLicensesByfile);
            fileDialog.Filter = Properties.Resources.Lic_RuntimeLicenseFilesFilter;
            fileDialog.Multiselect = false;
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LastUpdateLicensesByfile = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LastUpdateLicensesByfile, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                try
                {
                    bool success = true;
                    DoWorkAsyncronously((o, args) =>
                    {
                        MessageHandler.Instance.WriteToLog(string.Format("Renew licenses by file '{0}'", fileDialog.FileName), false);
                        success &= RuntimeLicenseViewModel.RenewLicensesByFile(fileDialog.FileName);
                    }, "Renewing licenses...", (o, args) =>
                    {
                        RuntimeLicenseViewModel.TriggerUIUpdates();
                        StopProgressBar();
                        ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                        if (success)
                        {
                            NotifyUserActionCompleted("Renewing licenses completed.");
                            return;
                        }
                        NotifyUserActionCompleted("Renewing licenses failed.");
                    });
                }
                catch (Exception ex)
                {
                    RuntimeLicenseViewModel.TriggerUIUpdates();
                    string message = "Renewing licenses by file failed.";
                    MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                    NotifyUserActionCompleted(message);
                }
            }
        }

        private void buttonPromoteByKeystore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool success = true;
                DoWorkAsyncronously((o, args) =>
                {
                    MessageHandler.Instance.WriteToLog("Renew licenses by Keystore", false);
                    success &= RuntimeLicenseViewModel.RenewLicensesByKeyStore();
                }, "Renewing licenses...", (o, args) =>
                {
                    RuntimeLicenseViewModel.TriggerUIUpdates();
                    StopProgressBar();
                    ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                    if (success)
                    {
                        NotifyUserActionCompleted("Renewing licenses completed.");
                        return;
                    }
                    NotifyUserActionCompleted("Renewing licenses failed.");
                });
            }
            catch (Exception ex)
            {
                RuntimeLicenseViewModel.TriggerUIUpdates();
                string message = "Renewing licenses by keystore failed.";
                MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                NotifyUserActionCompleted(message);
            }
        }

        private void buttonPromoteAndAddByKeystore_Click(object sender, RoutedEventArgs e)
        {
            ConfigurePromoteAndAddLicenses dialog = new ConfigurePromoteAndAddLicenses(sessionManager, true);
            dialog.Owner = Application.Current.MainWindow;
            dialog.Title = Properties.Resources.IM_CaptionInstallationManager;
            bool? result = dialog.ShowDialog();
            if (result.Value)
            {
                RuntimeLicenseViewModel.CreateBaseline(string.Empty, "Automatic license configuration backup created before 'renew and add by keystore'.");
                if (result == true)
                {
                    PromoteAndAddLicensesAsynchronously(dialog.GetSelectedLicenses(), dialog.GetSelectedInstallationSets(), dialog.GetLicenseFiles(), dialog.IsStrategyForceAddAll, dialog.IsStrategyAddAccordingInstalledLicenses);
                }
            }
        }

        private void PromoteAndAddLicensesAsynchronously(List<string> selectedLicenses, List<IInstallationSet> selectedInstallationSets, List<string> licenseFiles, bool IsStrategyForceAddAll, bool IsStrategyAddAccordingInstalledLicenses)
        {
            RuntimeLicenseViewModel.RenewAndAddStrategy strategy;
            if (IsStrategyForceAddAll && !IsStrategyAddAccordingInstalledLicenses)
            {
                strategy = RuntimeLicenseViewModel.RenewAndAddStrategy.ForceAddAll;
            }
            else if (!IsStrategyForceAddAll && IsStrategyAddAccordingInstalledLicenses)
            {
                strategy = RuntimeLicenseViewModel.RenewAndAddStrategy.AddAccordingInstalledLicense;
            }
            else
            {
                strategy = RuntimeLicenseViewModel.RenewAndAddStrategy.Unknown;
            }
            try
            {
                bool success = true;
                DoWorkAsyncronously((o, args) =>
                {
                    MessageHandler.Instance.WriteToLog("Renew and add licenses.", false);
                    success &= RuntimeLicenseViewModel.PromoteAndAddLicenses(selectedLicenses, selectedInstallationSets, licenseFiles, strategy);
                }, "Renewing/Adding licenses...", (o, args) =>
                {
                    RuntimeLicenseViewModel.TriggerUIUpdates();
                    StopProgressBar();
                    ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                    if (success)
                    {
                        NotifyUserActionCompleted("Renewing/Adding licenses completed.");
                        return;
                    }
                    NotifyUserActionCompleted("Renewing/Adding licenses failed.");
                });
            }
            catch (Exception ex)
            {
                RuntimeLicenseViewModel.TriggerUIUpdates();
                string message = "Renewing/Adding licenses by file failed.";
                MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                NotifyUserActionCompleted(message);
            }
        }

        private void buttonPromoteAndAddByFile_Click(object sender, RoutedEventArgs e)
        {
            ConfigurePromoteAndAddLicenses dialog = new ConfigurePromoteAndAddLicenses(sessionManager, false);
            dialog.Owner = Application.Current.MainWindow;
            dialog.Title = Properties.Resources.IM_CaptionInstallationManager;
            bool? result = dialog.ShowDialog();
            if (result.Value)
            {
                RuntimeLicenseViewModel.CreateBaseline(string.Empty, "Automatic license configuration backup created before 'renew and add by file'.");
                if (result == true)
                {
                    PromoteAndAddLicensesAsynchronously(dialog.GetSelectedLicenses(), dialog.GetSelectedInstallationSets(), dialog.GetLicenseFiles(), dialog.IsStrategyForceAddAll, dialog.IsStrategyAddAccordingInstalledLicenses);
                }
            }
        }

        private void buttonRemoveSelectedLicenses_Click(object sender, RoutedEventArgs e)
        {
            SelectedRuntimeLicensesView dialog = new SelectedRuntimeLicensesView(RuntimeLicenseViewModel.ReportSelectedRuntimeLicenses());
            dialog.Owner = Application.Current.MainWindow;
            dialog.Title = Properties.Resources.IM_CaptionInstallationManager;
            if (!dialog.ShowDialog().Value)
            {
                return;
            }
            RuntimeLicenseViewModel.CreateBaseline(string.Empty, "Automatic license configuration backup created before removing selected licenses.");
            RuntimeLicenseViewModel.RemoveSelectedLicenses();
            SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic();
        }

        private void buttonRemoveExpiredLicenses_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageHandler.Instance.WriteToLogAndDisplay(Properties.Resources.LicView_RemoveExpired, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, false);
            if (result == MessageBoxResult.OK)
            {
                RuntimeLicenseViewModel.CreateBaseline(string.Empty, "Automatic license configuration backup created before removing expired licenses.");
                RuntimeLicenseViewModel.RemoveExpiredLicenses();
                SelectAllRuntimeLic = RuntimeLicenseViewModel.UpdateSelectAllRuntimeLic();
            }
        }

        private void buttonIncludeSelectedLicensesInLicenseCheck_Click(object sender, RoutedEventArgs e)
        {
            RuntimeLicenseViewModel.ActivateSelectedLicenses();
        }

        private void buttonRemoveSelectedLicensesFromLicenseCheck_Click(object sender, RoutedEventArgs e)
        {
            RuntimeLicenseViewModel.DeActivateSelectedLicenses();
        }

        private void buttonCreateBackup_Click(object sender, RoutedEventArgs e)
        {
            CreateLicBaseline dialog = new CreateLicBaseline();
            dialog.Owner = Application.Current.MainWindow;
            dialog.Title = Properties.Resources.IM_CaptionInstallationManager;
            bool? result = dialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                string baseline = RuntimeLicenseViewModel.CreateBaseline(dialog.Annotation.Trim(), "User triggered license configuration backup.");
                if (string.IsNullOrWhiteSpace(baseline))
                {
                    MessageHandler.Instance.WriteToLogAndDisplay(Properties.Resources.LicView_Baseline_EmptyString, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, true);
                    return;
                }
                MessageHandler.Instance.WriteToLogAndDisplay(string.Format(Properties.Resources.LicView_Baseline_Created, baseline), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
            }
        }

        private void buttonRestoreBackup_Click(object sender, RoutedEventArgs e)
        {
            RestoreLicBaseline dialog = new RestoreLicBaseline(RuntimeLicenseViewModel.LicenseBackups);
            dialog.Owner = Application.Current.MainWindow;
            dialog.Title = Properties.Resources.IM_CaptionInstallationManager;
            bool? result = dialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                if (dialog.SelectedBackup != null)
                {
                    if (LicenseBackupManager.Instance.Restore(dialog.SelectedBackup.TimeStamp))
                    {
                        MessageHandler.Instance.WriteToLogAndDisplay(string.Format("Restored license configuration backup to baseline {0}", dialog.SelectedBackup.TimeStamp), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
                    }
                    else
                    {
                        MessageHandler.Instance.WriteToLogAndDisplay(string.Format("Failed to restore license configuration backup to baseline {0}. Please contact torneTec support.", dialog.SelectedBackup.TimeStamp), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                    }
                }
                else
                {
                    MessageHandler.Instance.WriteToLogAndDisplay("Failed to restore license configuration backup. Please contact torneTec support.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                }
                RuntimeLicenseViewModel.RefreshForRestore();
            }
        }

        private void buttonManageBackups_Click(object sender, RoutedEventArgs e)
        {
            ManageLicenseBaseline dialog = new ManageLicenseBaseline(RuntimeLicenseViewModel.LicenseBackups);
            dialog.Owner = Application.Current.MainWindow;
            dialog.Title = Properties.Resources.IM_CaptionInstallationManager;
            bool? result = dialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                RuntimeLicenseViewModel.SyncLicenseBackupWithDisk(new List<LicenseBackupItem>(dialog.LicenseBackups), dialog.ToBeDeleted);
                RuntimeLicenseViewModel.RefreshForRestore();
            }
        }

        private void tabItemLicenseBorrowing_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void buttonLicBorAdminLogin_Click(object sender, RoutedEventArgs e)
        {
            LicBorAdminLogin();
        }

        private void LicBorAdminLogin()
        {
            if (BorrowConfig.IsAdminPassword(passwordBoxLogin.Text))
            {
                LicenseBorrowingAdminMode = true;
                passwordBoxLogin.Clear();
                BorrowableLicenseViewModel.SwitchLicBorItemModeAccordingAdminModeAllItems(LicenseBorrowingAdminMode);
                MessageHandler.Instance.WriteToLog("License Borrowing Administrator logged in.", false);
                return;
            }
            MessageHandler.Instance.WriteToLogAndDisplay("The password entered is incorrect.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
        }

        private void buttonLicBReturnSelected_Click(object sender, RoutedEventArgs e)
        {
            bool anyReturned = false;
            bool anyFailed = false;
            bool anySelected = false;
            int returnCode;
            bool anyEarlyReturn = false;
            List<BorrowableLicenseViewModel> toBeReturned = new List<BorrowableLicenseViewModel>();
            StringBuilder earlyReturned = new StringBuilder();
            StringBuilder notReturned = new StringBuilder();
            notReturned.AppendLine("The licenses shown below were not returned:");
            notReturned.AppendLine();
            foreach (BorrowableLicenseViewModel license in BorrowableLicenseTable)
            {
                if (license.IsSelected == true)
                {
                    anySelected = true;
                    if (license.IsBorrowed)
                    {
                        toBeReturned.Add(license);
                    }
                    else
                    {
                        anyFailed = true;
                        notReturned.AppendLine(license.Name + " is not borrowed and therfore cannot be returned.");
                    }
                }
            }
            foreach (BorrowableLicenseViewModel license in toBeReturned)
            {
                try
                {
                    returnCode = license.Return();
                    if (returnCode != 0)
                    {
                        MessageHandler.Instance.WriteToLog("Could not return license " + license.Name + " due to a FlexAPI error. " + license.currentError, true);
                        notReturned.AppendLine(license.Name + " is not returned as the server API returned: " + license.currentError);
                        anyFailed = true;
                    }
                    else
                    {
                        if (anyEarlyReturn)
                        {
                            earlyReturned.AppendLine(",");
                        }
                        license.IsSelected = false;
                        if (BorrowConfig.IsEarlyReturn(license.StartDate, license.IsBorrowPeriodExpired))
                        {
                            anyEarlyReturn = true;
                            earlyReturned.Append(license.Name);
                        }
                        anyReturned = true;
                        MessageHandler.Instance.WriteToLog("LicB return succes for: " + license.Name, false);
                    }
                }
                catch (Exception ex)
                {
                    MessageHandler.Instance.WriteExceptionToLog("Return of license " + license.Name + " failed.", ex, true);
                }
            }
            if (anyEarlyReturn)
            {
                BorrowConfig.PrepareEarlyReturnEmail(earlyReturned.ToString());
            }
            if (anyReturned)
            {
                MessageHandler.Instance.WriteToLog("The following licenses were returned: " + earlyReturned.ToString(), false);
                BorrowConfig.EnableShowNotification();
                if (!BorrowableLicenseViewModel.RefreshTable(LicenseBorrowingAdminMode))
                {
                    MessageHandler.Instance.WriteToLog("Failed refreshing borrowable licenses table after return.", true);
                }
                SetDataLocalBorrowStateDirty();
                SetDataServerStateDirty();
            }
            if (anyFailed)
            {
                MessageHandler.Instance.WriteToLogAndDisplay(notReturned.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
            }
            if (!anySelected)
            {
                MessageHandler.Instance.WriteToLogAndDisplay("No license selected for return.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
            }
        }

        private void buttonLicBBorrowSelected_Click(object sender, RoutedEventArgs e)
        {
            bool anyBorrowed = false;
            bool anyFailed = false;
            bool anySelected = false;
            int returnCode;
            StringBuilder borrowed = new StringBuilder();
            StringBuilder notBorrowed = new StringBuilder();
            notBorrowed.AppendLine("The licenses shown below were not borrowed:");
            notBorrowed.AppendLine();
            foreach (BorrowableLicenseViewModel license in BorrowableLicenseTable)
            {
                if (license.IsSelected == true)
                {
                    anySelected = true;
                    if (license.IsBorrowable && license.ExpirationDate.HasValue || license.IsRenewable && license.RenewUntilDate.HasValue)
                    {
                        try
                        {
                            returnCode = license.Borrow();
                            if (returnCode > 0)
                            {
                                anyFailed = true;
                                string message = "Could not borrow license due to a FlexAPI error. " + license.currentError;
                                notBorrowed.AppendLine(license.Name + ": " + message);
                                MessageHandler.Instance.WriteToLog(message, true);
                            }
                            else if (returnCode < 0)
                            {
                                anyFailed = true;
                                string message = "Could not borrow license: " + license.currentError;
                                notBorrowed.AppendLine(license.Name + ": " + message);
                                MessageHandler.Instance.WriteToLog(message, true);
                            }
                            else
                            {
                                if (anyBorrowed)
                                {
                                    borrowed.Append(",");
                                }
                                borrowed.Append(license.Name);
                                borrowed.Append(" with Version: ");
                                borrowed.AppendLine(license.Version);
                                anyBorrowed = true;
                                MessageHandler.Instance.WriteToLog("LicB borrow succes for: " + license.Name, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageHandler.Instance.WriteExceptionToLog("Borrowing of license failed.", ex, true);
                        }
                        continue;
                    }
                    anyFailed = true;
                    if (!license.IsBorrowable)
                    {
                        notBorrowed.AppendLine(license.Name + " is not borrowable.");
                    }
                    else
                    {
                        if (!license.ExpirationDate.HasValue)
                        {
                            notBorrowed.AppendLine(license.Name + " is borrowable but the expiration date is not set.");
                            continue;
                        }
                        if (!license.IsRenewable)
                        {
                            notBorrowed.AppendLine(license.Name + " is not renewable.");
                        }
                        else if (!license.RenewUntilDate.HasValue)
                        {
                            notBorrowed.AppendLine(license.Name + " is renewable but the renew until date is not set.");
                        }
                    }
                }
            }
            if (anyBorrowed)
            {
                MessageHandler.Instance.WriteToLog("The following licenses were borrowed: " + borrowed.ToString(), false);
                BorrowConfig.EnableShowNotification();
                if (!BorrowableLicenseViewModel.RefreshTable(LicenseBorrowingAdminMode))
                {
                    MessageHandler.Instance.WriteToLog("Failed refreshing borrowable licenses table after borrow.", true);
                }
                SetDataLocalBorrowStateDirty();
                SetDataServerStateDirty();
            }
            if (anyFailed)
            {
                MessageHandler.Instance.WriteToLogAndDisplay(notBorrowed.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
            }
            if (!anySelected)
            {
                MessageHandler.Instance.WriteToLogAndDisplay("No license selected for borrowing.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
            }
        }

        private void checkBoxLicBorrowingSelectAll_SetState(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            BorrowableLicenseViewModel.SetIsSelectedForAllSelectable(checkBox.IsChecked);
        }

        private void gridControlLicenseBorrowing_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        private void tableViewLicenseBorrowing_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView view = sender as TableView;
            if (view == null)
            {
                return;
            }
            ColumnBase column = view.DataControl.CurrentColumn;
            if (column == null)
            {
                return;
            }
            RowData rowData = view.FocusedRowData;
            BorrowableLicenseViewModel license = rowData.Row as BorrowableLicenseViewModel;
            if (license == null)
            {
                return;
            }
            if (column.FieldName == "IsSelected")
            {
                SelectAllBorrowableLic = BorrowableLicenseViewModel.UpdateSelectAllBorrowableLic(license, e.OldValue as bool?, e.Value as bool?);
            }
        }

        private void tabItemLicenseBorrowing_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tabItemLicenseBorrowing == sender && !licBorStartupRetrieveDataDone)
            {
                RetrieveDataFromLicenseBorrowingServer(false);
                licBorStartupRetrieveDataDone = true;
            }
        }

        private void LicBorColorPrefsDefaultButton_Click(object sender, RoutedEventArgs e)
        {
            BorrowConfig.ResetColorsToDefault();
        }

        private void EditWarningTextButton_Click(object sender, RoutedEventArgs e)
        {
            NotificationMessageEditor editor = new NotificationMessageEditor(BorrowConfig.WarningText);
            editor.Owner = Application.Current.MainWindow;
            editor.Title = Properties.Resources.IM_CaptionInstallationManager;
            bool? result = editor.ShowDialog();
            if (result == true)
            {
                BorrowConfig.WarningText = editor.LicenseBorrowingGuardMessage;
            }
        }

        private void menuItemDeSelectFilteredBorrowableLicenses_Click(object sender, RoutedEventArgs e)
        {
            SelectFilteredBorrowableLicenses(false);
            SelectAllBorrowableLic = BorrowableLicenseViewModel.UpdateSelectAllBorrowableLic();
        }

        private void menuItemSelectFilteredBorrowableLicenses_Click(object sender, RoutedEventArgs e)
        {
            SelectFilteredBorrowableLicenses(true);
            SelectAllBorrowableLic = BorrowableLicenseViewModel.UpdateSelectAllBorrowableLic();
        }

        private void SelectFilteredBorrowableLicenses(bool newValue)
        {
            List<int> rowHandles = GetFilteredDataRowHandles(gridControlBorrowableLicenses);
            foreach (int rowHandle in rowHandles)
            {
                object row = gridControlBorrowableLicenses.GetRow(rowHandle);
                BorrowableLicenseViewModel license = row as BorrowableLicenseViewModel;
                if (license.IsSelectable)
                {
                    license.IsSelected = newValue;
                }
            }
        }

        private void LicBorMultiEditApply_Click(object sender, RoutedEventArgs e)
        {
            foreach (BorrowableLicenseViewModel license in BorrowableLicenseViewModel.Table)
            {
                if (license.IsSelected == true)
                {
                    if (license.IsBorrowed)
                    {
                        if (license.IsRenewable)
                        {
                            if (MultibandRenewDateEdit.DateTime.CompareTo(DateTime.Now) > 0)
                            {
                                license.RenewUntilDate = MultibandRenewDateEdit.DateTime;
                            }
                        }
                    }
                    else
                    {
                        license.ExpirationDate = MultibandExpirationDateEdit.DateTime;
                    }
                }
            }
        }

        private void LicBorPrefsApplyButton_Click(object sender, RoutedEventArgs e)
        {
            if (BorrowConfig.SaveSettings())
            {
                MessageHandler.Instance.WriteToLog("Saved LicB settings successfully.", false);
            }
            BorrowableLicenseViewModel.UpdateColorPrefs();
        }

        private void LicBorAdminSaveChangesButton_Click(object sender, RoutedEventArgs e)
        {
            if (!BorrowConfig.VerifyBeforeSaving(textBoxLicBorServerAddr.Text, textBoxLicBorFlexLMPort.Text, textBoxLicBorMail.Text, textBoxLicBorWarnDays.Text))
            {
                ResetToStoredValues();
                return;
            }
            if (LicenseBorrowingServer.Instance.Connected(BorrowConfig.ServerAddress, BorrowConfig.ServerPort))
            {
                bool serverChanged;
                if (BorrowConfig.SaveSecureSettings(out serverChanged))
                {
                    if (serverChanged)
                    {
                        RetrieveDataFromLicenseBorrowingServer(false);
                        SetDataLocalBorrowStateDirty();
                        SetDataServerStateDirty();
                    }
                }
            }
            else
            {
                MessageHandler.Instance.WriteToLogAndDisplay("The license borrowing server with name " + BorrowConfig.ServerAddress + " and port " + BorrowConfig.ServerPort + " is not reachable. Changes made to the configuration have not been saved.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
            }
        }

        private void LicBorPwdChangeApplyButton_Click(object sender, RoutedEventArgs e)
        {
            if (BorrowConfig.SavePassword(OldPasswordBoxEdit.Text, NewPasswordBoxEdit.Text, RepeatNewPasswordBoxEdit.Text))
            {
                OldPasswordBoxEdit.Clear();
                NewPasswordBoxEdit.Clear();
                RepeatNewPasswordBoxEdit.Clear();
                MessageHandler.Instance.WriteToLog("Password successfully changed.", false);
                return;
            }
            MessageHandler.Instance.WriteToLog("Failed to change password.", false);
        }

        private void passwordBoxLogin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                LicBorAdminLogin();
            }
        }

        private void buttonLicBorAdminLogout_Click(object sender, RoutedEventArgs e)
        {
            LicenseBorrowingAdminMode = false;
            MultibandExpirationDateEdit.Clear();
            MultibandRenewDateEdit.Clear();
            SelectAllBorrowableLic = false;
            try
            {
                BorrowableLicenseViewModel.SwitchLicBorItemModeAccordingAdminModeAllItems(LicenseBorrowingAdminMode);
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Updating borrowable license view models failed after admin logout.", ex, true);
            }
            MessageHandler.Instance.WriteToLog("License Borrowing Administrator logged out.", false);
        }

        private void buttonResetViewToDefaultLicBorrowing_Click(object sender, RoutedEventArgs e)
        {
            foreach (GridColumn column in gridControlBorrowableLicenses.Columns)
            {
                gridControlBorrowableLicenses.ClearColumnFilter(column);
            }
            gridControlBorrowableLicenses.ClearSorting();
            gridControlBorrowableLicenses.ClearGrouping();
            checkBoxShowGroupPanelLicBorrowing.IsChecked = false;
            checkBoxShowColumnSelectorLicBorrowing.IsChecked = false;
            checkBoxShowAutofilterLicBorrowing.IsChecked = false;
            gridColumnBorrowableLicIsSelected.VisibleIndex = 0;
            gridColumnBorrowableLicName.VisibleIndex = 1;
            gridColumnBorrowableLicVersion.VisibleIndex = 2;
            gridColumnBorrowableLicVersion.Width = 62d;
            gridColumnBorrowableLicCount.VisibleIndex = 3;
            gridColumnBorrowableLicCount.Width = 52d;
            gridColumnBorrowableLicExpirationDate.VisibleIndex = 4;
            gridColumnIsBorrowed.VisibleIndex = 5;
            gridColumnIsBorrowed.Width = 62d;
            gridColumnBorrowableLicIsExpired.VisibleIndex = 6;
            gridColumnBorrowableLicIsExpired.Width = 62d;
            gridColumnRenewUntil.VisibleIndex = 7;
        }

        private void tableViewLicenseBorrowing_SelectCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            SelectAllBorrowableLic = BorrowableLicenseViewModel.UpdateSelectAllBorrowableLic();
        }

        private void tabItemBorrowing_GotFocus(object sender, RoutedEventArgs e)
        {
            BorrowConfig.SetBorrowingText();
        }

        private void tabItemLocalBorrowState_GotFocus(object sender, RoutedEventArgs e)
        {
            BorrowConfig.SetBorrowStateText();
            if (tabItemlocalBorrowState == sender && !localBorrowStateRefreshDataDone)
            {
                RefreshDataLocalBorrowState(true);
                localBorrowStateRefreshDataDone = true;
            }
        }

        private void RefreshDataLocalBorrowState(bool force)
        {
            if (isDataLocalBorrowStateDirty && LocalBorrowInfoViewModel.RefreshTable())
            {
                ClearDataLocalBorrowStateDirty();
                MessageHandler.Instance.WriteToLogAndDisplay("Finished retrieving license data from the host.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
            }
        }

        private void tabItemServerState_GotFocus(object sender, RoutedEventArgs e)
        {
            BorrowConfig.SetServerStateText();
            if (tabItemServerState == sender && !serverStateRefreshDataDone)
            {
                RefreshDataServerState(false);
                serverStateRefreshDataDone = true;
            }
        }

        private void RefreshDataServerState(bool force)
        {
            if (isDataServerStateDirty)
            {
                bool proceed = false;
                if (force)
                {
                    proceed = true;
                }
                else
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendLine("Retrieving information about the overall amount of borrowed licenses may be time consuming.");
                    message.AppendLine();
                    message.AppendLine();
                    message.AppendLine("Press Ok to proceed or Cancel to abort.");
                    MessageBoxResult result = MessageHandler.Instance.WriteToLogAndDisplay(message.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, false);
                    proceed = result == MessageBoxResult.OK;
                }
                if (proceed)
                {
                    try
                    {
                        bool success = true;
                        DoWorkAsyncronously((o, args) =>
                        {
                            MessageHandler.Instance.WriteToLog(".", false);
                            success = FNLServerUsageInfoViewModel.PrepareRefreshTable();
                        }, "Retrieving license data from the server...", (o, args) =>
                        {
                            success = FNLServerUsageInfoViewModel.RefreshTable();
                            StopProgressBar();
                            ApplicationState.Instance.MainWindowViewModel.SetTabAccessibilityForAsyncLicenseActions(true);
                            if (success)
                            {
                                ClearDataServerStateDirty();
                                NotifyUserActionCompleted("Finished retrieving license data from the server successfully.");
                                return;
                            }
                            NotifyUserActionCompleted("Failed retrieving license data from the server.");
                        });
                    }
                    catch (Exception ex)
                    {
                        string message = "Failed retrieving license data from the server.";
                        MessageHandler.Instance.WriteExceptionToLog(message, ex, true);
                        NotifyUserActionCompleted(message);
                    }
                }
                else
                {
                    FNLServerUsageInfoViewModel.ClearTable();
                }
            }
        }

        private void tabItemAdministration_GotFocus(object sender, RoutedEventArgs e)
        {
            BorrowConfig.SetAdministrationText();
        }

        private void buttonLicBorImport_Click(object sender, RoutedEventArgs e)
        {
            if (radioButtonIniFileFormat.IsChecked == true)
            {
                ImportLicbConfigFromIni();
            }
            if (radioButtonXmlFileFormat.IsChecked == true)
            {
                ImportLicbConfigFromXml();
            }
        }

        private void ImportLicbConfigFromIni()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LicBLastIniImportPath);
            fileDialog.Filter = Properties.Resources.LicB_IniFilesFilter;
            fileDialog.Multiselect = false;
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LicBLastIniImportPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LicBLastIniImportPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                string errors;
                if (BorrowConfig.ImportConfigFromIni(fileDialog.FileName, out errors))
                {
                    MessageHandler.Instance.WriteToLogAndDisplay("Import of license borrowing configuration succeeded. File: " + fileDialog.FileName, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
                    return;
                }
                StringBuilder message = new StringBuilder();
                message.Append("Import of license borrowing configuration to file: ");
                message.Append(fileDialog.FileName);
                message.AppendLine("failed for the following reasons: ");
                message.AppendLine();
                message.AppendLine(errors);
                MessageHandler.Instance.WriteToLogAndDisplay(message.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
            }
        }

        private void ImportLicbConfigFromXml()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LicBLastXmlImportPath);
            fileDialog.Filter = Properties.Resources.LicB_XmlFilesFilter;
            fileDialog.Multiselect = false;
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LicBLastXmlImportPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LicBLastXmlImportPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                string errors;
                if (BorrowConfig.ImportConfigFromXml(fileDialog.FileName, out errors))
                {
                    MessageHandler.Instance.WriteToLogAndDisplay("Import of license borrowing configuration succeeded. File: " + fileDialog.FileName, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
                    return;
                }
                StringBuilder message = new StringBuilder();
                message.Append("Import of license borrowing configuration to file: ");
                message.Append(fileDialog.FileName);
                message.AppendLine("failed for the following reasons: ");
                message.AppendLine();
                message.AppendLine(errors);
                MessageHandler.Instance.WriteToLogAndDisplay(message.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
            }
        }

        private void buttonLicBorExport_Click(object sender, RoutedEventArgs e)
        {
            if (radioButtonIniFileFormat.IsChecked == true)
            {
                ExportLicbConfigAsIni();
            }
            if (radioButtonXmlFileFormat.IsChecked == true)
            {
                ExportLicbConfigAsXml();
            }
        }

        private void ExportLicbConfigAsXml()
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Properties.Resources.LicB_XmlFilesFilter;
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LicBLastXmlExportPath);
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LicBLastXmlExportPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LicBLastXmlExportPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                string errors;
                if (BorrowConfig.ExportConfigAsXml(fileDialog.FileName, out errors))
                {
                    MessageHandler.Instance.WriteToLogAndDisplay("Export of license borrowing configuration succeeded. File: " + fileDialog.FileName, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
                    return;
                }
                StringBuilder message = new StringBuilder();
                message.Append("Export of license borrowing configuration to file: ");
                message.Append(fileDialog.FileName);
                message.AppendLine("failed for the following reasons: ");
                message.AppendLine();
                message.AppendLine(errors);
                MessageHandler.Instance.WriteToLogAndDisplay(message.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
            }
        }

        private void ExportLicbConfigAsIni()
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Properties.Resources.LicB_IniFilesFilter;
            fileDialog.InitialDirectory = MruPathAccessor.GetLastDirectory(Properties.Settings.Default.LicBLastIniExportPath);
            fileDialog.CheckPathExists = true;
            bool? result = fileDialog.ShowDialog();
            Properties.Settings.Default.LicBLastIniExportPath = MruPathAccessor.StoreLastDirectory(result, Properties.Settings.Default.LicBLastIniExportPath, fileDialog.FileName);
            Properties.Settings.Default.Save();
            if (result == true)
            {
                string errors;
                if (BorrowConfig.ExportConfigAsIni(fileDialog.FileName, out errors))
                {
                    MessageHandler.Instance.WriteToLogAndDisplay("Export of license borrowing configuration succeeded. File: " + fileDialog.FileName, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
                    return;
                }
                StringBuilder message = new StringBuilder();
                message.Append("Export of license borrowing configuration to file: ");
                message.Append(fileDialog.FileName);
                message.AppendLine("failed for the following reasons: ");
                message.AppendLine();
                message.AppendLine(errors);
                MessageHandler.Instance.WriteToLogAndDisplay(message.ToString(), Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
            }
        }

        private void radioButtonXmlFileFormat_Checked(object sender, RoutedEventArgs e)
        {
            BorrowConfig.SetDefaultConfigFileFormatToXml();
        }

        private void radioButtonIniFileFormat_Checked(object sender, RoutedEventArgs e)
        {
            BorrowConfig.SetDefaultConfigFileFormatToIni();
        }

        private void buttonLicBorRefreshDatFromServer_Click(object sender, RoutedEventArgs e)
        {
            ReInitializeLicenseBorrowing();
        }

        public Brush ServerAvailabilityColor
        {
            get
            {
                return serverAvailabilityColor;
            }
            set
            {
                if (value != serverAvailabilityColor)
                {
                    serverAvailabilityColor = value;
                    OnPropertyChanged("ServerAvailabilityColor");
                }
            }
        }

        public void SetLicBServerAvailable()
        {
            ServerAvailabilityColor = Brushes.ForestGreen;
            ServerAvailabilityText = "Server state: connected.";
        }

        public void SetLicBServerUnAvailable()
        {
            ServerAvailabilityColor = Brushes.Red;
            ServerAvailabilityText = "Server state: unconnected.";
        }

        public string ServerAvailabilityText
        {
            get
            {
                return serverAvailabilityText;
            }
            set
            {
                if (value != serverAvailabilityText)
                {
                    serverAvailabilityText = value;
                    OnPropertyChanged("ServerAvailabilityText");
                }
            }
        }

        private void buttonRefreshFnlServerUsage_Click(object sender, RoutedEventArgs e)
        {
            SetDataServerStateDirty();
            RefreshDataServerState(false);
        }

        private void buttonRefreshLocalBorrowUsage_Click(object sender, RoutedEventArgs e)
        {
            SetDataLocalBorrowStateDirty();
            RefreshDataLocalBorrowState(true);
        }

        private void tabItemAdministration_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void ResetToStoredValues()
        {
            textBoxLicBorFlexLMPort.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            textBoxLicBorServerAddr.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            textBoxLicBorMail.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            textBoxLicBorWarnDays.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        private void tabControlLicBorTopics_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            if (tabControl != null && e.AddedItems.Count == 1 && tabItemAdministration == e.AddedItems[0])
            {
                ResetToStoredValues();
            }
        }
    }
}
