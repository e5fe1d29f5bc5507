namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that a block has been moved.
  /// </summary>
  [Serializable]
  public class BlocksMovedEventArgs : EventArgs
  {
    private readonly IList<IBlock> movedBlocks;

    /// <summary>
    /// Initializes a new instance of the <see cref="BlocksMovedEventArgs"/> class.
    /// </summary>
    /// <param name="movedBlocks">The list of moved blocks.</param>
    public BlocksMovedEventArgs(IList<IBlock> movedBlocks)
    {
      // The list is kept by reference and exposed only as IEnumerable, which hides its IList
      // members without copying it.
      this.movedBlocks = movedBlocks;
    }

    /// <summary>
    /// Gets the list of moved blocks.
    /// </summary>
    /// <value>List of moved blocks.</value>
    public IEnumerable<IBlock> MovedBlocks
    {
      get { return this.movedBlocks; }
    }
  }
}
