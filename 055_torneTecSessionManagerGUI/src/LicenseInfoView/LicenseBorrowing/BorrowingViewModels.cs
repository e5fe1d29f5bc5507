/*
 * Supplies the data the licence borrowing tabs bind to. That is two static tables of borrow state
 * rebuilt from LicenseBorrowingServer, a view model over ApplicationState's borrowing
 * configuration, and a small editor window for the notifier text. The tables are cleared and
 * filled anew on each refresh rather than updated row by row. The configuration model copies
 * values out in InitalizeFromConfig and lets the tabs edit them. It writes them back on two paths:
 * server, port, mail and warning days only after VerifyBeforeSaving accepted them, and colours and
 * warning text through SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using torneTec.SessionManagerGUI.LicenseBorrowing;
using torneTec.SessionManagerGUI.Mail;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerGUI.Validator;

namespace torneTec.SessionManagerGUI.LicenseInfoView.LicenseBorrowing
{
    /// <summary>
    /// A licence borrowed to this machine, as the local borrow state tab shows it.
    /// </summary>
    public class LocalBorrowInfoViewModel
    {
        private static readonly ObservableCollection<LocalBorrowInfoViewModel> table = new ObservableCollection<LocalBorrowInfoViewModel>();

        public static ObservableCollection<LocalBorrowInfoViewModel> Table { get { return table; } }

        public string LicenseName { get; private set; }

        public DateTime ExpirationDate { get; private set; }

        internal static bool RefreshTable()
        {
            // Each refresh starts from empty, so licences that are no longer borrowed disappear.
            // The borrow start date is not kept.
            table.Clear();
            foreach (LocalLicBInfo info in LicenseBorrowingServer.Instance.GetLocalBorrowingInfo())
            {
                table.Add(new LocalBorrowInfoViewModel { LicenseName = info.LicenseName, ExpirationDate = info.EndDate });
            }
            // No failure is reported here; the result is always true.
            return true;
        }
    }

    /// <summary>
    /// A licence in use on the borrowing server, as the server state tab shows it. The server is
    /// asked in PrepareRefreshTable (in the background), the table filled in RefreshTable.
    /// </summary>
    public class FNLServerUsageInfoViewModel
    {
        private static readonly ObservableCollection<FNLServerUsageInfoViewModel> table = new ObservableCollection<FNLServerUsageInfoViewModel>();
        /// <summary>
        /// Filled by PrepareRefreshTable and read by RefreshTable. It starts empty, so a refresh
        /// before any prepare yields an empty table.
        /// </summary>
        private static List<UserConfig> prepared = new List<UserConfig>();

        public static ObservableCollection<FNLServerUsageInfoViewModel> Table { get { return table; } }

        public string LicenseName { get; private set; }

        public string HostName { get; private set; }

        public string UserName { get; private set; }

        public DateTime ExpirationDate { get; private set; }

        internal static bool PrepareRefreshTable()
        {
            // Replaces the list reference instead of changing the bound collection, so the server
            // query never touches what the view is bound to.
            prepared = LicenseBorrowingServer.Instance.GetFNLServerUsage();
            return true;
        }

        internal static bool RefreshTable()
        {
            // Copies the last prepared result into the bound table. Calling it again without a new
            // prepare shows the same data.
            table.Clear();
            foreach (UserConfig user in prepared)
            {
                table.Add(new FNLServerUsageInfoViewModel { LicenseName = user.LicenseName, HostName = user.Host, UserName = user.UserName, ExpirationDate = user.EndDate });
            }
            return true;
        }

        /// <summary>
        /// Empties the view but keeps the prepared list, so a later RefreshTable without a new
        /// prepare brings the old rows back.
        /// </summary>
        internal static void ClearTable()
        {
            table.Clear();
        }
    }

    /// <summary>
    /// The borrowing configuration as the borrowing tabs edit it; reads and writes
    /// ApplicationState.LicenseBorrowingConfig.
    /// </summary>
    public class BorrowConfigurationInfoViewModel : INotifyPropertyChanged
    {
        private string topicText = string.Empty;
        /// <summary>
        /// Used only by the getter and the two setters below, and starts as "xml".
        /// </summary>
        private string defaultConfigFileFormat = "xml";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These four are set only from the configuration or through VerifyBeforeSaving. What
        /// SaveSecureSettings writes therefore either passed validation or came from the stored
        /// configuration.
        /// </summary>
        public string ServerAddress { get; private set; }

        public string ServerPort { get; private set; }

        public string MailAddress { get; private set; }

        public string WarningDays { get; private set; }

        public string WarningText { get; set; }

        public bool WarningDisabled { get; set; }

        /// <summary>
        /// The factory colours stay in place until InitalizeFromConfig or ResetColorsToDefault
        /// replaces them.
        /// </summary>
        public Color DisplayColor { get; set; } = LicBorDefaultColorProvider.GetDefaultDisplayColor();

        public Color WarningColor { get; set; } = LicBorDefaultColorProvider.GetDefaultWarningColor();

        public Color ExpiredColor { get; set; } = LicBorDefaultColorProvider.GetDefaultExpiredColor();

        public Color ModifiedColor { get; set; } = LicBorDefaultColorProvider.GetDefaultModifiedColor();

        public string TopicText
        {
            get { return topicText; }
            // Only TopicText raises its own change notification. The other properties are
            // announced together through an empty property name.
            private set { topicText = value; OnPropertyChanged("TopicText"); }
        }

        private static LicBorrowingConfiguration Config
        {
            get { return ApplicationState.Instance.LicenseBorrowingConfig; }
        }

        internal void InitalizeFromConfig()
        {
            ServerAddress = Config.GetServerName();
            ServerPort = Config.GetServerPort();
            MailAddress = Config.GetMail();
            WarningDays = Config.GetWarningDays();
            WarningText = Config.GetExpNotification();
            WarningDisabled = Config.IsWarningDisabled();
            DisplayColor = Config.GetDisplayFgColor();
            WarningColor = Config.GetWarningFgColor();
            ExpiredColor = Config.GetExpiredFgColor();
            ModifiedColor = Config.GetModifiedFgColor();
            // An empty property name tells WPF bindings that every property may have changed, so
            // all bound fields reread at once.
            OnPropertyChanged(string.Empty);
        }

        internal bool IsAdminPassword(string password)
        {
            // Gives false rather than an exception when no configuration is loaded.
            return Config != null && Config.IsAdminPassword(password);
        }

        internal bool VerifyBeforeSaving(string serverAddress, string serverPort, string mail, string warningDays)
        {
            // A null message means all four values passed. Otherwise the message is shown and the
            // previous values are kept.
            string message = LicBSettingsValidator.Verify(serverAddress, serverPort, mail, warningDays);
            if (message != null)
            {
                MessageHandler.Instance.WriteToLogAndDisplay(message + " The changes have not been saved.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                return false;
            }
            ServerAddress = serverAddress;
            ServerPort = serverPort;
            MailAddress = mail;
            WarningDays = warningDays;
            return true;
        }

        internal bool SaveSecureSettings(out bool serverChanged)
        {
            return Config.SaveSecureSettings(ServerAddress, ServerPort, MailAddress, WarningDays, out serverChanged);
        }

        internal bool SaveSettings()
        {
            return Config.SaveSettings(DisplayColor, WarningColor, ExpiredColor, ModifiedColor, WarningText, WarningDisabled);
        }

        internal bool SavePassword(string oldPassword, string newPassword, string repeatedPassword)
        {
            string message = null;
            // The checks run in order and only the first failure is shown, so a wrong old password
            // hides an empty new one. A null old password is compared as empty.
            if (!Config.IsPasswordIdentical(oldPassword ?? string.Empty))
            {
                message = "The old password is not correct.";
            }
            else if (string.IsNullOrEmpty(newPassword))
            {
                message = "The new password must not be empty.";
            }
            else if (newPassword != repeatedPassword)
            {
                message = "The repeated password differs from the new password.";
            }
            if (message != null)
            {
                MessageHandler.Instance.WriteToLogAndDisplay(message, Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                return false;
            }
            // Reached only when the old password matches and the new one is non-empty and repeated
            // exactly.
            return Config.SaveNewPassword(newPassword);
        }

        /// <summary>
        /// A licence returned before its borrow period ended.
        /// </summary>
        internal bool IsEarlyReturn(DateTime? startDate, bool isBorrowPeriodExpired)
        {
            // A missing start date or an expired borrow period each give false.
            return startDate.HasValue && !isBorrowPeriodExpired;
        }

        internal void PrepareEarlyReturnEmail(string licenses)
        {
            var mail = new MapiMailMessage { Subject = "Early return of borrowed licenses", Body = "The following borrowed licenses were returned early: " + licenses };
            // Addressed to the mail address stored in the configuration, not the one being edited.
            mail.Recipients.Add(Config.GetMail());
            mail.ShowDialog();
        }

        /// <summary>
        /// Borrowing changed: the notifier shows its warnings again.
        /// </summary>
        internal void EnableShowNotification()
        {
            WarningDisabled = false;
            // Writes all general settings, colours and warning text included, not just the flag.
            SaveSettings();
        }

        internal void ResetColorsToDefault()
        {
            DisplayColor = LicBorDefaultColorProvider.GetDefaultDisplayColor();
            WarningColor = LicBorDefaultColorProvider.GetDefaultWarningColor();
            ExpiredColor = LicBorDefaultColorProvider.GetDefaultExpiredColor();
            ModifiedColor = LicBorDefaultColorProvider.GetDefaultModifiedColor();
            // Announces every property at once so the bound colour fields pick up the defaults.
            OnPropertyChanged(string.Empty);
        }

        internal void SetBorrowingText() { TopicText = "Select licenses and borrow or return them."; }

        internal void SetBorrowStateText() { TopicText = "Licenses borrowed to this computer."; }

        internal void SetServerStateText() { TopicText = "Licenses in use on the license borrowing server."; }

        internal void SetAdministrationText() { TopicText = "Settings of the license borrowing server."; }

        internal string GetDefaultConfigFileFormat() { return defaultConfigFileFormat; }

        internal void SetDefaultConfigFileFormatToXml() { defaultConfigFileFormat = "xml"; }

        internal void SetDefaultConfigFileFormatToIni() { defaultConfigFileFormat = "ini"; }

        internal bool ImportConfigFromIni(string path, out string errors) { return Config.ImportConfigFromIni(path, out errors); }

        internal bool ImportConfigFromXml(string path, out string errors) { return Config.ImportConfigFromXml(path, out errors); }

        internal bool ExportConfigAsIni(string path, out string errors) { return Config.ExportConfigAsIni(path, out errors); }

        internal bool ExportConfigAsXml(string path, out string errors) { return Config.ExportConfigAsXml(path, out errors); }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Edits the message the borrowing notifier shows.
    /// </summary>
    public class NotificationMessageEditor : Window
    {
        private readonly TextBox textBox;

        public NotificationMessageEditor(string message)
        {
            // AcceptsReturn lets Enter add line breaks; otherwise Enter would press the IsDefault
            // OK button.
            textBox = new TextBox { Text = message, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, Height = 120 };
            var ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (s, e) => DialogResult = true;
            Content = new StackPanel { Children = { textBox, ok } };
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public string LicenseBorrowingGuardMessage
        {
            // Read after the dialog closes.
            get { return textBox.Text; }
        }
    }
}
