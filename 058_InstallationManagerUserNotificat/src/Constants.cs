namespace InstallationManager.UserNotification
{

    /// <summary>
    /// Not sharable constants
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Duration of the balloon tip in milliseconds
        /// </summary>
        internal const int ShowBalloonTipDuration = 15000;
    }
}
