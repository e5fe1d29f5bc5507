using CommonServiceLocator;
using torneTec.InstallationManager.Interfaces;

namespace torneTec.InstallationManager.Core.Utils
{
    /// <summary>
    /// The shell's ILaunchBackgroundOperation, resolved through the service locator.
    /// </summary>
    internal static class BackgroundOperationLauncher
    {
        internal static ILaunchBackgroundOperation Instance => ServiceLocator.Current.GetInstance<ILaunchBackgroundOperation>();
    }
}
