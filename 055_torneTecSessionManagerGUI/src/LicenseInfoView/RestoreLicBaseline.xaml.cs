/*
 * Dialog for choosing one license configuration backup to restore. It copies the caller's backups
 * into a private source list and fills a separate LicenseBackups collection for the combo box.
 * That collection is rebuilt from source when the window loads and whenever the show-all checkbox
 * is toggled. Without show-all, at most MAX_SHOW_LOAD entries are shown. OK closes the dialog with
 * a true result only when a backup is selected, which is then exposed through SelectedBackup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using torneTec.SessionManagerGUI.UserMessages;
using System.Collections.ObjectModel;
using torneTec.SessionManagerGUI.Utils;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// Interaction logic for RestoreLicBaseline.xaml
	/// </summary>
	public partial class RestoreLicBaseline : Window
	{
		/// <summary>
		/// A copy, so sorting and reversing it does not reorder the caller's collection.
		/// </summary>
		private List<LicenseBackupItem> source = null;

		public ObservableCollection<LicenseBackupItem> LicenseBackups { get; private set; }

		internal LicenseBackupItem SelectedBackup { get; private set; }

		public RestoreLicBaseline(ObservableCollection<LicenseBackupItem> licenseBackups)
		{
			//source
			this.source = new List<LicenseBackupItem>(licenseBackups);
			// filtered one
			this.LicenseBackups = new ObservableCollection<LicenseBackupItem>();

			InitializeComponent();
		}

		private void buttonRestoreLicOk_Click(object sender, RoutedEventArgs e)
		{
			// remember selected for calling instance
			this.SelectedBackup = this.comboBoxLicenseBaselineItems.SelectedItem as LicenseBackupItem;

			// Without a selection the dialog stays open and shows a hint instead of returning.
			if (this.SelectedBackup != null)
			{
				// in such a case we have not to investigate manually
				base.DialogResult = true;
			}
			else
			{
				// log 
				var res = MessageHandler.Instance.WriteToLogAndDisplay("Select a license configuration backup first or press Cancel to abort.", Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Information, false);
			}
		}

		private void windowRestoreLicenseBaseline_Loaded(object sender, RoutedEventArgs e)
		{
			// The list is first filled on Loaded, once the combo box and checkbox exist.
			this.FilterNewestBaselines();
		}

		private void FilterNewestBaselines()
		{
			// remember selected one
			var oldSelectedItem = this.comboBoxLicenseBaselineItems.SelectedItem;

			// reset filtered selection
			this.LicenseBackups.Clear();

			//  sort - newest first
			this.source.Sort();
			// Sort uses LicenseBackupItem's own comparison; reversing puts the items that compare
			// highest first, which this code treats as newest.
			this.source.Reverse();

			if (this.checkBoxRestoreLicShowAll.IsChecked == true)
			{
				foreach (var item in this.source)
				{
					this.LicenseBackups.Add(item);
				}
			}
			else
			{
				int counter = 0;
				foreach (var item in this.source)
				{
					// With 30 backups and the box unchecked, the loop stops after 25 and leaves
					// out the 5 that sort last.
					if (counter >= RestoreLicBaseline.MAX_SHOW_LOAD)
					{
						break;
					}
					this.LicenseBackups.Add(item);
					counter++;
				}
			}
			// restore selection (if found)
			var oldItem = oldSelectedItem as LicenseBackupItem;
			if (oldItem != null)
			{
				// The previous pick is set again only if it survived the rebuild; after choosing
				// entry 26 and then unchecking show-all, it is not reselected.
				if (this.LicenseBackups.Contains(oldItem))
				{
					this.comboBoxLicenseBaselineItems.SelectedItem = oldSelectedItem;
				}
			}
		}

		private void checkBoxRestoreLicShowAll_Checked(object sender, RoutedEventArgs e)
		{
			this.FilterNewestBaselines();
		}

		private void checkBoxRestoreLicShowAll_Unchecked(object sender, RoutedEventArgs e)
		{
			this.FilterNewestBaselines();
		}


		private const int MAX_SHOW_LOAD = 25;
	}
}
