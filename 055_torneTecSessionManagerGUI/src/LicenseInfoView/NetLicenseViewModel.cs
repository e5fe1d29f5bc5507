using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerGUI.FileAccessor;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	public class NetLicenseViewModel : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// the installation set 
		/// </summary>
		public String InstallationName
		{
			get
			{
				return this.installationset.DisplayName;
			}
		}

		/// <summary>
		/// true of all are selected
		/// </summary>
		public Nullable<bool> IsSelected
		{
			get
			{
				return this.isSelected;
			}
			set
			{
				// equals to last one?
				if (value == this.isSelected)
				{
					return;
				}
				// remember
				this.isSelected = value;
				// update markup
				this.OnPropertyChanged("IsSelected");
			}
		}
		// --------------------------

		/// <summary>
		/// this one here must contain the final license server name (so maybe "-----")
		/// </summary>
		public String LicenseServerName
		{
			get
			{
				return this.licenseServerName;
			}
			set
			{
				if (value != this.licenseServerName)
				{
					this.licenseServerName = value;
					this.OnPropertyChanged("LicenseServerName");
				}
			}
		}

		/// <summary>
		/// this one here must contain the final port (so maybe "-----")
		/// </summary>
		public String LicenseServerPort
		{
			get
			{
				return this.licenseServerPort;
			}
			set
			{
				if (value != this.licenseServerPort)
				{
					this.licenseServerPort = value;
					this.OnPropertyChanged("LicenseServerPort");
				}
			}
		}

		public String InstallationRoot
		{
			get
			{
				return this.installationset.RootDirectory;
			}
		}

		/// <summary>
		/// If true, then the content is not allowed to be edited.
		/// </summary>
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// True, if it is a network license (i.e. license server and port can be set).
		/// </summary>
		public bool IsNetworkLicense { get; set; }

		/// <summary>
		/// Tool tip for UI.
		/// </summary>
		public string ToolTip
		{
			get
			{
				if (this.UsesNetworkLicenses())
				{
					return "Enter the license servers name and port here. To edit multiple installations at one time select the installations first.";
				}
				else
				{
					return "License server settings cannot be edited for this installation. Possible reasons are e.g. that network licenses are not available (have not been installed) for this installation set or (network) licenses are not required at all.";
				}
			}
		}
		// --------------------------

		#region INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
		// --------------------------

		/// <summary>
		/// static table of <see cref="NetLicenseViewModel"/>.
		/// </summary>
		public static ObservableCollection<NetLicenseViewModel> Table
		{
			get
			{
				return NetLicenseViewModel.table;
			}
		}

		/// <summary>
		/// reads settings to cache
		/// </summary>
		internal static bool ReadToCache(ISessionManager sessionManager)
		{
			// a list which supports ForEach
			List<IInstallationSet> installationSetList = new List<IInstallationSet>(sessionManager.InstallationSets);

			// true if operation was successfull
			bool noErrorOccurred = true;

			// enumerate the installation sets
			foreach (var installationset in installationSetList)
			{
				// create the view model
				var wrapper = new NetLicenseViewModel(installationset);
				// One failed Init does not stop the remaining sets; the result is the AND of all
				// of them, although Init as shown always returns true.
				noErrorOccurred &= wrapper.Init();

				// and add it to the (static) table
				NetLicenseViewModel.table.Add(wrapper);
			}

			return noErrorOccurred;
		}
		// --------------------------

		/// <summary>
		/// Clears the table content.
		/// </summary>
		public static void Clear()
		{
			// clear the static table
			NetLicenseViewModel.table.Clear();
		}
		// --------------------------


		/// <summary>
		/// hidden constructor
		/// </summary>
		/// <param name="installationset"></param>
		private NetLicenseViewModel(IInstallationSet installationset)
		{
			this.installationset = installationset;
			this.IsReadOnly = false;
			this.IsNetworkLicense = false;
			this.usesNetworkLicenses = null;
		}

		public bool Init()
		{
			// ask the installation set for license file paths 
			var allLicPaths = this.installationset.LicenseFilePaths;

			//
			// Ensure structure ${ROOT}/bin/Win32_VS2010 or ${ROOT}/Win64_VS2010 for license file
			//
			if (this.UsesNetworkLicenses())
			{
				try
				{
					// holds all ${ROOT}/bin/Win32_VS2010 or ${ROOT}/Win64_VS2010 
					foreach (string selected in allLicPaths)
					{
						// license.dat is placed next to each licence file, in that file's
						// directory.
						string licDir = Path.GetDirectoryName(selected);
						licDir = Path.Combine(licDir, "license.dat");

						// if not exist
						if (!File.Exists(licDir))
						{
							// log
							string txt = String.Format("Create empty license.dat: {0}", licDir);
							MessageHandler.Instance.WriteToLog(txt, false);

							// create with empty content
							NetLicenseFileAccessor.Write(licDir, "", "");
						}
						else
						{
							// does it contain syntax errors?
							string _401stLine;
							string invalidContent = String.Empty;
							string _501stLine;
							// Only the success flag matters here; the values that are read are
							// discarded.
							if (!NetLicenseFileAccessor.Read(licDir, out _401stLine, out invalidContent, out _501stLine))
							{
								// log
								string txt = String.Format("License.dat syntax error - erasing old - creating empty new: {0}", licDir);
								MessageHandler.Instance.WriteToLog(txt, true);

								// create with empty content
								NetLicenseFileAccessor.Write(licDir, "", "");
							}
						}

						// remember ${ROOT}/bin/Win32_VS2010 or ${ROOT}/Win64_VS2010 
						this.licPaths.Add(licDir);
					}
				}
				catch (Exception ex)
				{
					// log
					string txt = String.Format("Failed to read network licenses for installation set: {0},{1}", this.installationset.DisplayName, this.installationset.RootDirectory);
					// On an exception licPaths may be partly filled, and licPaths[0] below throws
					// if it is still empty.
					MessageHandler.Instance.WriteExceptionToLog(txt, ex, true);
				}
			}

			// now read both -> first return false if it is not an network license
			if (!UsesNetworkLicenses())
			{
				// - license selection canot take place
				this.IsSelected = null;
				this.IsNetworkLicense = false;
				this.IsReadOnly = true;
				this.LicenseServerName = "#####";
				this.LicenseServerPort = "#####";
			}
			else
			{
				string serverName;
				string invalidLicFile = String.Empty;
				string serverPort;
				// read ${ROOT}/bin/Win32_VS2010 or ${ROOT}/Win64_VS2010 
				if (!NetLicenseFileAccessor.Read(this.licPaths[0], out serverName, out invalidLicFile, out serverPort))
				{
					// error occured
					this.IsSelected = null;
					this.IsNetworkLicense = true;
					this.IsReadOnly = true;
					this.LicenseServerName = "-----";
					this.LicenseServerPort = "-----";
				}
				else
				{
					this.IsSelected = false;
					this.IsNetworkLicense = true;
					this.IsReadOnly = false;
					this.LicenseServerName = serverName;
					this.LicenseServerPort = serverPort;
				}
			}

			// do not break in case of error
			return true;
		}

		private bool UsesNetworkLicenses()
		{
			// The result is computed once and cached; later changes to the licence files are not
			// picked up.
			if (this.usesNetworkLicenses == null)
			{
				this.usesNetworkLicenses = false;
				// Order does not matter in case of network license check!
				var allLicPaths = installationset.LicenseFilePaths;
				bool bWas32BitAndFirstIs64Bit = false;
				// first invoke returns true if it is a network license
				foreach (String selected in allLicPaths)
				{
					RuntimeLicenseFileAccessor frla = new RuntimeLicenseFileAccessor();
					// Files that fail to load are skipped and do not count as network licences.
					if (frla.TryLoad(selected))
					{
						if (frla.ContainsNetworkLicenses())
						{
							this.usesNetworkLicenses = true;
							break;
						}
					}
					// This flag is never set to true, so the check never ends the loop.
					if (bWas32BitAndFirstIs64Bit)
					{
						break;
					}
				}
			}
			return (bool)this.usesNetworkLicenses;
		}
		private bool? usesNetworkLicenses = null;
		private IInstallationSet installationset;

		/// <summary>
		/// Update the model for all network licenses.
		/// </summary>
		/// <param name="selectAll"></param>
		public static void UpdateNetLicViewModel(Nullable<bool> selectAll)
		{
			// update selection state for all except read only items
			if (selectAll.HasValue)
			{
				// Read-only network rows (unreadable file) are also set, because only
				// IsNetworkLicense is checked.
				foreach (var item in NetLicenseViewModel.table)
				{
					if (item.IsNetworkLicense)
					{
						item.IsSelected = selectAll.Value;
					}
				}
			}
		}

		/// <summary>
		/// Returns the select-all checkbox state after model changes to newVal: true if all network
		/// rows are selected, false if none are, null if mixed. Example: three network rows, two
		/// true and model set to false, gives null.
		/// </summary>
		public static Nullable<bool> UpdateSelectAllNetLic(NetLicenseViewModel model, Nullable<bool> oldVal, Nullable<bool> newVal)
		{
			if (!newVal.HasValue)
			{
				return null;
			}

			// true = all are selected
			bool areAllSelected = true;
			// true = all are unselected
			bool areAllUnselected = true;

			// check all rows ->  There can be only one model ...
			foreach (var item in NetLicenseViewModel.table)
			{
				// update selection state for all except read only items
				if (item.IsNetworkLicense)
				{
					if (item == model)
					{
						if (newVal.Value)
						{
							areAllUnselected = false;
						}
						else
						{
							areAllSelected = false;
						}
					}
					else if (item.IsSelected.HasValue)
					{
						if (item.IsSelected.Value)
						{
							areAllUnselected = false;
						}
						else
						{
							areAllSelected = false;
						}
					}

					// Stops at the first mix, since the result cannot change after that.
					if (!areAllSelected && !areAllUnselected)
					{
						// return null in case of mixed selection state
						return null;
					}
				}
			}

			// With no network rows, both flags stay true and the result is true.
			return areAllSelected;
		}

		/// <summary>
		/// Saves changes to drive.
		/// </summary>
		/// <param name="nlvm"></param>
		internal static void SaveChangesToDisk(NetLicenseViewModel nlvm)
		{
			String text1 = nlvm.LicenseServerName;
			String text2 = nlvm.LicenseServerPort;

			// The same name and port are written to every license.dat of the set; failures are
			// only logged and the rest are still written.
			foreach (String p in nlvm.licPaths)
			{
				if (!NetLicenseFileAccessor.Write(p, text1, text2))
				{
					// log
					string txt2 = String.Format("Failed writing license.dat: {0}, {1}, {2}", p, text1, text2);
					MessageHandler.Instance.WriteToLog(txt2, true);
				}
			}
		}

		/// <summary>
		/// Sets license server name and port for selected installations.
		/// </summary>
		/// <param name="serverName"></param>
		/// <param name="serverPort"></param>
		internal static void SetLicServerAndPortForSelected(string serverName, string serverPort)
		{
			// set server name for all entries which are selected
			foreach (var item in NetLicenseViewModel.table)
			{
				// Only rows explicitly true are changed; null (non-network or unreadable) and
				// false rows are skipped. Each changed row is saved straight away.
				if (item.IsSelected == true)
				{
					item.LicenseServerName = serverName;
					item.LicenseServerPort = serverPort;
					NetLicenseViewModel.SaveChangesToDisk(item);
				}
			}
		}
		// --------------------------

		/// <summary>
		/// the static table. Use this one when binding
		/// </summary>
		private static ObservableCollection<NetLicenseViewModel> table = new ObservableCollection<NetLicenseViewModel>();

		private Nullable<bool> isSelected = false;
		private string licenseServerName = String.Empty;
		private string licenseServerPort = String.Empty;
		private List<String> licPaths = new List<String>();
	}

}
