namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;

  /// <summary>
  /// Event arguments for <see cref="SystemConfiguration.BlockMappingChanged"/>event of <see cref="SystemConfiguration"/>
  /// </summary>
  public  class HwMappingEventArgs : EventArgs
  {
    private List<IBlock> affectedBlocks;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="affectedBlocks">all blocks with changed mapping</param>
    public HwMappingEventArgs(IEnumerable<IBlock> affectedBlocks)
    {
      // The sequence is copied in the same way as in HwRequirementsEventArgs; null throws and zero
      // blocks gives an empty list.
      this.affectedBlocks = new List<IBlock>(affectedBlocks);
    }

    /// <summary>
    /// constructor 
    /// </summary>
    /// <param name="affectedBlocks">all blocks with changed mapping</param>
    public HwMappingEventArgs(params IBlock[] affectedBlocks)
      : this((IEnumerable<IBlock>)affectedBlocks)
    {
    }

    /// <summary>
    /// Gets the blocks whose mapping has changed.
    /// </summary>
    public ICollection<IBlock> AffectedBlocks
    {
      // The getter returns the inner List itself, so a caller can change the event data through
      // it.
      [DebuggerStepThrough]
      get { return this.affectedBlocks; }
    }
  }
}
