using torneTec.SessionManagerGUI.FileAccessor;
using torneTec.SessionManagerGUI.LicenseKeyStore;
using torneTec.SessionManagerGUI.UserMessages;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    /// <summary>
    /// Renews non-permanent licenses shown in the grid from newer entries found in license files.
    /// </summary>
    internal static class RuntimeLicensePromoter
    {
        /// <summary>
        /// Promotes/upgrades the runtime licenses of all license files that are specified within all scanned license stores.
        /// </summary>
        /// <remarks>
        /// It always promotes all available licenses in all license repositories.
        /// </remarks>
        /// <returns>success status of all promotions</returns>
        internal static bool RenewLicensesByKeyStore(ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            // Top-level key store items and one level of sub-items are scanned; deeper nesting is
            // not visited.
            IList<KeyStoreItem> allItems = KeyStore.Instance.Items;

            bool retVal = true;

            foreach (KeyStoreItem item in allItems)
            {
                if (item.Valid && item.Kind == KeyStoreItem.ItemKind.License)
                {
                    // Passing null as filter renews every non-permanent license in the grid, not
                    // only the selected ones.
                    RenewLicensesByFileImpl(null, item.LocalFullPath.FullName, rtLicVmItems);
                }
                if (item.Items != null && item.Items.Item != null && item.Items.Item.Count > 0)
                {
                    foreach (KeyStoreItem subItem in item.Items.Item)
                    {
                        if (subItem.Valid && subItem.Kind == KeyStoreItem.ItemKind.License)
                        {
                            RenewLicensesByFileImpl(null, subItem.LocalFullPath.FullName, rtLicVmItems);
                        }
                    }
                }
            }
            // The clone is refreshed once after all key store files are processed.
            RcpHilLicenseFileCloner.Instance.UpdateRcpHilLicFileClone();

            return retVal;
        }

        /// <summary>
        /// Promotes/upgrades the runtime licenses of specified license file.
        /// </summary>
        /// <b>PRECONDITION:</b> It is expected that for the <paramref name="filePath"/> there exists a view-model, since we need to fill up the
        /// model now as well.
        /// <remarks>It uses the current grid's license items.</remarks>
        /// <returns>success status of precondition check</returns>
        internal static bool RenewLicensesByFile(string filePath, ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            string newLicenseFilePath;  // path of working copy
            // Renewing reads from a working copy rather than the given file; no copy means nothing
            // is renewed and false is returned.
            if (RuntimeLicFileCopyCreator.PrepareWorkingCopy(filePath, out newLicenseFilePath) == false)
                return false;

            bool retVal = RenewLicensesByFileImpl(null, newLicenseFilePath, rtLicVmItems);
            RcpHilLicenseFileCloner.Instance.UpdateRcpHilLicFileClone();
            return retVal;
        }

        /// <summary>
        /// With an empty grid or only permanent licenses, the file is not loaded at all and true is
        /// returned.
        /// </summary>
        internal static bool RenewLicensesByFileImpl(List<string> filterLicenseIDs, string licenseFilePath, ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            bool retVal = true;

            List<RuntimeLicenseViewModel> toRenew = new List<RuntimeLicenseViewModel>();

            CollectLicensesToRenew(filterLicenseIDs, toRenew, rtLicVmItems);

            if (toRenew.Count > 0)
            {
                retVal = RenewLicensesByFile(licenseFilePath, toRenew);
            }

            return retVal;
        }

        private static bool RenewLicensesByFile(string licenseFilePath, List<RuntimeLicenseViewModel> toRenew)
        {
            bool retVal = true;
            RuntimeLicenseFileAccessor rlfa = new RuntimeLicenseFileAccessor();
            if (rlfa.TryLoad(licenseFilePath))
            {
                rlfa.RemoveDuplicates();

                IList<RuntimeLicenseItem> lics = rlfa.RuntimeLicenseItems;

                Dictionary<string, List<RuntimeLicenseItem>> map = new Dictionary<string, List<RuntimeLicenseItem>>();
                // Only valid entries that are permanent or not yet expired can serve as renewal
                // candidates.
                foreach (RuntimeLicenseItem rtli in lics)
                {
                    // support lifetime runtime licenses
                    if (rtli.Valid && (rtli.IsPermanent || !rtli.IsExpired))
                    {
                        // Candidates are grouped by license name; several entries with one name
                        // are all kept and tried in order.
                        if (!map.ContainsKey(rtli.Name))
                        {
                            List<RuntimeLicenseItem> items = new List<RuntimeLicenseItem>();
                            map.Add(rtli.Name, items);
                            items.Add(rtli);
                        }
                        else
                        {
                            // add entry with same name
                            map[rtli.Name].Add(rtli);
                        }
                    }
                }

                // If the file holds no usable entries, nothing is renewed and the clone is left
                // untouched, yet true is returned.
                if (map.Keys.Count > 0)
                {
                    foreach (RuntimeLicenseViewModel rtlvm in toRenew)
                    {
                        if (map.ContainsKey(rtlvm.License.Name))
                        {
                            RenewAndUpdateViewModel(rtlvm, map[rtlvm.License.Name]);
                        }
                    }
                    RcpHilLicenseFileCloner.Instance.UpdateRcpHilLicFileClone();
                }
            }
            else
            {
                retVal = false;
                // Message view does not enable outout here yet, so file logger is used
                MessageHandler.Instance.WriteToLog(string.Format("Renew of licenses failed for file '{0}'", licenseFilePath), true);
            }

            return retVal;
        }

        private static void CollectLicensesToRenew(List<string> filterLicenseIDs, List<RuntimeLicenseViewModel> toRenew, ObservableCollection<RuntimeLicenseViewModel> rtLicVmItems)
        {
            foreach (RuntimeLicenseViewModel rtlvm in rtLicVmItems)
            {
                // Permanent licenses are never renewed, since they do not expire.
                if (!rtlvm.License.IsPermanent)
                {
                    // renew all runtime licenses
                    if (filterLicenseIDs == null)
                    {
                        toRenew.Add(rtlvm);
                    }
                    else if (filterLicenseIDs.Contains(rtlvm.License.DongleNumber))
                    {
                        toRenew.Add(rtlvm);
                    }
                }
            }
        }

        private static void RenewAndUpdateViewModel(RuntimeLicenseViewModel rtlvm, List<RuntimeLicenseItem> items)
        {
            RuntimeLicenseItem reference = rtlvm.License;
            // Every stronger candidate updates the row in turn, and later candidates are still
            // compared against the original license.
            foreach (RuntimeLicenseItem lic2 in items)
            {
                // same expiration date cannot be requested as new license for a dongle since it always returns no in this case
                if (reference.IsOtherIdenticalButStronger(lic2))
                {
                    rtlvm.UpdateContent(lic2);
                }
            }
        }
    }
}
