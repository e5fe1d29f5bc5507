using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a signal chain extensions, which can be queried.
  /// </summary>
  public interface ISignalChainBuilder
  {
    /// <summary>
    /// Determine whether the given <see cref="ISignalChainElement"/> provides extension capabilities
    /// </summary>
    /// <param name="source">The source element</param>
    /// <returns></returns>
    IEnumerable<ISignalChainExtensionType> GetExtensionTypes(ISignalChainElement source);

    /// <summary>
    /// Execute the extension and returns the resulting element(s)
    /// </summary>
    /// <param name="sources">The source element(s)</param>
    /// <param name="extensionType">The definition of how the given <paramref name="sources"/> shall be extended</param>
    /// <returns>The new signal chain element(s) resulting from the <paramref name="sources"/> being extended</returns>
    IEnumerable<ISignalChainElement> ExtendSignalChain(IEnumerable<ISignalChainElement> sources, ISignalChainExtensionType extensionType);
  }
}
