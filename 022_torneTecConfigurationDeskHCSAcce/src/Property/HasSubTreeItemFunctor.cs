/*
 * Yields a three-way answer for tree items: true when SubTreeItems holds one or more entries,
 * false when it is empty or null, and null for any object that is not a tree item.
 */
using System;

using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  public class HasSubTreeItemFunctor<T> : FunctorBase<T>, IFunctor<T, Object>
  {
    public HasSubTreeItemFunctor(SimpleProperty<T, Object> sP) : base(sP)
    {
    }
    public Object Apply(T t)
    {
      Expose(t);
      ITreeItem tI = t as ITreeItem;
      if (tI != null)
      {
        if (tI.SubTreeItems != null && tI.SubTreeItems.Count > 0)
          return true;
        return false;
      }
      return null;
    }
  }
}
