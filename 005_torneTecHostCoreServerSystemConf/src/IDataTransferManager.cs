using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Management interface for data transfers providing several <see cref="IDataTransferType"/>s between different elements.
  /// </summary>
  public interface IDataTransferManager
  {
    /// <summary>
    /// Gets the provided list of <see cref="IDataTransferType"/>s to send the data of the <paramref name="sources"/>
    /// to the <paramref name="target"/>.
    /// </summary>
    /// <param name="sources">Data source elements</param>
    /// <param name="target">Data target element</param>
    /// <returns></returns>
    IEnumerable<IDataTransferType> GetProvidedTransferTypes(IEnumerable<ISignalChainElement> sources, ISignalChainElement target);

    /// <summary>
    /// Executes the selected data transfer.
    /// </summary>
    /// <param name="sourcesFunctor">Functor which provides the sources</param>
    /// <param name="targets">Multiple targets</param>
    /// <param name="transferType">The requested transfer type</param>
    void ExecuteTransfer(Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourcesFunctor, IEnumerable<ISignalChainElement> targets, IDataTransferType transferType);
  }
}
