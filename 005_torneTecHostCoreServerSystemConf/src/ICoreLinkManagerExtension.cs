namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Init must run with the current configuration before ExtendCheckResults is called.
  /// </summary>
  public interface ICoreLinkManagerExtension
  {
    /// <summary>Init extension with current system configuration</summary>
    void Init(ISystemConfiguration systemConfig);

    /// <summary>Check and Extend a link between two ports given by <paramref name="innerPort"/> and <paramref name="outerPort"/> with <paramref name="linkState"/></summary>
    /// <param name="outerPort">port leading to main block </param>
    /// <param name="innerPort">port entering sub-block</param>
    /// <param name="linkState">linkState computed for otherwise identical combination</param>
    void ExtendCheckResults(ICorePort innerPort, ICorePort outerPort, ref ICoreCompositeLinkState linkState);
  }
}
