using System;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  /// <summary>
  /// Provides the 'Traceable' state of blocks, tree items and channel requests.
  /// 
  /// <para>For a block, the state is derived from its block state. For an 'IOChannel'
  /// tree item or a channel request, it tells whether a hardware mapping exists.
  /// For a tree item with exactly one existing block, the state of that block is used.</para>
  /// </summary>
  internal class TraceableFunctor<T> : FunctorBase<T>, IFunctor<T, object>
  {
    /// <summary>
    /// Constructor. Invokes FunctorBase.
    /// </summary>
    public TraceableFunctor(SimpleProperty<T, object> sP)
      : base(sP)
    {
    }

    /// <summary>
    /// Implements 'IFunctor'. Provides true, false, "error" or null as the
    /// traceable state of 't'.
    /// </summary>
    public object Apply(T t)
    {
      // Null is checked before Expose, which is never called with null.
      if (t == null)
      {
        return null;
      }
      Expose(t);
      IBlock block = t as IBlock;
      if (block != null)
      {
        BlockState state = block.BlockState;
        // Both flags together give "error"; the semaphore alone gives true; a conflict alone gives
        // false; neither gives null.
        if ((state & BlockState.SemaphoreIsTaken) != 0 &&
              (state & BlockState.KernelAssociationConflict) != 0)
        {
          return "error";
        }
        else if ((state & BlockState.SemaphoreIsTaken) != 0)
        {
          return true;
        }
        else if ((state & BlockState.KernelAssociationConflict) != 0)
        {
          return false;
        }
        return null;
      }

      ITreeItem treeItem = t as ITreeItem;
      if (treeItem != null)
      {

        string itemName = treeItem.TreeItemType;
        // For a channel, traceable means that a hardware mapping exists for the tree item.
        if (itemName != null && itemName == "IOChannel")
        {
          ISystemConfiguration config = DataModel.RelevantSingleSystemConfiguration;
          // With no current configuration the state is unknown, so null rather than false.
          if (config == null)
          {
            return null;
          }
          return (config.HwResourceManagement.GetMappedRequest(treeItem) != null);
        }
        // Only items that can no longer create a block and hold exactly one block take that
        // block's state; a block that cannot be cast to T throws.
        if (!treeItem.IsBlockCreatable() &&
            treeItem.ExistingBlocks != null &&
            treeItem.ExistingBlocks.Count == 1)
        {
          // indirect link to C block like model access
          return Apply((T)treeItem.ExistingBlocks[0]);
        }
        return null;
      }

      IChannelRequest req = t as IChannelRequest;
      if (req != null)
      {
        ISystemConfiguration config = DataModel.RelevantSingleSystemConfiguration;
        if (config == null)
        {
          return null;
        }
        // For a request, traceable means that a channel is mapped to it.
        return (config.HwResourceManagement.GetMappedChannel(req) != null);
      }

      return null;
    }

    /// <summary>
    /// Methods for case writing is possible. Not used in this case.
    /// </summary>
    public bool SetValue(Pair<T, object> p)
    {
      return false;
    }

    /// <summary>
    /// Method for the case writing is possible. Not used in this case.
    /// </summary>
    public bool CanSetValue(T t, object v)
    {
      return false;
    }

    /// <summary>
    /// Returns the unchangeable type.
    /// </summary>
    public IType ValueType(T t)
    {
      return ITypeServicePoint.unchangeableType;
    }


    /// <summary>
    /// Raises a data changed event when configuration elements change.
    /// </summary>
    public void ConfigurationElementsChangedEventHandler(object sender, ConfigurationElementsChangedEventArgs e)
    {
      // The null arguments mark the change for all elements, since the event does not tell which
      // ones are affected.
      RaiseEvent(null);
    }
  }
}
