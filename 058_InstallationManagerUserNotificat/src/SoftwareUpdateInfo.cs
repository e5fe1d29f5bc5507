namespace InstallationManager.UserNotification
{
    /// <summary>
    /// Class for getting expiration informations related to installed software
    /// </summary>
    internal static class SoftwareUpdateInfo
    {
        /// <summary>
        /// Checks whether there are software updates or not.
        /// </summary>
        /// <returns>true, if there are new installation sets</returns>
        internal static bool SoftwareUpdateAlertRequired()
        {
            // Always returns false, so the software update balloon in the daily check is never
            // shown.
            return false;
        }
    }
}
