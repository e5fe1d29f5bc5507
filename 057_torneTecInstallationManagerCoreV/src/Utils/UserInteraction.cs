using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using torneTec.InstallationManager.Interfaces;
using torneTec.SessionManager;
using torneTec.SessionManagerInterfaces;

namespace torneTec.InstallationManager.Core.Utils
{
    /// <summary>
    /// Routines for user interaction, through the shell's IUserInteraction.
    /// </summary>
    internal static class UserInteraction
    {
        internal static MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IUserInteraction>().ShowMessageBox(message, caption, buttons, icon);
            }
            catch (Exception exception)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(UserInteraction), true, exception, nameof(ShowMessageBox));
            }
            return MessageBoxResult.OK;
        }

        /// <summary>
        /// True when no program of an installation runs; otherwise the running programs are named to
        /// the user and false is returned.
        /// </summary>
        internal static bool CheckForRunningPrograms()
        {
            List<string> roots = ServiceLocator.Current.GetInstance<ISessionManager>().InstallationSets.Select(set => set.RootDirectory).ToList();
            List<string> running = new List<string>();
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    string file = process.MainModule.FileName;
                    if (roots.Any(root => file.StartsWith(root, StringComparison.OrdinalIgnoreCase)))
                    {
                        running.Add(file);
                    }
                }
                catch (Exception)
                {
                    // processes of other users cannot be read
                }
            }
            if (running.Count == 0)
            {
                return true;
            }
            ShowMessageBox("Close these programs first:\n" + string.Join("\n", running), "Programs are running", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
        }
    }
}
