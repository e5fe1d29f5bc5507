/*
 * Runs licence container operations on the background operation launcher and hands their outcome
 * to a caller's RunWorkerCompletedEventHandler. DeleteExpiredBorrowedLicenses reports a failure to
 * the user and then starts an asynchronous refresh of LicenseContainers. RenewBorrowedLicenses
 * passes its result array straight to the caller's handler, without a refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.ViewModels;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.Models
{
    /// <summary>
    /// Container operations of the licence views, run on a background operation; the containers are
    /// collected again afterwards.
    /// </summary>
    internal static class BackgroundOperations
    {
        internal static void DeleteExpiredBorrowedLicenses(List<CmContainer> containers, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
        {
            BackgroundOperationLauncher.Instance.StartOperation("Deleting expired borrowed licenses...", false, false, (sender, args) =>
            {
                // Every container is processed even after a failure, and the last non-Ok result
                // wins; with three containers where the first and third fail, the third's result
                // is reported.
                CallResult result = CallResult.Ok;
                foreach (CmContainer container in containers)
                {
                    CallResult containerResult = container.DeleteExpiredBorrowedLicenses(false);
                    if (containerResult.Type != CallResultType.Ok)
                    {
                        result = containerResult;
                    }
                }

                args.Result = result;
            }, null, (sender, args) =>
            {
                CallResult result = (CallResult)args.Result;
                if (result.Type != CallResultType.Ok)
                {
                    UserInteraction.ShowMessageToUser(true, result, MessageBoxButton.OK, "Failed to delete the expired borrowed licenses.");
                }

                // The refresh is asynchronous, so it may not have finished when the caller's
                // handler runs next.
                LicenseContainers.Instance.RefreshAll(false);
                runWorkerCompletedEventHandler?.Invoke(sender, args);
            }, null);
        }

        /// <summary>
        /// Returns each borrowed licence to its source and borrows it again for borrowSeconds. The handler receives
        /// { handler, licenses, new borrowed entry per licence, borrow info per licence } (null values where it failed).
        /// </summary>
        internal static void RenewBorrowedLicenses(List<LicenseViewModel> licenses, uint borrowSeconds, RunWorkerCompletedEventHandler runWorkerCompletedEventHandler)
        {
            BackgroundOperationLauncher.Instance.StartOperation("Renewing borrowed licenses...", false, false, (sender, args) =>
            {
                var entries = new Dictionary<LicenseViewModel, CmLicenseEntry>();
                var borrowInfos = new Dictionary<LicenseViewModel, CmBorrowedLicenseInfo>();
                foreach (LicenseViewModel license in licenses)
                {
                    // Both maps get an entry for every licence up front, so a skipped licence
                    // appears with null values instead of being missing.
                    entries[license] = null;
                    borrowInfos[license] = null;
                    CmLicenseEntry serverLicense = license.BorrowSourceLicense;
                    CmContainer container = license.CmContainerInstance;
                    // Evaluation stops at the first failing step. A licence with no borrow source
                    // is skipped, and it is borrowed again only after it was returned. If that
                    // borrow fails, the licence stays returned with null entries.
                    if (serverLicense == null
                        || container.ReturnBorrowedLicense(license.WrappedItem, serverLicense).Type != CallResultType.Ok
                        || container.BorrowLicense(serverLicense, borrowSeconds).Type != CallResultType.Ok)
                    {
                        continue;
                    }

                    // Both containers are refreshed so that their licence entries reflect the
                    // return and the new borrow before they are searched.
                    container.Refresh();
                    serverLicense.Container.Refresh();
                    entries[license] = container.LicenseEntries.FirstOrDefault(entry => entry.IsReturnableBorrowed && entry.ProductCode == license.ProductCode && entry.BorrowSourceCmContainer == serverLicense.Container.SerialNumber);
                    // Among the borrow infos for the same product on the server container, the
                    // last one matching the local container's serial number is taken.
                    borrowInfos[license] = serverLicense.Container.LicenseEntries.Where(entry => entry.ProductCode == license.ProductCode)
                        .SelectMany(entry => entry.BorrowedItemsInfo).LastOrDefault(info => info.SerialNumber == container.SerialNumber);
                }

                // The caller's handler is itself the completion callback, so it receives this
                // array as args.Result.
                args.Result = new object[] { runWorkerCompletedEventHandler, licenses, entries, borrowInfos };
            }, null, runWorkerCompletedEventHandler, null);
        }
    }
}
