/*
 * Yields an enable flag: false for a tree item with one or more existing blocks, and true for a
 * tree item without blocks and for any object that is not a tree item.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  public class EnableITreeItemFunctor<T> : FunctorBase<T>, IFunctor<T, Object>
  {
    public EnableITreeItemFunctor(SimpleProperty<T, Object> sP): base(sP)
    {
    }
    public Object Apply(T t)
    {
      Expose(t);
      ITreeItem tI = t as ITreeItem;
      if (tI != null)
      {
        int cnt = tI.ExistingBlocks.Count;
        if (cnt > 0)
          return false;
      }
      return true;
    }
  }
}
