/*
 * Creates, removes and re-checks links between an inner and an outer port, and records each
 * check's result as the link's state. A check runs common rules first, then either the extensions
 * registered for the port types or a fallback adjacency rule, collecting messages into a composite
 * state. When the application type is not "PSSC", the constructor subscribes to block,
 * configuration, wiring, resource mapping and requirement changes. Each handler re-checks the
 * affected links once per event and reports only those whose state changed, through a single
 * LinksChanged call.
 */
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.HostCoreServer.Translation;
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  internal class LinkManager
  {
    private readonly SystemConfiguration systemConfig;
    /// <summary>
    /// Every link made by CreateLink until DeleteLinkInternal removes it.
    /// </summary>
    private List<Mapping> links = new List<Mapping>();
    /// <summary>
    /// PortCombination does not override equality, so each attribute gives its own key, and two
    /// extensions for the same type pair both run.
    /// </summary>
    private Dictionary<PortCombination, ICoreLinkManagerExtension> extensions = new Dictionary<PortCombination, ICoreLinkManagerExtension>();

    internal LinkManager(SystemConfiguration systemConfig)
    {
      this.systemConfig = systemConfig;
      // Returns for "PSSC"; in that case no listeners are attached, no extensions load and every
      // check uses the fallback rule.
      if (!(this.systemConfig.ApplicationType != "PSSC"))
        return;
      this.systemConfig.BlockChanged += new EventHandler<BlockChangedEventArgs>(this.BlockChangedEventListener);
      this.systemConfig.ConfigurationElementsChanged += new EventHandler<ConfigurationElementsChangedEventArgs>(this.ConfigurationChangedEventListener);
      ((ICoreSystemConfigurationComponent) this.systemConfig.GetComponent(ComponentType.Wiring)).TopologyChanged += new EventHandler<TreesChangedEventArgs>(this.WiringChangedEventListener);
      IHwResourceManagement component = (IHwResourceManagement) this.systemConfig.GetComponent(ComponentType.HardwareResourceAllocation);
      component.MappingChanged += new EventHandler<HwMappingEventArgs>(this.ResourceMappingEventListener);
      component.Requirements.RequirementsChanged += new EventHandler<HwRequirementsEventArgs>(this.RequirementsChangedEventListener);
      this.LoadExtensions();
    }

    private void LoadExtensions()
    {
      Type type = typeof (LinkManagerExtensionAttribute);
      foreach (ICoreLinkManagerExtension managerExtension in AssemblyLoader.CreateObjectsHavingAttribute<ICoreLinkManagerExtension>(type))
      {
        // One key per attribute, so an extension declared for several port type pairs is
        // registered under each.
        foreach (LinkManagerExtensionAttribute customAttribute in managerExtension.GetType().GetCustomAttributes(type, false))
        {
          System.Type first = Type.GetType(customAttribute.InnerPortType);
          System.Type second = Type.GetType(customAttribute.OuterPortType);
          this.extensions.Add(new PortCombination(first, second), managerExtension);
        }
        // Init runs once per extension, after all of its keys are registered.
        managerExtension.Init((ISystemConfiguration) this.systemConfig);
      }
    }

    internal ICoreCompositeLinkState CheckPortCombination(
      ICorePort innerPort,
      ICorePort outerPort,
      ILink ignoreLink)
    {
      return this.DetermineLinkState(innerPort, outerPort, ignoreLink);
    }

    internal ILink CreateLink(ICorePort innerPort, ICorePort outerPort, bool verbose)
    {
      // No link is ignored, so an existing link between these ports yields the already-mapped
      // error.
      ICoreCompositeLinkState combinedLinkState = this.CheckPortCombination(innerPort, outerPort, null);
      LinkState combinedState = combinedLinkState.CombinedState;
      // The link is created whatever the check found; an Error state is stored on it rather than
      // preventing it.
      Mapping mapping = new Mapping(innerPort, outerPort, combinedState, this);
      // Both ports hold the link and it is in the list before either port is told LinkCreated.
      innerPort.AddLink((ILink) mapping);
      outerPort.AddLink((ILink) mapping);
      this.links.Add(mapping);
      innerPort.LinkCreated((ILink) mapping);
      outerPort.LinkCreated((ILink) mapping);
      if (verbose)
      {
        string innerPortName = SystemConfiguration.Translate((IPort) innerPort, TranslatableProperty.PortName);
        string outerPortName = SystemConfiguration.Translate((IPort) outerPort, TranslatableProperty.PortName);
        using (MessageWrapper messageWrapper = new MessageWrapper((ushort) 211, (ushort) 39, "System Configuration"))
        {
          using (messageWrapper.CreateContext((torneTec.Common.MessageHandler.BaseMessage) new MappingCreatedMsg(innerPortName, outerPortName)))
          {
            // Messages gathered by the check are submitted inside the context of the creation
            // message.
            foreach (ICoreMessageContainer stateInformation in combinedLinkState.StateInformation)
              stateInformation.Submit();
          }
        }
      }
      return (ILink) mapping;
    }

    internal ICoreCompositeLinkState DetermineLinkState(
      ICorePort innerPort,
      ICorePort outerPort,
      ILink ignoreLink)
    {
      bool extensionMatched = false;
      ICoreCompositeLinkState linkState = (ICoreCompositeLinkState) new CompositeLinkState();
      // False means a same-port or duplicate error was found, and no further rules apply.
      if (LinkManager.CommonPortCombinationCheck(innerPort, outerPort, ignoreLink, ref linkState))
      {
        foreach (PortCombination key in this.extensions.Keys)
        {
          if (key.Matches((IPort) innerPort, (IPort) outerPort))
          {
            extensionMatched = true;
            // Every matching extension adds to the same state; the fallback runs only when none
            // matched.
            this.extensions[key].ExtendCheckResults(innerPort, outerPort, ref linkState);
          }
        }
        if (!extensionMatched)
          LinkManager.FallbackPortCombinationCheck(innerPort, outerPort, ref linkState);
      }
      return linkState;
    }

    internal void DeleteLinkInternal(ILink link)
    {
      // Ports are read before removal; a link that is not in the list leaves both ports unchanged.
      ICorePort innerPort = (ICorePort) link.InnerPort;
      ICorePort outerPort = (ICorePort) link.OuterPort;
      if (!this.links.Remove((Mapping) link))
        return;
      innerPort.RemoveLink(link);
      outerPort.RemoveLink(link);
    }

    internal ICollection<Mapping> Links => (ICollection<Mapping>) this.links.AsReadOnly();

    private static bool CommonPortCombinationCheck(
      ICorePort innerPort,
      ICorePort outerPort,
      ILink ignoreLink,
      ref ICoreCompositeLinkState linkState)
    {
      string innerPortName = SystemConfiguration.Translate((IPort) innerPort, TranslatableProperty.PortName);
      string outerPortName = SystemConfiguration.Translate((IPort) outerPort, TranslatableProperty.PortName);
      // Checks that fail here return false at once: the same port on both sides, or an existing
      // link between the pair other than ignoreLink. Later rules add their errors and still return
      // true.
      if (innerPort == outerPort)
      {
        linkState.Combine(LinkState.Error, (ICoreMessageContainer) new CoreMessageContainer((torneTec.Common.MessageHandler.BaseMessage) new MappingSamePortErrorMsg()));
        return false;
      }
      ILink link;
      if (LinkManager.TryGetLink(innerPort, outerPort, out link) && link != ignoreLink)
      {
        linkState.Combine(LinkState.Error, (ICoreMessageContainer) new CoreMessageContainer((torneTec.Common.MessageHandler.BaseMessage) new MappingPortsAlreadyMapped(innerPortName, outerPortName)));
        return false;
      }
      if (((IPort) innerPort).OwnType != ((IPort) outerPort).OwnType)
        linkState.Combine(LinkState.Error, (ICoreMessageContainer) new CoreMessageContainer((torneTec.Common.MessageHandler.BaseMessage) new MappingPortOwnTypeErrorMsg()));
      // On a port that allows one link, links other than ignoreLink are counted, so re-checking an
      // existing link does not count itself. Example: a single-link port whose only link is the
      // one being re-checked counts 0 and gets no error.
      if (!((IPort) innerPort).MultipleLinksAllowed)
      {
        int num = 0;
        foreach (ILink otherLink in ((IPort) innerPort).Links)
        {
          if (otherLink != ignoreLink)
            ++num;
        }
        if (num > 0)
          linkState.Combine(LinkState.Error, (ICoreMessageContainer) new CoreMessageContainer((torneTec.Common.MessageHandler.BaseMessage) new MappingMultiMappingErrorMsg(innerPortName)));
      }
      if (!((IPort) outerPort).MultipleLinksAllowed)
      {
        int num = 0;
        foreach (ILink otherLink in ((IPort) outerPort).Links)
        {
          if (otherLink != ignoreLink)
            ++num;
        }
        if (num > 0)
          linkState.Combine(LinkState.Error, (ICoreMessageContainer) new CoreMessageContainer((torneTec.Common.MessageHandler.BaseMessage) new MappingMultiMappingErrorMsg(outerPortName)));
      }
      return true;
    }

    private static void FallbackPortCombinationCheck(
      ICorePort innerPort,
      ICorePort outerPort,
      ref ICoreCompositeLinkState linkState)
    {
      string innerPortName = SystemConfiguration.Translate((IPort) innerPort, TranslatableProperty.PortName);
      string outerPortName = SystemConfiguration.Translate((IPort) outerPort, TranslatableProperty.PortName);
      // Accepted only when the inner port's block is a sub-block, the outer port's block is a
      // port, input port or output port block, and both ports have the same direction; anything
      // else is an Error.
      if (LinkManager.BlocksAreAdjacent(((IPort) innerPort).MainBlock, ((IPort) outerPort).MainBlock) && ((IPort) innerPort).Direction == ((IPort) outerPort).Direction)
        return;
      linkState.Combine(LinkState.Error, (ICoreMessageContainer) new CoreMessageContainer((torneTec.Common.MessageHandler.BaseMessage) new MappingPortCombinationErrorMsg(innerPortName, outerPortName)));
    }

    internal static string GetPortDirection(IPort port)
    {
      // Sequence is shown like InOut; an unknown direction gives null.
      switch (port.Direction)
      {
        case SignalDirection.In:
          return "In";
        case SignalDirection.Out:
          return "Out";
        case SignalDirection.InOut:
          return "In / Out";
        case SignalDirection.Sequence:
          return "In / Out";
        case SignalDirection.Reference:
          return "Reference";
        default:
          return null;
      }
    }

    private static bool TryGetLink(ICorePort innerPort, ICorePort outerPort, out ILink link)
    {
      link = null;
      // Only the inner port's links are searched, and a link matches in either orientation, so
      // swapped ports count as the same pair.
      if (((IPort) innerPort).Links == null)
        return false;
      foreach (ILink existingLink in ((IPort) innerPort).Links)
      {
        if (existingLink.InnerPort == innerPort && existingLink.OuterPort == outerPort || existingLink.InnerPort == outerPort && existingLink.OuterPort == innerPort)
        {
          link = existingLink;
          return true;
        }
      }
      return false;
    }

    private static bool BlocksAreAdjacent(IBlock innerBlock, IBlock outerBlock)
    {
      // Order matters: the inner block must be the sub-block, so swapped blocks are not adjacent.
      return innerBlock.BlockType == BlockType.SubBlock && outerBlock.BlockType == BlockType.Port || innerBlock.BlockType == BlockType.SubBlock && outerBlock.BlockType == BlockType.InputPort || innerBlock.BlockType == BlockType.SubBlock && outerBlock.BlockType == BlockType.OutputPort;
    }

    private void BlockChangedEventListener(object sender, BlockChangedEventArgs args)
    {
      // Shared by every update in this event so each link is re-checked once; true marks a changed
      // state.
      Dictionary<ILink, bool> alreadyUpdated = new Dictionary<ILink, bool>();
      // Tests the AddedPorts flag of the BlockModifications. Only added ports lead to re-checking
      // their links.
      if ((args.BlockModifications & BlockModification.AddedPorts) == BlockModification.AddedPorts)
      {
        foreach (IPort modifiedPort in args.ModifiedPorts)
        {
          if (args.GetModificationType(modifiedPort) == PortModification.Added)
            this.UpdateLinks(modifiedPort, ref alreadyUpdated);
        }
      }
      this.PublishUpdates(alreadyUpdated);
    }

    private void ConfigurationChangedEventListener(
      object sender,
      ConfigurationElementsChangedEventArgs args)
    {
      // Used as a set of ports: both ends of each created or deleted device-mapping link are
      // added, plus ports reached from them through external wiring.
      Dictionary<IPort, bool> affectedPortSet = new Dictionary<IPort, bool>();
      foreach (ILink createdLink in args.CreatedLinks)
      {
        if (LinkManager.IsDeviceMappingLink(createdLink))
        {
          affectedPortSet[createdLink.InnerPort] = true;
          this.AddViaExternalWiringConnectedPorts(createdLink.InnerPort, ref affectedPortSet);
          affectedPortSet[createdLink.OuterPort] = true;
          this.AddViaExternalWiringConnectedPorts(createdLink.OuterPort, ref affectedPortSet);
        }
      }
      foreach (ILink deletedLink in args.DeletedLinks)
      {
        if (LinkManager.IsDeviceMappingLink(deletedLink))
        {
          affectedPortSet[deletedLink.InnerPort] = true;
          this.AddViaExternalWiringConnectedPorts(deletedLink.InnerPort, ref affectedPortSet);
          affectedPortSet[deletedLink.OuterPort] = true;
          this.AddViaExternalWiringConnectedPorts(deletedLink.OuterPort, ref affectedPortSet);
        }
      }
      Dictionary<ILink, bool> alreadyUpdated = new Dictionary<ILink, bool>();
      // Re-checks every link on each collected port, which includes links other than the created
      // or deleted ones.
      foreach (IPort port in affectedPortSet.Keys)
        this.UpdateLinks(port, ref alreadyUpdated);
      this.PublishUpdates(alreadyUpdated);
    }

    private void WiringChangedEventListener(object sender, TreesChangedEventArgs e)
    {
      Dictionary<ILink, bool> alreadyUpdated = new Dictionary<ILink, bool>();
      // Any wiring change re-checks every device-mapping link without looking at the event
      // arguments.
      foreach (Mapping link in this.links)
      {
        if (LinkManager.IsDeviceMappingLink((ILink) link) && !alreadyUpdated.ContainsKey((ILink) link))
          alreadyUpdated[(ILink) link] = this.UpdateLink(link);
      }
      this.PublishUpdates(alreadyUpdated);
    }

    private void ResourceMappingEventListener(object sender, HwMappingEventArgs args)
    {
      Dictionary<ILink, bool> alreadyUpdated = new Dictionary<ILink, bool>();
      // Re-checks the device-mapping links of each block that the resource mapping change names.
      foreach (IBlock affectedBlock in args.AffectedBlocks)
        this.UpdateDeviceMappingLinks(affectedBlock, ref alreadyUpdated);
      this.PublishUpdates(alreadyUpdated);
    }

    private void RequirementsChangedEventListener(object sender, HwRequirementsEventArgs args)
    {
      Dictionary<ILink, bool> alreadyUpdated = new Dictionary<ILink, bool>();
      // Same handling as a mapping change, for blocks whose requirements changed.
      foreach (IBlock affectedBlock in args.AffectedBlocks)
        this.UpdateDeviceMappingLinks(affectedBlock, ref alreadyUpdated);
      this.PublishUpdates(alreadyUpdated);
    }

    private void UpdateLinks(IPort port, ref Dictionary<ILink, bool> alreadyUpdated)
    {
      // A port with no link list has nothing to re-check. Each link is cast to Mapping, since
      // UpdateLink sets its state.
      if (port.Links == null)
        return;
      foreach (Mapping link in port.Links)
      {
        if (!alreadyUpdated.ContainsKey((ILink) link))
          alreadyUpdated[(ILink) link] = this.UpdateLink(link);
      }
    }

    private void UpdateDeviceMappingLinks(IBlock block, ref Dictionary<ILink, bool> alreadyUpdated)
    {
      // Links come from the configuration for the block; only device-mapping links not yet handled
      // in this event are re-checked.
      foreach (ILink linksFromBlock in (IEnumerable<ILink>) this.systemConfig.GetLinksFromBlock(block))
      {
        if (LinkManager.IsDeviceMappingLink(linksFromBlock) && !alreadyUpdated.ContainsKey(linksFromBlock))
          alreadyUpdated[linksFromBlock] = this.UpdateLink(linksFromBlock);
      }
    }

    private bool UpdateLink(ILink link)
    {
      Mapping mapping = (Mapping) link;
      // The link itself is ignored, so it does not trip the already-mapped or single-link errors
      // against itself.
      LinkState combinedState = this.CheckPortCombination((ICorePort) mapping.InnerPort, (ICorePort) mapping.OuterPort, (ILink) mapping).CombinedState;
      // Returns true only when the state changed, which decides whether PublishUpdates reports the
      // link.
      if (combinedState == link.State)
        return false;
      mapping.State = combinedState;
      return true;
    }

    private void AddViaExternalWiringConnectedPorts(IPort port, ref Dictionary<IPort, bool> affectedPortSet)
    {
      IBucket innerBucket = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.Inner);
      IBucket outerBucket = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.Outer);
      List<INode> nodes = new List<INode>(1);
      IBucket byType;
      bool returnOuter;
      // Only ports of resource allocation or output signal processing blocks are followed. A
      // resource allocation port becomes a node in the inner bucket searched against the outer
      // bucket; an output processing port is the reverse. Other components add nothing.
      switch (port.MainBlock.Component)
      {
        case ComponentType.HardwareResourceAllocation:
          nodes.Add(innerBucket.CreateNodeObject(((ICorePort) port).GetId()));
          byType = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.Outer);
          returnOuter = true;
          break;
        case ComponentType.OutputSignalProcessing:
          nodes.Add(outerBucket.CreateNodeObject(((ICorePort) port).GetId()));
          byType = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.Inner);
          returnOuter = false;
          break;
        default:
          return;
      }
      ICoreSystemConfigurationComponent resourceAllocationComponent = (ICoreSystemConfigurationComponent) this.systemConfig.GetComponent(ComponentType.HardwareResourceAllocation);
      ICoreSystemConfigurationComponent outputProcessingComponent = (ICoreSystemConfigurationComponent) this.systemConfig.GetComponent(ComponentType.OutputSignalProcessing);
      // Connected nodes are mapped back to ports by bucket: inner-bucket ids to outer ports of
      // resource allocation, and outer-bucket ids to inner ports of output processing. Ids without
      // a port are skipped.
      foreach (INode connectedNode in this.systemConfig.ConsistencyInspector.GetConnectedNodes((IEnumerable<INode>) nodes, byType, returnOuter))
      {
        if (connectedNode.Parent == innerBucket)
        {
          IPort outerPort = resourceAllocationComponent.GetOuterPort(connectedNode.Id);
          if (outerPort != null)
            affectedPortSet[outerPort] = true;
        }
        else if (connectedNode.Parent == outerBucket)
        {
          IPort innerPort = outputProcessingComponent.GetInnerPort(connectedNode.Id);
          if (innerPort != null)
            affectedPortSet[innerPort] = true;
        }
      }
    }

    private void PublishUpdates(Dictionary<ILink, bool> updatedLinks)
    {
      List<ILink> linkList = new List<ILink>();
      foreach (KeyValuePair<ILink, bool> updatedLink in updatedLinks)
      {
        if (updatedLink.Value)
          linkList.Add(updatedLink.Key);
      }
      // No event is raised when no state changed; otherwise one event carries all changed links.
      if (linkList.Count <= 0)
        return;
      this.systemConfig.OnLinksChanged(new LinksChangedEventArgs((IEnumerable<ILink>) linkList));
    }

    internal static bool IsDeviceMappingLink(ILink link)
    {
      // Both ports need a main block, and a link whose outer port belongs to input signal
      // processing is excluded.
      return link.InnerPort.MainBlock != null && link.OuterPort.MainBlock != null && link.OuterPort.MainBlock.Component != ComponentType.InputSignalProcessing;
    }
  }
}
