/*
 * Keeps an ordered list of blocks that can be reordered, inserted into, removed from, and written
 * to or rebuilt from a serialization node. The list members other than Read take syncRoot, so list
 * changes from different threads are serialized. Moves raise BlocksMoved while that lock is still
 * held, so handlers run inside it. Read resolves stored ids through the component passed to the
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Ordered list of blocks, shared through COM, with moves reported via BlocksMoved. Reads and
  /// edits lock syncRoot, but Read does not take the lock.
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof (IBlockCollection))]
  [ClassInterface(ClassInterfaceType.None)]
  public sealed class BlockCollection : MarshalByRefObject, ICoreBlockCollection, IBlockCollection, IBlockCollectionEvents, IEnumerable, ICoreSerialize
  {
    /// <summary>
    /// Order is meaningful: a block is placed before its follower, and a null follower means the
    /// end of the list.
    /// </summary>
    private List<IBlock> blockList = new List<IBlock>();
    private readonly ICoreSystemConfigurationComponent component;
    private readonly object syncRoot = new object();

    public BlockCollection()
    {
    }

    public BlockCollection(ICoreSystemConfigurationComponent component)
    {
      this.component = component;
    }

    public void MoveBlock(IBlock block, IBlock follower)
    {
      lock (this.syncRoot)
      {
        // Nothing happens when the follower is given but not in the list, when block is null, or
        // when block would be placed before itself.
        if (!this.blockList.Contains(follower) && follower != null || block == null || block == follower)
          return;
        // Removing first means IndexOf below sees the list without the block. Example: in [A,B,C],
        // moving C before A removes C to give [A,B]; IndexOf(A) is then 0, so the result is
        // [C,A,B].
        this.blockList.Remove(block);
        if (follower == null)
          this.blockList.Add(block);
        else
          this.blockList.Insert(this.blockList.IndexOf(follower), block);
        List<IBlock> movedBlocks = new List<IBlock>(1);
        movedBlocks.Add(block);
        // Handlers receive a list holding only the moved block.
        this.OnBlocksMoved((IList<IBlock>) movedBlocks);
      }
    }

    public void MoveBlocks(IEnumerable<IBlock> blocks, IBlock follower)
    {
      lock (this.syncRoot)
      {
        if (blocks == null)
          throw new ArgumentNullException(nameof (blocks));
        if (!this.blockList.Contains(follower) && follower != null)
          return;
        // Each block goes directly before the follower in turn, which keeps the given order.
        // Example: in [A,B,C,D], moving [C,D] before A gives [C,A,B,D] and then [C,D,A,B]. A block
        // equal to the follower is skipped.
        IEnumerator<IBlock> enumerator = blocks.GetEnumerator();
        List<IBlock> movedBlocks = new List<IBlock>();
        while (enumerator.MoveNext())
        {
          IBlock current = enumerator.Current;
          if (current == follower)
            continue;
          this.blockList.Remove(current);
          if (follower == null)
            this.blockList.Add(current);
          else
            this.blockList.Insert(this.blockList.IndexOf(follower), current);
          movedBlocks.Add(current);
        }
        // Raised once for the whole call, even when no block was moved.
        this.OnBlocksMoved((IList<IBlock>) movedBlocks);
      }
    }

    public bool Contains(IBlock item)
    {
      lock (this.syncRoot)
        return this.blockList.Contains(item);
    }

    public int Count
    {
      get
      {
        lock (this.syncRoot)
          return this.blockList.Count;
      }
    }

    public IBlock this[int index]
    {
      get
      {
        lock (this.syncRoot)
          return this.blockList[index];
      }
    }

    public void InsertBlock(IBlock block, IBlock follower)
    {
      lock (this.syncRoot)
      {
        // An unknown or null follower appends the block instead of failing.
        if (follower == null || !this.blockList.Contains(follower))
        {
          this.blockList.Add(block);
        }
        else
        {
          if (!this.blockList.Contains(follower))
            return;
          this.blockList.Insert(this.blockList.IndexOf(follower), block);
        }
      }
    }

    public bool Remove(IBlock item)
    {
      lock (this.syncRoot)
        return this.blockList.Remove(item);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      lock (this.syncRoot)
        return (IEnumerator) this.blockList.GetEnumerator();
    }

    public event EventHandler<BlocksMovedEventArgs> BlocksMoved;

    private void OnBlocksMoved(IList<IBlock> movedBlocks)
    {
      if (this.BlocksMoved == null)
        return;
      BlocksMovedEventArgs e = new BlocksMovedEventArgs(movedBlocks);
      this.BlocksMoved((object) this, e);
    }

    public void Read(ICoreSerializeNode node)
    {
      // Cleared before the empty check, so a node without children leaves an empty collection.
      this.blockList.Clear();
      if (node.Nodes.Count <= 0)
        return;
      // Reads the children of the first child node, the shape Write produces; ids the component
      // cannot resolve are dropped.
      foreach (ICoreSerializeNode node1 in (IEnumerable<ICoreSerializeNode>) node.Nodes.Item(0).Nodes)
      {
        IBlock block = this.component.GetBlock(node1.Attributes.Item((object) "id").Value.ToString());
        if (block != null)
          this.blockList.Add(block);
      }
    }

    public void Write(ICoreSerializeNode node)
    {
      // Produces a Blocks node with one Block child per entry, in list order, each carrying the
      // block id.
      ICoreSerializeNode node1 = node.Nodes.Create("Blocks");
      lock (this.syncRoot)
      {
        foreach (IBlock block in this.blockList)
          node1.Nodes.Create("Block").Attributes.Create("id").Value = block.Id;
      }
    }
  }
}
