using torneTec.SessionManagerGUI.FileAccessor;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerInterfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    /// <summary>
    /// Applies renew-then-add for every pair of selected installation set and source license file,
    /// so each source file is read once per installation set.
    /// </summary>
    internal static class RuntimeLicenseAdder
    {
        /// <summary>
        /// Returns false at once if a working copy cannot be prepared; otherwise true only if every
        /// renew step and every add step reported success.
        /// </summary>
        internal static bool RenewAndAddLicenses(List<string> selectedLicenseIDs, List<IInstallationSet> selectedInstallationSets, List<string> licenseFiles, RuntimeLicenseViewModel.RenewAndAddStrategy strategy, ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            bool retVal = true;

            foreach (IInstallationSet instSet in selectedInstallationSets)
            {
                foreach (string licenseFilePath in licenseFiles)
                {
                    string newLicenseFilePath;
                    // Aborts the whole run on the first source file that cannot be copied, leaving
                    // earlier installation sets already changed.
                    if (RuntimeLicFileCopyCreator.PrepareWorkingCopy(licenseFilePath, out newLicenseFilePath) == false)
                        return false;

                    // Renewing runs before adding, so licenses renewed here are already in the
                    // grid when the add step builds its uniqueness lookup.
                    retVal &= RuntimeLicensePromoter.RenewLicensesByFileImpl(selectedLicenseIDs, newLicenseFilePath, rtLicVmItems);
                    // A source file is added into every license file of the installation set, not
                    // just the first one.
                    foreach (string remoteInstallationLicenseFilePath in instSet.LicenseFilePaths)
                    {
                        retVal &= AddLicensesByFileImpl(strategy, newLicenseFilePath, remoteInstallationLicenseFilePath, instSet, selectedLicenseIDs, rtLicVmItems);
                    }
                    // The clone is refreshed after each source file, so it reflects the state
                    // after both renewing and adding.
                    RcpHilLicenseFileCloner.Instance.UpdateRcpHilLicFileClone();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matching is by location path, ignoring case under the current culture; an empty result
        /// means no grid row belongs to that file.
        /// </summary>
        private static List<RuntimeLicenseViewModel> GetRuntimeLicensesContainedByFile(string licenseFilePath, ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            List<RuntimeLicenseViewModel> containedByFile = new List<RuntimeLicenseViewModel>();
            foreach (RuntimeLicenseViewModel rtlvm in rtLicVmItems)
            {
                if (rtlvm.Location.Equals(licenseFilePath, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    containedByFile.Add(rtlvm);
                }
            }
            return containedByFile;
        }

        /// <summary>
        /// Always returns true: a load failure of the source file is only logged, and the outcome
        /// of the add step is not passed on.
        /// </summary>
        private static bool AddLicensesByFileImpl(RuntimeLicenseViewModel.RenewAndAddStrategy strategy, string newLicenseFilePath, string licenseFilePath, IInstallationSet instSet, List<string> selectedLicenseIDs, ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            bool retVal = true;

            // get all runtime viewmodels that are shown in the grid and belong to this installation
            List<RuntimeLicenseViewModel> containedByFile = GetRuntimeLicensesContainedByFile(licenseFilePath, rtLicVmItems);

            // the file that we want to check for licenses
            RuntimeLicenseFileAccessor rlfa = new RuntimeLicenseFileAccessor();
            if (rlfa.TryLoad(newLicenseFilePath))
            {
                // Duplicates are dropped before iterating, so the same source entry is not offered
                // twice.
                rlfa.RemoveDuplicates();

                // contains items that we want to keep unique
                RuntimeLicenseLookup map = new RuntimeLicenseLookup();
                // The lookup is seeded with the rows already in the target file so that entries
                // already present are not added again.
                map.Fill(containedByFile);

                AddLicensesAccordingStrategy(instSet, licenseFilePath, containedByFile, rlfa, map, strategy, selectedLicenseIDs);
            }
            else
            {
                MessageHandler.Instance.WriteToLog(string.Format("Adding licenses failed for file '{0}'", newLicenseFilePath), true);
            }

            return retVal;
        }

        /// <summary>
        /// Adds source licenses whose dongle number is among the selected IDs; valid and unexpired
        /// ones only, under either strategy.
        /// </summary>
        private static void AddLicensesAccordingStrategy(IInstallationSet instSet, string licenseFilePath, List<RuntimeLicenseViewModel> containedByFile, RuntimeLicenseFileAccessor rlfa, RuntimeLicenseLookup map, RuntimeLicenseViewModel.RenewAndAddStrategy strategy, List<string> selectedLicenseIDs)
        {
            // start guard: (no grid items of any license file)
            bool retVal = true;

            // if we have at least one item contained in the target file (selected installation) we take the file accessor
            // otherwise we have to open the file through the accessor and add new licenses, because none of the them are
            // currently shown in the grid (no grid items)
            RuntimeLicenseFileAccessor targetAccessor = null;
            // Reusing the accessor of a shown row keeps the additions in the same in-memory file
            // as the grid rows instead of loading a second copy.
            if (containedByFile.Count > 0)
            {
                // we reuse an existing file accessor,
                // it does not matter whether the other items are of different strategy since we will only use the selected item file accessor
                targetAccessor = containedByFile[0].Accessor;
            }
            else
            {
                targetAccessor = new RuntimeLicenseFileAccessor();
                // A failed load skips all additions for this target file and only logs, below.
                retVal = targetAccessor.TryLoad(licenseFilePath);
            }
            // end guard:

            if (retVal)
            {
                // iterate over the licenses that we try to add (source license file)
                IList<RuntimeLicenseItem> licenseToAdd = rlfa.RuntimeLicenseItems;
                foreach (RuntimeLicenseItem rtli1 in licenseToAdd)
                {
                    string licName1 = rtli1.Name;
                    string licVersion1 = rtli1.Version;
                    string dongleNumber1 = rtli1.DongleNumber;
                    string studioVersionString1 = rtli1.TypeAsString;
                    string expirationDate1 = rtli1.ExpirationDate;

                    // Selection works by dongle number, so every source entry sharing a selected
                    // dongle number is considered.
                    if (selectedLicenseIDs.Contains(dongleNumber1))
                    {
                        switch (strategy)
                        {
                            // Adds only licenses whose name and version already occur in the
                            // target file but that differ in dongle number, type or expiration
                            // date.
                            case RuntimeLicenseViewModel.RenewAndAddStrategy.AddAccordingInstalledLicense:
                                // add all licenses with same name that minimally differ one entry from the target file
                                if (rtli1.Valid && !rtli1.IsExpired && map.Exists(licName1, licVersion1) && !map.Exists(licName1, licVersion1, dongleNumber1, studioVersionString1, expirationDate1))
                                {
                                    // for the sake of efficiency reuse accessor and don't save on each add
                                    RuntimeLicenseViewModel rlvm = RuntimeLicenseViewModel.AddContent(instSet, targetAccessor, rtli1);
                                    // Registering the new row keeps the next identical source
                                    // entry from being added twice in this pass.
                                    map.Add(licName1, licVersion1, dongleNumber1, studioVersionString1, expirationDate1, rlvm);
                                }
                                break;
                            // Adds any license not already present with exactly the same name,
                            // version, dongle number, type and expiration date, even if its name
                            // is new to the target.
                            case RuntimeLicenseViewModel.RenewAndAddStrategy.ForceAddAll:
                                // add only licenses that minimally differ one entry
                                if (rtli1.Valid && !rtli1.IsExpired && !map.Exists(licName1, licVersion1, dongleNumber1, studioVersionString1, expirationDate1))
                                {
                                    // for the sake of efficiency reuse accessor and don't save on each add
                                    RuntimeLicenseViewModel rlvm = RuntimeLicenseViewModel.AddContent(instSet, targetAccessor, rtli1);
                                    map.Add(licName1, licVersion1, dongleNumber1, studioVersionString1, expirationDate1, rlvm);
                                }
                                break;
                            default:
                                MessageHandler.Instance.WriteToLog("Unknown strategy when adding licenses: " + strategy.ToString() + " " + licenseFilePath, true);
                                break;
                        }
                    }
                }
            }
            else
            {
                MessageHandler.Instance.WriteToLog("Failed parsinging license file for add and renew: " + licenseFilePath, true);
            }
        }
    }
}
