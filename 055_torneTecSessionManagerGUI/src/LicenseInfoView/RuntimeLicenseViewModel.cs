/*
 * Keeps one shared static table of view models, with one row for each licence line of each licence
 * file of each installation set. Rows that come from the same file share one
 * RuntimeLicenseFileAccessor, so every edit (replace, add, remove, activate) goes through that
 * accessor and is saved right away. The static helpers act on the rows whose IsSelected is true.
 * Live availability is written into fields without notification and appears only once
 * TriggerUIUpdates raises PropertyChanged. RuntimeLicenseLookup indexes rows for duplicate checks,
 * and RuntimeLicFileCopyCreator makes temp copies of licence files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.SessionManagerGUI.FileAccessor;
using torneTec.SessionManagerGUI.LicenseLifeAccessor;
using torneTec.SessionManagerGUI.Utils;
using torneTec.SessionManagerInterfaces;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    /// <summary>
    /// One licence line of a licence file of an installation set, as the runtime licence grid shows it.
    /// </summary>
    public class RuntimeLicenseViewModel : INotifyPropertyChanged
    {
        public enum RenewAndAddStrategy
        {
            Unknown,
            ForceAddAll,
            AddAccordingInstalledLicense
        }

        /// <summary>
        /// Shared by every row and by the static helpers; rows are added by ReadToCache and
        /// AddContent and taken out only by Remove and RefreshForRestore.
        /// </summary>
        private static readonly ObservableCollection<RuntimeLicenseViewModel> table = new ObservableCollection<RuntimeLicenseViewModel>();
        /// <summary>
        /// Counts up across the whole run and is not reset when the table is cleared, so ids stay
        /// unique but do not restart at 1 after RefreshForRestore.
        /// </summary>
        private static int nextId;
        /// <summary>
        /// Tri-state: the setter accepts null, but the static helpers treat only true as selected.
        /// </summary>
        private bool? isSelected = false;
        private bool? dongleAvailable;
        private string info = string.Empty;

        private RuntimeLicenseViewModel(IInstallationSet instSet, RuntimeLicenseFileAccessor accessor, RuntimeLicenseItem license)
        {
            InstSet = instSet;
            Accessor = accessor;
            License = license;
            // Pre-increment makes the first row's id 1, the second 2, and so on.
            Id = ++nextId;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static ObservableCollection<RuntimeLicenseViewModel> Table { get { return table; } }

        public static ObservableCollection<LicenseBackupItem> LicenseBackups { get; } = new ObservableCollection<LicenseBackupItem>();

        internal RuntimeLicenseItem License { get; private set; }

        internal RuntimeLicenseFileAccessor Accessor { get; private set; }

        internal IInstallationSet InstSet { get; private set; }

        public int Id { get; private set; }

        public int ParentId { get { return 0; } }

        public bool? IsSelected
        {
            get { return isSelected; }
            // Raises PropertyChanged only on a real change, so setting the same value in a loop
            // causes no binding updates.
            set { if (value != isSelected) { isSelected = value; OnPropertyChanged("IsSelected"); } }
        }

        public string LicenseName { get { return License.Name; } }

        public string Name { get { return License.Name; } }

        public string Version { get { return License.Version; } }

        public string Type { get { return License.TypeAsString; } }

        public string ExpirationDate { get { return License.ExpirationDate; } }

        public bool IsExpired { get { return License.IsExpired; } }

        public bool IsActive { get { return License.IsActive; } }

        public string Kind { get { return License.IsNetworkLicense ? "Network" : "Dongle"; } }

        public string IdentificationNumber { get { return License.DongleNumber; } }

        public bool? DongleAvailable { get { return dongleAvailable; } }

        public string Info { get { return info; } }

        public string Note { get { return License.Valid ? string.Empty : "Invalid license entry."; } }

        public string Product { get { return License.Vendor; } }

        public string Location { get { return Accessor.FilePath; } }

        public string InstSetCategory { get { return InstSet.Type.ToDisplayString(); } }

        public string InstSetDisplayName { get { return InstSet.DisplayName; } }

        public string InstSetPath { get { return InstSet.RootDirectory; } }

        /// <summary>
        /// Fills the table from the licence files of every installation set.
        /// </summary>
        internal static bool ReadToCache(ISessionManager sessionManager)
        {
            // Stays true only if every licence file loaded; a file that fails to load is skipped
            // and the remaining files are still read.
            bool ok = true;
            // Rows are appended to what the table already holds; a reload clears it first, as
            // RefreshForRestore does.
            foreach (IInstallationSet instSet in sessionManager.InstallationSets)
            {
                foreach (string path in instSet.LicenseFilePaths)
                {
                    var accessor = new RuntimeLicenseFileAccessor();
                    if (!accessor.TryLoad(path))
                    {
                        ok = false;
                        continue;
                    }
                    foreach (RuntimeLicenseItem item in accessor.RuntimeLicenseItems)
                    {
                        table.Add(new RuntimeLicenseViewModel(instSet, accessor, item));
                    }
                }
            }
            return ok;
        }

        internal void UpdateContent(RuntimeLicenseItem newLicense)
        {
            // Replace must run while License still refers to the old item so the accessor can find
            // the line to swap; only then is the row switched to the new item and the file
            // written.
            Accessor.Replace(License, newLicense);
            License = newLicense;
            Accessor.Save();
            // An empty property name tells bindings that every property of the row may have
            // changed, which fits because all display properties read from License.
            OnPropertyChanged(string.Empty);
        }

        internal static RuntimeLicenseViewModel AddContent(IInstallationSet instSet, RuntimeLicenseFileAccessor accessor, RuntimeLicenseItem license)
        {
            // The stored item is built anew from the line text of the given licence, so the file
            // and the row hold that new object rather than the caller's.
            var item = new RuntimeLicenseItem(license.ToLine());
            accessor.Add(item);
            accessor.Save();
            var model = new RuntimeLicenseViewModel(instSet, accessor, item);
            table.Add(model);
            return model;
        }

        internal static void SetIsSelectedForAll(bool? isSelected)
        {
            // A null value leaves every row unchanged.
            if (isSelected.HasValue)
            {
                foreach (var model in table)
                {
                    model.IsSelected = isSelected;
                }
            }
        }

        internal static bool? UpdateSelectAllRuntimeLic()
        {
            // An empty table passes the first All and yields true; rows true, true, false give
            // neither true nor false, so null.
            if (table.All(m => m.IsSelected == true)) return true;
            if (table.All(m => m.IsSelected != true)) return false;
            return null;
        }

        internal static bool? UpdateSelectAllRuntimeLic(RuntimeLicenseViewModel model, bool? oldValue, bool? newValue)
        {
            // A null new value gives null without looking at the table.
            if (!newValue.HasValue)
            {
                return null;
            }
            // The changed row is judged by newValue instead of its IsSelected, so the result holds
            // even before that row's property is set; e.g. all other rows true and newValue true
            // gives true.
            bool all = table.All(m => (m == model ? newValue : m.IsSelected) == true);
            bool none = table.All(m => (m == model ? newValue : m.IsSelected) != true);
            return all ? true : none ? (bool?)false : null;
        }

        internal static void SelectLicensesOfInstallation(bool isSelected, string installationName)
        {
            // Matches the display name exactly, so rows of every installation set sharing that
            // display name change together.
            foreach (var model in table.Where(m => m.InstSetDisplayName == installationName))
            {
                model.IsSelected = isSelected;
            }
        }

        internal static List<RuntimeLicenseViewModel> ReportSelectedRuntimeLicenses()
        {
            return table.Where(m => m.IsSelected == true).ToList();
        }

        internal static void RemoveSelectedLicenses()
        {
            // ToList snapshots the rows first, because Remove deletes from the table while
            // iterating and an ObservableCollection cannot be changed under an open enumeration.
            Remove(table.Where(m => m.IsSelected == true).ToList());
        }

        internal static void RemoveExpiredLicenses()
        {
            // Goes by the licence's own expiry flag, whether or not the row is selected.
            Remove(table.Where(m => m.License.IsExpired).ToList());
        }

        /// <summary>
        /// Includes the selected licences in the licence check again (the line is no longer commented out).
        /// </summary>
        internal static void ActivateSelectedLicenses()
        {
            SetActive(true);
        }

        /// <summary>
        /// Excludes the selected licences from the licence check: their lines are commented out.
        /// </summary>
        internal static void DeActivateSelectedLicenses()
        {
            SetActive(false);
        }

        internal static bool RenewLicensesByFile(string filePath)
        {
            return RuntimeLicensePromoter.RenewLicensesByFile(filePath, table);
        }

        internal static bool RenewLicensesByKeyStore()
        {
            return RuntimeLicensePromoter.RenewLicensesByKeyStore(table);
        }

        internal static bool PromoteAndAddLicenses(List<string> selectedLicenseIDs, List<IInstallationSet> selectedInstallationSets, List<string> licenseFiles, RenewAndAddStrategy strategy)
        {
            return RuntimeLicenseAdder.RenewAndAddLicenses(selectedLicenseIDs, selectedInstallationSets, licenseFiles, strategy, table);
        }

        /// <summary>
        /// Checks each licence live: network licences at their licence server, dongle licences for their dongle.
        /// </summary>
        internal static void ComputeAvailableDongles()
        {
            // Refreshed once, before any dongle row is checked.
            WibuLifeAccessor.Instance.Refresh();
            foreach (var model in table)
            {
                string annotation = string.Empty;
                if (model.License.IsNetworkLicense)
                {
                    // Each network row gets its own accessor, disposed after its check; its Error
                    // text becomes the row's Info.
                    using (var flexNet = new FlexNetLifeAccessor())
                    {
                        flexNet.Initialize(model);
                        model.dongleAvailable = flexNet.IsAvailable();
                        annotation = flexNet.Error;
                    }
                }
                else
                {
                    model.dongleAvailable = WibuLifeAccessor.Instance.IsAvailable(model, out annotation);
                }
                // Written to the fields directly, without PropertyChanged, so the grid shows the
                // results only after TriggerUIUpdates, e.g. through RefreshAvailableDongles.
                model.info = annotation;
            }
        }

        internal static void RefreshAvailableDongles()
        {
            TriggerUIUpdates();
        }

        internal static void TriggerUIUpdates()
        {
            foreach (var model in table)
            {
                model.OnPropertyChanged(string.Empty);
            }
        }

        internal static void DumpToDisk()
        {
            // Distinct leaves one entry per accessor, so a file with several rows is written once.
            foreach (var accessor in table.Select(m => m.Accessor).Distinct())
            {
                accessor.Save();
            }
        }

        internal static string CreateBaseline(string annotation, string toolAnnotation)
        {
            // Returns the time stamp the backup manager gives the new backup; the list is then
            // reloaded so it includes it.
            string timeStamp = LicenseBackupManager.Instance.Create(ApplicationState.Instance.SessionManager, annotation, toolAnnotation);
            ReadBackups();
            return timeStamp;
        }

        internal static void SyncLicenseBackupWithDisk(List<LicenseBackupItem> keep, List<LicenseBackupItem> toBeDeleted)
        {
            foreach (var item in toBeDeleted)
            {
                // Each backup is deleted by its time stamp; the list is afterwards read again from
                // the backup manager.
                LicenseBackupManager.Instance.Delete(item.TimeStamp);
            }
            ReadBackups();
        }

        internal static void RefreshForRestore()
        {
            table.Clear();
            ReadToCache(ApplicationState.Instance.SessionManager);
            ReadBackups();
        }

        internal static void ReadBackups()
        {
            // Cleared and refilled in place, so bindings keep the same collection instance.
            LicenseBackups.Clear();
            foreach (var item in LicenseBackupManager.Instance.ReadBackups())
            {
                LicenseBackups.Add(item);
            }
        }

        private static void Remove(List<RuntimeLicenseViewModel> models)
        {
            foreach (var model in models)
            {
                // Each removed row writes its file at once, so a file with three removed rows is
                // saved three times.
                model.Accessor.Remove(model.License);
                model.Accessor.Save();
                table.Remove(model);
            }
        }

        private static void SetActive(bool active)
        {
            foreach (var model in table.Where(m => m.IsSelected == true))
            {
                model.License.IsActive = active;
                model.Accessor.Save();
                model.OnPropertyChanged("IsActive");
            }
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// The licences of a target file by name and version, and by all identifying fields.
    /// </summary>
    internal class RuntimeLicenseLookup
    {
        /// <summary>
        /// Keyed by name, version, dongle number, type and expiry joined with "|"; adding the same
        /// key again keeps the later row.
        /// </summary>
        private readonly Dictionary<string, RuntimeLicenseViewModel> full = new Dictionary<string, RuntimeLicenseViewModel>();
        /// <summary>
        /// Holds only "name|version", e.g. "A|2" for name A and version 2, for the looser check.
        /// </summary>
        private readonly HashSet<string> byName = new HashSet<string>();

        internal void Fill(List<RuntimeLicenseViewModel> models)
        {
            foreach (var model in models)
            {
                Add(model.License.Name, model.License.Version, model.License.DongleNumber, model.License.TypeAsString, model.License.ExpirationDate, model);
            }
        }

        internal void Add(string name, string version, string dongleNumber, string type, string expirationDate, RuntimeLicenseViewModel model)
        {
            byName.Add(name + "|" + version);
            // Example: name A, version 2, dongle 7, type T, expiry E give the key "A|2|7|T|E".
            full[string.Join("|", name, version, dongleNumber, type, expirationDate)] = model;
        }

        internal bool Exists(string name, string version)
        {
            return byName.Contains(name + "|" + version);
        }

        internal bool Exists(string name, string version, string dongleNumber, string type, string expirationDate)
        {
            return full.ContainsKey(string.Join("|", name, version, dongleNumber, type, expirationDate));
        }
    }

    /// <summary>
    /// Licence files are read from a copy in the session manager temp folder, so the source stays untouched.
    /// </summary>
    internal static class RuntimeLicFileCopyCreator
    {
        internal static bool PrepareWorkingCopy(string licenseFilePath, out string workingCopyPath)
        {
            workingCopyPath = null;
            try
            {
                // The 32-digit GUID prefix ("N" format) keeps copies of files with the same name
                // apart in the shared temp folder.
                workingCopyPath = System.IO.Path.Combine(ApplicationState.Instance.DemandSessionManagerTempFolder().FullName, Guid.NewGuid().ToString("N") + "_" + System.IO.Path.GetFileName(licenseFilePath));
                System.IO.File.Copy(licenseFilePath, workingCopyPath, true);
                return true;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and false returned; workingCopyPath may already
                // hold the computed path, so callers must go by the return value.
                UserMessages.MessageHandler.Instance.WriteExceptionToLog("Copying the license file failed: " + licenseFilePath, ex, true);
                return false;
            }
        }
    }
}
