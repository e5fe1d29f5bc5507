using System;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes the interface for a collection of <see cref="IBlock" />s which provides events to inform about changes of its <see cref="IBlock" />s.<br/>
  /// </summary>
  /// <remarks>Note: The blockcollection does not provide any events about adding and removing blocks.</remarks>
  public interface IBlockCollectionEvents
  {
    /// <summary>Occurs when the a <see cref="IBlock" /> of the collection has been moved.</summary>
    event EventHandler<BlocksMovedEventArgs> BlocksMoved;
  }
}
