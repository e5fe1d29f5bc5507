/*
 * Lets the user edit the five licence alert flags of the shared LicenseAlerts instance in a modal
 * dialog and writes the result back. Configure builds view models from the current values, shows
 * the dialog, and then passes the edited items to Apply, which saves the settings only when a flag
 * differs.
 */
using System.Collections.Generic;
using torneTec.InstallationManager.ViewModels;
using torneTec.InstallationManager.Views;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.Misc
{
    /// <summary>
    /// Lets the user switch the licence alerts on and off; the settings are saved.
    /// </summary>
    internal static class LicenseAlertsConfiguration
    {
        private class Alerts
        {
            /// <summary>
            /// Apply relies on the order of these five items: indexes 0 to 4 map to the flags in
            /// exactly this order.
            /// </summary>
            public List<BoolPropertyViewModel> PropertyItems { get; } = new List<BoolPropertyViewModel>
            {
                new BoolPropertyViewModel("NotifyExpirationDate", LicenseAlerts.Instance.NotifyExpirationDate, "Expiration date"),
                new BoolPropertyViewModel("NotifyMaintenanceEnd", LicenseAlerts.Instance.NotifyMaintenanceEnd, "End of maintenance period"),
                new BoolPropertyViewModel("NotifyUsagePeriodEnd", LicenseAlerts.Instance.NotifyUsagePeriodEnd, "End of usage period"),
                new BoolPropertyViewModel("NotifyBorrowExpiration", LicenseAlerts.Instance.NotifyBorrowExpiration, "Expiration of borrowed licenses"),
                new BoolPropertyViewModel("NotifyOnlyForLocalLicenses", LicenseAlerts.Instance.NotifyOnlyForLocalLicenses, "Local licenses only"),
            };
        }

        /// <summary>
        /// Shows the alert settings; true when the user changed any of them.
        /// </summary>
        internal static bool Configure()
        {
            Alerts alerts = new Alerts();
            // The return value of ShowDialog is not read, so the values the items hold when the
            // dialog closes are applied however it was closed.
            new ConfigureBooleanPropertiesDialog { DataContext = alerts, Title = "Configure license alerts" }.ShowDialog();
            return Apply(alerts.PropertyItems);
        }

        internal static bool Apply(List<BoolPropertyViewModel> items)
        {
            LicenseAlerts alerts = LicenseAlerts.Instance;
            // The snapshot is taken before any assignment, in the same order as the items.
            bool[] before = { alerts.NotifyExpirationDate, alerts.NotifyMaintenanceEnd, alerts.NotifyUsagePeriodEnd, alerts.NotifyBorrowExpiration, alerts.NotifyOnlyForLocalLicenses };
            alerts.NotifyExpirationDate = items[0].Value;
            alerts.NotifyMaintenanceEnd = items[1].Value;
            alerts.NotifyUsagePeriodEnd = items[2].Value;
            alerts.NotifyBorrowExpiration = items[3].Value;
            alerts.NotifyOnlyForLocalLicenses = items[4].Value;
            bool changed = false;
            for (int i = 0; i < before.Length; i++)
            {
                // Example: before is {true, true, false, true, false} and item 2 is set to true,
                // so changed becomes true, SaveSettings runs and Apply returns true.
                changed |= before[i] != items[i].Value;
            }

            if (changed)
            {
                alerts.SaveSettings();
            }

            return changed;
        }
    }
}
