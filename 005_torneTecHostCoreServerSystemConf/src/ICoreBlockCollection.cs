namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes the interface for a collection of <see cref="IBlock">blocks</see>.
  /// </summary>
  public interface ICoreBlockCollection : IBlockCollection, IBlockCollectionEvents
  {
    /// <summary>
    /// Inserts the specified block behind to the specified <paramref name="follower"/>.
    /// </summary>
    /// <param name="block">The block to insert.</param>
    /// <param name="follower">The following block.</param>
    void InsertBlock(IBlock block, IBlock follower);

    /// <summary>
    /// Removes the specified block from the arrangement.
    /// </summary>
    /// <param name="item">The block to remove.</param>
    bool Remove(IBlock item);

    /// <summary>
    /// Gets the block with the given index.
    /// </summary>
    IBlock this[int index] { get; }
  }
}
