/*
 * Reads two system facts once and derives what the user may change from them. The first access to
 * PreconditionRequest.Instance checks whether the process user is in the Administrators role and
 * whether the Windows Update RebootRequired registry key exists. Both answers are then kept for
 * the life of the process, so a later change of rights or a reboot is not seen.
 * PreconditionValidator forwards these values and turns them into permissions.
 */
using System;
using System.Security.Principal;
using Microsoft.Win32;

namespace torneTec.SessionManagerGUI.Validator
{
    /// <summary>
    /// Asks the system once for what the user's actions depend on: administrative rights and a pending reboot.
    /// </summary>
    internal class PreconditionRequest
    {
        private static PreconditionRequest instance;

        private PreconditionRequest()
        {
            // Any failure in either check counts as false: no admin rights, or no pending reboot.
            try
            {
                HasUserAdminRights = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                HasUserAdminRights = false;
            }
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired"))
                {
                    // Only the key's existence matters; its values are not read.
                    IsSystemRebootRequired = key != null;
                }
            }
            catch (Exception)
            {
                IsSystemRebootRequired = false;
            }
        }

        internal static PreconditionRequest Instance
        {
            // Built on first access; every later access returns the same cached answers.
            get { return instance ?? (instance = new PreconditionRequest()); }
        }

        internal bool HasUserAdminRights { get; private set; }

        internal bool IsSystemRebootRequired { get; private set; }
    }

    /// <summary>
    /// Decides from the preconditions what the user may change.
    /// </summary>
    internal class PreconditionValidator
    {
        private static PreconditionValidator instance;

        internal static PreconditionValidator Instance
        {
            get { return instance ?? (instance = new PreconditionValidator()); }
        }

        internal bool HasUserAdminRights
        {
            get { return PreconditionRequest.Instance.HasUserAdminRights; }
        }

        internal bool IsSystemRebootRequired
        {
            get { return PreconditionRequest.Instance.IsSystemRebootRequired; }
        }

        internal bool HasRestrictions
        {
            // True when either condition holds, e.g. an administrator with a pending reboot is
            // still restricted.
            get { return !HasUserAdminRights || IsSystemRebootRequired; }
        }

        internal bool CanModifyNetworkLicenseConfigFiles
        {
            // Both modify permissions depend only on admin rights; a pending reboot does not
            // affect them.
            get { return HasUserAdminRights; }
        }

        internal bool CanModifyRuntimeLicenseFiles
        {
            get { return HasUserAdminRights; }
        }
    }
}
