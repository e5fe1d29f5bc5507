namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that signal chain elements have changed.
  /// </summary>
  public class ConfigurationElementsChangedEventArgs : EventArgs
  {
    #region Fields
    private List<ISubBlock> addedBlocks = new List<ISubBlock>();
    private List<IPort> addedPorts = new List<IPort>();
    private List<ILink> addedLinks = new List<ILink>();

    private List<ISubBlock> removedBlocks = new List<ISubBlock>();
    private List<IPort> removedPorts = new List<IPort>();
    private List<ILink> removedLinks = new List<ILink>();
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationElementsChangedEventArgs"/> class.
    /// </summary>
    /// <param name="addedElements">The added elements.</param>
    /// <param name="removedElements">The removed elements.</param>
    public ConfigurationElementsChangedEventArgs(ICollection<ISignalChainElement> addedElements,
                                                 ICollection<ISignalChainElement> removedElements)
    {
      if (addedElements != null)
      {
        // The add and remove sides each sort their elements into separate lists, and a null side
        // leaves its lists empty.
        InsertElements(addedElements, addedBlocks, addedLinks, addedPorts);
      }

      if (removedElements != null)
      {
        InsertElements(removedElements, removedBlocks, removedLinks, removedPorts);
      }
    }

    private static void InsertElements(ICollection<ISignalChainElement> elements,
                                       List<ISubBlock> blocks,
                                       List<ILink> links,
                                       List<IPort> ports)
    {
      foreach (ISignalChainElement element in elements)
      {
        // The checks run in order block, link, port, so an element that implements more than one
        // goes into the first list it matches. An element that is none of these is dropped.
        ISubBlock block = element as ISubBlock;
        if (block != null)
        {
          blocks.Add(block);
          continue;
        }

        ILink link = element as ILink;
        if (link != null)
        {
          links.Add(link);
          continue;
        }

        IPort port = element as IPort;
        if (port != null)
        {
          ports.Add(port);
          continue;
        }
      }
    }

    /// <summary>
    /// Gets the collection of created blocks.
    /// </summary>
    /// <value>The collection of created blocks.</value>
    public ICollection<IBlock> CreatedBlocks
    {
      get 
      { 
        // A new filtered list is built on every access, keeping only sub blocks that are also
        // IBlock, so repeated reads allocate each time and DeletedBlocks does the same.
        List<IBlock> normalBlocks = new List<IBlock>();
        foreach (ISubBlock subBlock in this.addedBlocks )  
        {
          IBlock block = subBlock as IBlock;
          if (block != null)
          {
            normalBlocks.Add(block);
          }
        }

        // The result is a read-only wrapper, so callers cannot change the stored lists through it.
        return normalBlocks.AsReadOnly();
      }
    }

    /// <summary>
    /// Gets the collection of deleted blocks.
    /// </summary>
    /// <value>The collection of deleted blocks.</value>
    public ICollection<IBlock> DeletedBlocks
    {
      get
      {
        List<IBlock> normalBlocks = new List<IBlock>();
        foreach (ISubBlock subBlock in this.removedBlocks)
        {
          IBlock block = subBlock as IBlock;
          if (block != null)
          {
            normalBlocks.Add(block);
          }
        }

        return normalBlocks.AsReadOnly();
      }
    }

    /// <summary>
    /// Gets the collection of created links.
    /// </summary>
    /// <value>The collection of created links.</value>
    public ICollection<ILink> CreatedLinks
    {
      get { return this.addedLinks.AsReadOnly(); }
    }

    /// <summary>
    /// Gets the collection of deleted links.
    /// </summary>
    /// <value>The collection of deleted links.</value>
    public ICollection<ILink> DeletedLinks
    {
      get { return this.removedLinks.AsReadOnly(); }
    }

    /// <summary>
    /// Gets the collection of added ports.
    /// </summary>
    /// <value>The collection of added ports.</value>
    public ICollection<IPort> AddedPorts
    {
      get { return this.addedPorts.AsReadOnly(); }
    }

    /// <summary>
    /// Gets the collection of removed ports.
    /// </summary>
    /// <value>The collection of removed ports.</value>
    public ICollection<IPort> RemovedPorts
    {
      get { return this.removedPorts.AsReadOnly(); }
    }
  }
}
