namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that a block has been changed.
  /// </summary>
  [Serializable]
  public class BlockChangedEventArgs : EventArgs
  {
    #region Fields
    private readonly ISubBlock block;
    private readonly BlockModifications modifications;
    /// <summary>
    /// This dictionary maps each port to how it changed; ModifiedPorts and GetModificationType both
    /// read from it.
    /// </summary>
    private readonly IDictionary<IPort, PortModification> modifiedPorts;
       
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="BlockChangedEventArgs"/> class.
    /// </summary>
    /// <param name="block">The modified block.</param>
    /// <param name="modifications">The modifications.</param>
    public BlockChangedEventArgs(ISubBlock block, BlockModifications modifications)
    {
      this.block = block;
      this.modifications = modifications;
      // With no port map given, an empty one is used, so ModifiedPorts is empty and
      // GetModificationType throws for every port.
      this.modifiedPorts = new Dictionary<IPort, PortModification>(0);
    }

    /// <summary> 
    /// Initializes a new instance of the <see cref="BlockChangedEventArgs"/> class.
    /// </summary>
    /// <param name="block">The modified block.</param>
    /// <param name="modifications">The modifications.</param>
    /// <param name="modifiedPorts">The modified ports.</param>
    public BlockChangedEventArgs(ISubBlock block,
                                 BlockModifications modifications,
                                 IDictionary<IPort, PortModification> modifiedPorts)
    {
      this.block = block;
      this.modifications = modifications;
      // The given dictionary is stored as it is, without a copy or a null check, so later changes
      // by the caller show through here.
      this.modifiedPorts = modifiedPorts;
    }

    /// <summary>
    /// Gets the modified block.
    /// </summary>
    /// <value>The modified block.</value>
    public ISubBlock Block
    {
      get { return this.block; }
    }

    /// <summary>
    /// Gets the block modifications.
    /// </summary>
    /// <value>The block modifications.</value>
    public BlockModifications BlockModifications
    {
      get { return this.modifications; }
    }

    /// <summary>
    /// Gets the modified ports.
    /// </summary>
    /// <value>The modified ports.</value>
    public ICollection<IPort> ModifiedPorts
    {
      get { return this.modifiedPorts.Keys; }
    }

    /// <summary>
    /// Determines whether the port was added, modified or deleted.
    /// </summary>
    /// <param name="port">The port of interrest.</param>
    /// <returns>
    ///   <see cref="PortModification.Add"/> if the port has been added,
    ///   <see cref="PortModification.Change"/> if the port has been modified,
    ///   <see cref="PortModification.Delete"/> if the port has been deleted.
    /// </returns>
    /// <exception cref="ArgumentException">Thrown if the port has not been modified.</exception>
    public PortModification GetModificationType(IPort port)
    {
      PortModification modification;
      // Asking about a port that is not in the map is a caller error, so it throws rather than
      // returning a default value.
      if (!this.modifiedPorts.TryGetValue(port, out modification))
      {
        throw new ArgumentException("Port has not been modified.", "port");
      }

      return modification;
    }
  }
}
