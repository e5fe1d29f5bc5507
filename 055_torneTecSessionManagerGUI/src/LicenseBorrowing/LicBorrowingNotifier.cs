/*
 * Starts the external LicBNotify.exe from the application's bin directory, but only when the
 * application is configured for license borrowing; any launch exception is logged and not
 * rethrown.
 */
using torneTec.SessionManagerGUI.OS;
using torneTec.SessionManagerGUI.UserMessages;
using System;
using System.IO;

namespace torneTec.SessionManagerGUI.LicenseBorrowing
{
    public class LicBorrowingNotifier
    {
        #region Public Methods

        /// <summary>
        /// Launches license borrowing notifier process if available.
        /// </summary>
        public static void LaunchLicBorrowingNotifier()
        {
            if (ApplicationState.Instance.IsConfiguredForLicenseBorrowing())
            {
                try
                {
                    // The executable is looked up by a fixed file name inside AppDirBin.
                    string licBNotifierPath = Path.Combine(ApplicationState.Instance.AppDirBin, "LicBNotify.exe");
                    SystemService.StartExternalProcess(licBNotifierPath, string.Empty);
                }
                catch (Exception e)
                {
                    MessageHandler.Instance.WriteExceptionToLog("Failed launching LicBNotify.exe.", e, true);
                }
            }
        }

        #endregion Public Methods
    }
}
