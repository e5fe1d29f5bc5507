using System.Windows.Controls;
using System.ComponentModel;
using System.IO;
using torneTec.SessionManagerGUI.OS;
using torneTec.SessionManagerGUI.UserMessages;
using System.Windows;
using torneTec.SessionManagerGUI.Properties;

namespace torneTec.SessionManagerGUI.SessionManagerView.LicenseFiles
{
    /// <summary>
    /// Interaction logic for LicenseFilesView.xaml
    /// </summary>
    public partial class LicenseFilesView : UserControl
    {
        public LicenseFilesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sort the list of licenses (used when updating the list during updating the UI).
        /// </summary>
        internal void SetSortDescriptions()
        {
            this.listBox_Licenses.Items.SortDescriptions.Clear();
            this.listBox_Licenses.Items.SortDescriptions.Add(
                new SortDescription("Path", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Event handling for the context menu entry for opening the explorer and show the containing folder.
        /// </summary>
        private void menuItemContainingFolder_Click(object sender, RoutedEventArgs e)
        {
            // The item right-clicked is expected to be the selected one; with nothing selected the
            // menu does nothing.
            LicenseFileInfo licenseFileInfo = listBox_Licenses.SelectedItem as LicenseFileInfo;
            if (licenseFileInfo == null)
            {
                return;
            }
            FileInfo fileInfo = new FileInfo(licenseFileInfo.Path);
            // A missing file is only logged; explorer still opens, because the folder may still
            // exist.
            if (!fileInfo.Exists)
            {
                MessageHandler.Instance.WriteToLog("Internal: License file does not exist: '" + fileInfo.FullName + "'.");   
            }
            // "/root," makes the given folder the top of the explorer tree.
            if (!SystemService.StartExternalProcess("explorer.exe", // Executable name
                                                    "/root," + fileInfo.DirectoryName,       // Arguments
                                                     null))          // Working directory
            {
                MessageHandler.Instance.WriteToLog("Internal: Launching explorer.exe failed.");
            }

        }
    }
}
