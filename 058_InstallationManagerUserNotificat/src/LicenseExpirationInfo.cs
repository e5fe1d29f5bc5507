using torneTec.SessionManager.Licensing;
using System.Collections.Generic;
using System.Linq;

namespace InstallationManager.UserNotification
{
    /// <summary>
    /// Class for getting expiration informations related to license information
    /// </summary>
    internal static class LicenseExpirationInfo
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        internal static void Initialize()
        {
            // Reset on every run, so a condition that no longer applies stops producing balloons
            // on the next daily check.
            WarnNotificationgRequired = false;
            MaintenanceEndInfoRequired = false;

            // Local activation containers and dongles are always checked. LAN containers and
            // dongles are added only when alerts are not restricted to local licenses. With no
            // containers at all, both flags stay false.
            List<CmContainer> containers = new List<CmContainer>();
            foreach (CmContainerInfo localActContainer in CmContainer.GetLocalActContainers())
            {
                containers.Add(new CmContainer(localActContainer));
            }
            foreach (CmContainerInfo localDongle in CmContainer.GetLocalDongles())
            {
                containers.Add(new CmContainer(localDongle));
            }
            if (!LicenseAlerts.Instance.NotifyOnlyForLocalLicenses)
            {
                foreach (CmContainerInfo lanActContainer in CmContainer.GetLanActContainers(null))
                {
                    containers.Add(new CmContainer(lanActContainer));
                }
                foreach (CmContainerInfo lanDongle in CmContainer.GetLanDongles(null))
                {
                    containers.Add(new CmContainer(lanDongle));
                }
            }

            // Only entries from LicenseEntriesAccessibleOnly are considered. The loop stops at the
            // first container with a warned license, because one match is enough to raise the
            // flag.
            foreach (CmContainer container in containers)
            {
                if (container.LicenseEntriesAccessibleOnly.Any(license => license.HasWarnUserNotification))
                {
                    WarnNotificationgRequired = true;   // found at least one license leases related
                    break;
                }
            }

            foreach (CmContainer container in containers)
            {
                // Both an already expired and a not yet expired maintenance end count toward the
                // maintenance notice.
                if (container.LicenseEntriesAccessibleOnly.Any(license => license.MaintenancePeriodEndExpiredUserNotification || license.MaintenancePeriodEndNonExpiredUserNotification))
                {
                    MaintenanceEndInfoRequired = true;  // found at least one license maintenance end notification related
                    break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [warn notificationg required].
        /// </summary>
        /// <value>
        /// <c>true</c> if [warn notificationg required]; otherwise, <c>false</c>.
        /// </value>
        internal static bool WarnNotificationgRequired
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether [maintenance end information required].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [maintenance end information required]; otherwise, <c>false</c>.
        /// </value>
        internal static bool MaintenanceEndInfoRequired
        {
            get;
            private set;
        }
    }
}
