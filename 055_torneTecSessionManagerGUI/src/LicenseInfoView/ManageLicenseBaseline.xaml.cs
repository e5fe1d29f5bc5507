/*
 * Dialog that lets the user mark license configuration backups and delete them. It shows and edits
 * the caller's collection directly. Confirmed deletions are removed from that collection and
 * gathered in ToBeDeleted, which the caller can read once the dialog closes; OK sets DialogResult
 * to true. The grid's ShowingEditor hook blocks the selection checkbox for items whose
 * CanUserDelete is false.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using torneTec.SessionManagerGUI.Utils;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// Interaction logic for ManageLicenseBaseline.xaml
	/// </summary>
	public partial class ManageLicenseBaseline : Window
	{
		public List<LicenseBackupItem> ToBeDeleted { get; set; }

		public ObservableCollection<LicenseBackupItem> LicenseBackups { get; private set; }

		public ManageLicenseBaseline(ObservableCollection<LicenseBackupItem> licenseBackups)
		{
			this.ToBeDeleted = new List<LicenseBackupItem>();
			this.LicenseBackups = licenseBackups;
			InitializeComponent();
		}

		private void buttonManageLicOk_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void tableViewLicenseConfigBackup_CellValueChanging(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
		{

		}

		private void buttonDeleteSelected_Click(object sender, RoutedEventArgs e)
		{
			var todeleteFromView = new List<LicenseBackupItem>();

			// Selected items are copied to a separate list first, because LicenseBackups cannot be
			// changed while it is being enumerated.
			foreach (LicenseBackupItem item in this.LicenseBackups)
			{
				if (item.IsSelected)
				{
					todeleteFromView.Add(item);
				}
			}

			// Nothing is removed unless the user answers OK; on Cancel all selections stay as they
			// are.
			var result = MessageHandler.Instance.WriteToLogAndDisplay("Deletion of license configuration backups cannot be undone. Confirm to proceed by pressing OK or Cancel to abort.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, false);
			if (result == MessageBoxResult.OK)
			{
				foreach (LicenseBackupItem item in todeleteFromView)
				{
					// IsSelected is checked again, so only items still selected at this point are
					// moved to ToBeDeleted.
					if (item.IsSelected)
					{
						this.LicenseBackups.Remove(item);
						this.ToBeDeleted.Add(item);
					}
				}
			}
		}

		private void tableViewLicenseConfigBackup_ShowingEditor(object sender, DevExpress.Xpf.Grid.ShowingEditorEventArgs e)
		{
			DevExpress.Xpf.Grid.TableView tableView = sender as DevExpress.Xpf.Grid.TableView;
			if (tableView == null)
			{
				return;
			}
			DevExpress.Xpf.Grid.ColumnBase currentColumn = tableView.DataControl.CurrentColumn;
			if (currentColumn == null)
			{
				return;
			}
			DevExpress.Xpf.Grid.RowData rowData = tableView.FocusedRowData;
			LicenseBackupItem item = rowData.Row as LicenseBackupItem;
			if (item == null)
			{
				return;
			}
			tableView.HideEditor();

			//  not the current one and there is no connection to the baseline
			if (currentColumn.FieldName == "IsSelected" && !item.CanUserDelete)
			{
				// Cancelling stops a non-deletable backup's checkbox from being toggled, so such
				// items never become selected for the delete loop.
				e.Cancel = true;
			}
		}

		private void buttonManageLicCancel_Click(object sender, RoutedEventArgs e)
		{

		}
	}

}
