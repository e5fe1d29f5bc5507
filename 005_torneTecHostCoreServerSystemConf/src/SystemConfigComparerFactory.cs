namespace torneTec.HostCoreServer.SystemConfiguration
{
  using torneTec.HostCoreServer.Translation.Inspection;


  /// <summary>
  ///   The factory for creating an instance of <see cref="IConfigurationCompare"/>.
  /// </summary>
  public class SystemConfigComparerFactory : ISystemConfigComparerFactory
  {
    /// <summary>
    ///   Gets an instance of <see cref="IConfigurationCompare"/>.
    /// </summary>
    /// <returns>
    ///   A new instance of <see cref="IConfigurationCompare"/>.
    /// </returns>
    public IConfigurationCompare GetConfigurationComparer()
    {
      // Each call goes back to AssemblyLoader, so callers get whatever instance it yields per call
      // and no result is cached here.
      return AssemblyLoader.CreateObject<IConfigurationCompare>();
    }
  }
}
