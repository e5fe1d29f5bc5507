using System;
using System.Windows.Forms;
using InstallationManager.Logging;
using torneTec.SessionManager.Logging;

namespace InstallationManager.UserNotification
{
    /// <summary>
    /// Start of the tray notifier: installs the installation manager's NLog logger, then runs the
    /// notifier until it exits.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // the installation manager's processes log through NLog
            Logger.Instance = new NLogLogger();
            Application.Run(new CustomApplicationContext());
        }
    }
}
