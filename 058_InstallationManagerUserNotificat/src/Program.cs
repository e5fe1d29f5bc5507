using System;
using System.Windows.Forms;

namespace InstallationManager.UserNotification
{
    /// <summary>
    /// Start of the tray notifier.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new CustomApplicationContext());
        }
    }
}
