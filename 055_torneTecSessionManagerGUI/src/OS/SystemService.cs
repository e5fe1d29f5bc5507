using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.OS
{
    /// <summary>
    /// Operating system services: folder rights and starting other programs.
    /// </summary>
    internal static class SystemService
    {
        /// <summary>
        /// Gives the group Everyone modify rights on the folder, inherited by its content. File
        /// systems without Windows access lists (not Windows) keep their own rights.
        /// </summary>
        internal static void AddModifyRightForEveryone(DirectoryInfo folder)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            DirectorySecurity security = folder.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            folder.SetAccessControl(security);
        }

        /// <summary>
        /// Starts the program; false when it cannot be started.
        /// </summary>
        internal static bool StartExternalProcess(string fileName, string arguments, string workingDirectory = null)
        {
            try
            {
                var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = true };
                if (!string.IsNullOrEmpty(workingDirectory))
                {
                    startInfo.WorkingDirectory = workingDirectory;
                }
                Process.Start(startInfo);
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Starting '" + fileName + " " + arguments + "' failed.", ex, true);
                return false;
            }
        }
    }
}
