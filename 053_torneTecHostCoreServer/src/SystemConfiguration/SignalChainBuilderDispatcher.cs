/*
 * Presents the signal chain builders of several configuration components as one builder. Builders
 * are collected once in the constructor, in a fixed component order. Queries merge the extension
 * types of all builders. Extending runs every builder on the same sources, concatenates their
 * results, and adds new ports and sub-blocks to the configuration before returning them.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  internal class SignalChainBuilderDispatcher : ISignalChainBuilder
  {
    private readonly ISystemConfiguration systemConfig;
    private readonly List<ICoreSignalChainBuilder> signalChainBuilders = new List<ICoreSignalChainBuilder>();

    internal SignalChainBuilderDispatcher(ISystemConfiguration systemConfig)
    {
      this.systemConfig = systemConfig;
      // This order decides the order in which builders run, and so the order of the elements
      // ExtendSignalChain returns.
      this.AddSignalChainBuilder(ComponentType.OutputSignalProcessing);
      this.AddSignalChainBuilder(ComponentType.Device);
      this.AddSignalChainBuilder(ComponentType.HardwareResourceAllocation);
      this.AddSignalChainBuilder(ComponentType.InputSignalProcessing);
    }

    internal void AddSignalChainBuilder(ComponentType componentType)
    {
      // A component that is missing, is not a core component or has no builder is skipped.
      if (!(this.systemConfig.GetComponent(componentType) is ICoreSystemConfigurationComponent component) || component.SignalChainBuilder == null)
        return;
      this.signalChainBuilders.Add(component.SignalChainBuilder);
    }

    public IEnumerable<ISignalChainExtensionType> GetExtensionTypes(ISignalChainElement element)
    {
      // Used as a set, so a type offered by several builders appears once.
      Dictionary<ISignalChainExtensionType, bool> dictionary = new Dictionary<ISignalChainExtensionType, bool>();
      foreach (ICoreSignalChainBuilder signalChainBuilder in this.signalChainBuilders)
      {
        foreach (ISignalChainExtensionType extensionType in (IEnumerable<ISignalChainExtensionType>) signalChainBuilder.GetExtensionTypes(element))
        {
          if (!dictionary.ContainsKey(extensionType))
            dictionary.Add(extensionType, true);
        }
      }
      return (IEnumerable<ISignalChainExtensionType>) dictionary.Keys;
    }

    public IEnumerable<ISignalChainElement> ExtendSignalChain(
      IEnumerable<ISignalChainElement> sources,
      ISignalChainExtensionType extensionType)
    {
      List<ISignalChainElement> signalChainElementList = new List<ISignalChainElement>();
      foreach (ICoreSignalChainBuilder signalChainBuilder in this.signalChainBuilders)
        signalChainElementList.AddRange(((ISignalChainBuilder) signalChainBuilder).ExtendSignalChain(sources, extensionType));
      // Only ports and sub-blocks are added to the configuration; other elements are returned
      // without being added, and duplicates from different builders are kept.
      foreach (ISignalChainElement element in signalChainElementList)
      {
        switch (element)
        {
          case IPort port:
            this.systemConfig.AddToConfiguration(port);
            continue;
          case ISubBlock subBlock:
            this.systemConfig.AddToConfiguration(subBlock);
            continue;
          default:
            continue;
        }
      }
      return (IEnumerable<ISignalChainElement>) signalChainElementList;
    }
  }
}
