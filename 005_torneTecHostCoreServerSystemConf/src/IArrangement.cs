using System.Collections.Generic;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a signal chain arrangements made of the signal chain's elements.
  /// </summary>
  public interface IArrangement: IArrangementGroup
  {
    /// <summary>
    /// Add a <see cref="ISignalChainElement"/> to this <see cref="IArrangement"/>.
    /// </summary>
    /// <param name="signalChainElement">The element to add to this arrangement group</param>
    void Add(ISignalChainElement signalChainElement);
    /// <summary>
    /// Remove a <see cref="ISignalChainElement"/> from this <see cref="IArrangement"/>.
    /// </summary>
    /// <param name="signalChainElement">The element to remove from this arrangement group</param>
    void Remove(ISignalChainElement signalChainElement);
    /// <summary>
    /// Add multiple <see cref="ISignalChainElement"/>s to this <see cref="IArrangement"/>.
    /// </summary>
    /// <param name="signalChainElements">The elements to add to this arrangement group</param>
    void Add(IEnumerable<ISignalChainElement> signalChainElements);
    /// <summary>
    /// Remove multiple <see cref="ISignalChainElement"/>s from this <see cref="IArrangement"/>.
    /// </summary>
    /// <param name="signalChainElements">The elements to remove from this arrangement group</param>
    void Remove(IEnumerable<ISignalChainElement> signalChainElements);
  }
}
