namespace torneTec.InstallationManager.Licensing.Misc
{
  using CommonServiceLocator;

  /// <summary>
  /// Instance representation of <see cref="ILaunchBackgroundOperation"/> interface
  /// </summary>
  internal static class BackgroundOperationLauncher
  {
    private static ILaunchBackgroundOperation instance = null;

    /// <summary>
    /// Instance representation of <see cref="ILaunchBackgroundOperation"/> interface
    /// </summary>
    /// <returns>ILaunchBackgroundOperation instance</returns>
    internal static ILaunchBackgroundOperation Instance
    {
      get
      {
        if (instance == null)
        {
          // Resolved once on first use and cached, so the service locator must be configured
          // before this is first read. A failed resolution is not cached and is retried on the
          // next read.
          instance = (ILaunchBackgroundOperation)ServiceLocator.Current.GetInstance(typeof(ILaunchBackgroundOperation));
        }

        return instance;
      }
    }
  }
}
