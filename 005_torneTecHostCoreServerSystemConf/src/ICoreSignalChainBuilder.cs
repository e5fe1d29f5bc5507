using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a signal chain extensions, which can be queried.
  /// </summary>
  public interface ICoreSignalChainBuilder : ISignalChainBuilder
  {
    /// <summary>
    /// Returns all extension types for the given element which can be executed by this signal chain builder.
    /// </summary>
    new ICollection<ISignalChainExtensionType> GetExtensionTypes(ISignalChainElement source);

    /// <summary>
    /// Extends the given elements by applying the given extension type.
    /// </summary>
    ICollection<ISignalChainElement> ExtendSignalChain(ICollection<ISignalChainElement> sources, ISignalChainExtensionType extensionType);

  }
}
