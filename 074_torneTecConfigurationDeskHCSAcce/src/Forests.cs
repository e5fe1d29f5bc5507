/*
 * Presents host core server data as forests of nodes that a forest base class can walk through
 * Children and IsLeaf. ISubBlockForest walks blocks, their sub blocks and their inner and outer
 * ports, and it signals changes when the system configuration it is connected to raises block or
 * tree events. ITreeItemForest walks tree items starting from either the tree roots of a
 * configuration component or a platform manager's device list, and it recomputes its top nodes
 * when trees change or a new device appears. IWorkingNodeForest walks working nodes into their
 * elements. Event subscriptions made by the factory methods are removed when the forest is
 * disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;

using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;


namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  /// <summary>
  /// Forest of blocks and sub blocks whose children are filtered sub blocks followed by the enabled
  /// kinds of ports.
  /// </summary>
  public class ISubBlockForest<T> : StoreTopNodesEnumerableForestBase<T>
  {
    /// <summary>
    /// Holds the configuration only while the change handlers are attached to it; the connect
    /// functor sets it and the unconnect functor clears it.
    /// </summary>
    private ISystemConfiguration m_SystemConfiguration = null;

    /// <summary>
    /// If not <code>null</code>
    /// then only sub blocks of this component are used as top nodes.
    /// </summary>
    private ISystemConfigurationComponent m_SystemConfigurationComponent = null;

    private ExposedObjectsManager<T> m_ExposedObjectsManager = null;

    private bool m_onlyMainBlock = false;

    private bool m_WithITreeItemBlocks = false;

    /// <summary>
    /// Both port kinds are shown by default; when exactly one is enabled, sub-block lists are
    /// filtered to branches that contain that kind.
    /// </summary>
    private bool m_InnerPorts = true;
    private bool m_OuterPorts = true;

    public ExposedObjectsManager<T> ExposedObjectsManager
    {
      get { return m_ExposedObjectsManager; }
      set
      {
        // A null value is replaced with a new manager, so the property never returns null.
        m_ExposedObjectsManager = value;
        if (m_ExposedObjectsManager == null)
          m_ExposedObjectsManager = new ExposedObjectsManager<T>();
      }
    }

    public bool OnlyMainBlock
    {
      get { return m_onlyMainBlock; }
      set { m_onlyMainBlock = value; }
    }

    public bool WithITreeItemBlocks
    {
      get { return m_WithITreeItemBlocks; }
      set { m_WithITreeItemBlocks = value; }
    }

    public bool InnerPorts
    {
      get { return m_InnerPorts; }
      set { m_InnerPorts = value; }
    }

    public bool OuterPorts
    {
      get { return m_OuterPorts; }
      set { m_OuterPorts = value; }
    }

    public ISubBlockForest()
      : this(new ExposedObjectsManager<T>())
    {
    }

    public ISubBlockForest(ISystemConfigurationComponent sCC, ISystemConfiguration sysConf)
        : this(new ExposedObjectsManager<T>(), sCC, sysConf)
    {
    }

    public ISubBlockForest(ExposedObjectsManager<T> eOM)
    {
      ExposedObjectsManager = eOM;

      // The configuration is read from the data model at connect time, and TreesChanged is not
      // subscribed, so this forest's top nodes do not follow tree changes on their own.
      ChangedWrapper.ConnectFunctor =
        delegate
        {
          // Connect and unconnect lock the instance so the stored configuration and its
          // subscriptions change together.
          lock (this)
          {
            m_SystemConfiguration = DataModel.RelevantSingleSystemConfiguration;
            if (m_SystemConfiguration != null)
            {
              m_SystemConfiguration.BlockChanged += ElementChanged;
              m_SystemConfiguration.ConfigurationElementsChanged += ElementChanged;
            }
          }
        };
      ChangedWrapper.UnConnectFunctor =
        delegate
        {
          lock (this)
          {
            if (m_SystemConfiguration != null)
            {
               m_SystemConfiguration.BlockChanged -= ElementChanged;
               m_SystemConfiguration.ConfigurationElementsChanged -= ElementChanged;
            }
            m_SystemConfiguration = null;
          }
        };
    }

    /// <summary>
    /// Uses the given component and configuration, and it also listens to TreesChanged so the top
    /// nodes are rebuilt when the component's trees change.
    /// </summary>
    public ISubBlockForest(ExposedObjectsManager<T> eOM, ISystemConfigurationComponent sCC, ISystemConfiguration sysConf)
    {
      m_SystemConfigurationComponent = sCC;
      ExposedObjectsManager = eOM;

      ChangedWrapper.ConnectFunctor =
        delegate
        {
          lock (this)
          {
            m_SystemConfiguration = sysConf;
            if (m_SystemConfiguration != null)
            {
              m_SystemConfiguration.TreesChanged += TreesChanged;
              m_SystemConfiguration.BlockChanged += ElementChanged;
              m_SystemConfiguration.ConfigurationElementsChanged += ElementChanged;
            }
          }
        };
      ChangedWrapper.UnConnectFunctor =
        delegate
        {
          lock (this)
          {
            if (m_SystemConfiguration != null)
            {
              m_SystemConfiguration.TreesChanged -= TreesChanged;
              m_SystemConfiguration.BlockChanged -= ElementChanged;
              m_SystemConfiguration.ConfigurationElementsChanged -= ElementChanged;
            }
            m_SystemConfiguration = null;
          }
        };
    }

    /// <summary>
    /// Call this after construction to route expose and unexpose calls to the block handlers and to
    /// unexpose every object when the forest is disposed.
    /// </summary>
    public void RegisterWithExposedManager()
    {
      if (ExposedObjectsManager == null)
        return;

      ExposedObjectsManager.ExposeFunctor = RegisterWithBlockEvents;
      ExposedObjectsManager.UnExposeFunctor = UnregisterWithBlockEvents;
      DisposeEvent += UnExposeAll;
    }

    /// <summary>
    /// Decides whether a sub block stays visible when exactly one port kind is shown. Blocks and
    /// non-sub-block items are always kept, and a sub block is kept if it has that kind of port
    /// itself or if any sub block below it does. For example, with only InnerPorts on, a sub block
    /// without inner ports whose child has two inner ports is kept.
    /// </summary>
    private bool SubBlockIsInTree(T t)
    {
      if (t == null)
        return false;
      if (t is IBlock)
        return true;

      // When both port kinds are on or both are off, no filtering is needed.
      if (InnerPorts == OuterPorts)
        return true;

      ISubBlock sub = t as ISubBlock;
      if (sub == null)
        return true;

      if (InnerPorts)
      {
        ICollection ip = sub.InnerPorts;
        if (ip != null && ip.Count > 0)
          return true;
      }

      if (OuterPorts)
      {
        ICollection op = sub.OuterPorts;
        if (op != null && op.Count > 0)
          return true;
      }

      // Recurses depth first and stops at the first descendant that qualifies.
      ICollection subs = sub.SubBlocks;
      if (subs != null)
      {
        foreach (object o in subs)
        {
          if (SubBlockIsInTree((T)o))
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Children are built from up to three parts: the sub blocks (or, with WithITreeItemBlocks, a
    /// tree item's existing blocks), then the inner ports, then the outer ports.
    /// </summary>
    public override IEnumerable<T> Children(T t)
    {
      ISubBlock subB = t as ISubBlock;
      if (subB == null && !WithITreeItemBlocks)
        return new EmptyEnumerable<T>();

      // The node is exposed before any children are collected, even if it ends up with none.
      ExposedObjectsManager.Expose(t);

      List<IEnumerable<T>> enums = new List<IEnumerable<T>>();
      IEnumerable<T> ti = null;

      if (WithITreeItemBlocks)
      {
        ITreeItem tI = t as ITreeItem;
        if (tI != null && subB == null)
        {
          // Any exception from reading the existing blocks is discarded; ti then stays null and
          // the tree item has no children.
          try
          {
            ti = WrapTypelessEnumerable<T>.Create(tI.ExistingBlocks);
          }
          catch (Exception) { }
        }
      }
      if (subB != null && (!OnlyMainBlock))
        ti = WrapTypelessEnumerable<T>.Create(subB.SubBlocks);
      // Ports are only added when a block list exists, so with OnlyMainBlock set a sub block gets
      // neither sub blocks nor ports.
      if (ti != null)
      {
        if (InnerPorts != OuterPorts)
          ti = new FilterEnumerable<T>(ti, SubBlockIsInTree);
        enums.Add(ti);

        if ((InnerPorts || OuterPorts) && subB != null)
        {
          if (InnerPorts)
            enums.Add(WrapTypelessEnumerable<T>.Create(subB.InnerPorts));
          if (OuterPorts)
            enums.Add(WrapTypelessEnumerable<T>.Create(subB.OuterPorts));
        }
      }

      // The parts are concatenated in the order they were added; an empty list gives an empty
      // sequence.
      ti = JoinEnumerables<T>.Create(enums);

      return ti;
    }

    public override bool IsLeaf(T t)
    {
      // Works by building the children and checking for a first element, so it also exposes the
      // node as Children does.
      return !Children(t).GetEnumerator().MoveNext();
    }

    #region Managing the event

    /// <summary>
    /// This method is called when blocks are added or removed.
    /// </summary>
    /// <param name="Sender">The configuration that or which one blocks were added or removed</param>
    /// <param name="e">The information which blocks were added or removed</param>
    public void TreesChanged(System.Object Sender, TreesChangedEventArgs e)
    {
      if (e == null)
        return;
      // Only events for the component this forest was built for are handled; with no stored
      // component nothing matches.
      ISystemConfigurationComponent sCC = e.Component;
      if (sCC != null && m_SystemConfigurationComponent == sCC)
      {
        List<object> enumerables = new List<object>();
        foreach (object o in sCC.TreeRoots)
        {
          ITreeItem titem = o as ITreeItem;
          // Only tree items that belong to the ConfigurationDesk component contribute their
          // existing blocks as top nodes.
          if (titem != null && titem.Component == ComponentType.ConfigurationDesk)
          {
            enumerables.AddRange(WrapTypelessEnumerable<object>.Create(titem.ExistingBlocks));
          }
        }
        // The top nodes are replaced first, so listeners that are notified next see the new roots.
        SetTopNodes(enumerables);
        RaiseEvent(null);
      }
    }

    #endregion Managing the event

    #region Managing Event

    public virtual void ElementChanged(System.Object sender, EventArgs e)
    {
      // The event's sender is treated as a node of type T and marked as the parent whose children
      // changed.
      SimpleForestChangedEventArgs<T> Ae = new SimpleForestChangedEventArgs<T>();
      ExtendedDictionaryBiDir<T, Boolean> changedChildrenOfParent = new ExtendedDictionaryBiDir<T, Boolean>();
      changedChildrenOfParent[(T)sender] = true;
      Ae.SetChildrenChanged(changedChildrenOfParent);
      RaiseEvent(Ae);
    }

    #endregion Managing Event

    #region Managing ManagedObject

    public void RegisterWithBlockEvents(T t)
    {
    }

    public void UnregisterWithBlockEvents(T t)
    {
    }

    public void UnExposeAll(DisposableBase dB, EventArgs e)
    {
      ExposedObjectsManager.UnExposeAll();
    }

    #endregion Managing ManagedObject
  }

  /// <summary>
  /// Forest of tree items whose children are their sub tree items.
  /// </summary>
  class ITreeItemForest<T> : StoreTopNodesEnumerableForestBase<T>
  {
    private ISystemConfigurationComponent m_SystemConfigurationComponent = null;

    /// <summary>
    /// Calculate top-nodes, that is, the trees of the system configuration
    /// component.
    /// </summary>
    /// <param name="sC">The system configuration component</param>
    /// <returns>The trees of the system configuration component</returns>
    public static IEnumerable<T> CalculateTopNodes(ISystemConfigurationComponent sC)
    {
      // An empty sequence rather than null is returned when the component or its roots are
      // missing; null roots are skipped.
      IEnumerable<T> topNodes = new EmptyEnumerable<T>();
      if (sC != null && sC.TreeRoots != null)
      {
        List<T> list = new List<T>();
        foreach (object o in sC.TreeRoots)
        {
          if (o != null)
            list.Add((T)o);
        }
        topNodes = list;
      }

      return topNodes;
    }

    public static ITreeItemForest<T> SystemConfigurationComponentHierarchy(ISystemConfigurationComponent sC, ISystemConfiguration sysConf)
    {
      ITreeItemForest<T> forest = new ITreeItemForest<T>(sC);
      // The subscription is removed again when the forest is disposed.
      sysConf.TreesChanged += forest.sysConf_TreesChanged;
      forest.DisposeEvent +=
        delegate
        {
          sysConf.TreesChanged -= forest.sysConf_TreesChanged;
        };
      return forest;
    }

    public void sysConf_TreesChanged(object sender, TreesChangedEventArgs e)
    {
      // Listeners are notified once here and again after the top nodes have been recalculated.
      RaiseEvent(null);
      RecalculateTopNodes(sender, e);
    }

    public static ITreeItemForest<T> CurrentDeviceHierarchy(IPlatformManager pM)
    {
      return new ITreeItemForest<T>(CalculateTopNodes(pM));
    }

    public static ITreeItemForest<T> PlatformManagerDeviceHierarchy(IPlatformManager pM)
    {
      ITreeItemForest<T> f = CurrentDeviceHierarchy(pM);

      // The handler captures the forest and the manager, so each new device rebuilds the top nodes
      // from the full device list.
      EventHandler fct =
        delegate(System.Object sender, System.EventArgs e)
        {
          f.TopNodes = CalculateTopNodes(pM);
          f.RaiseEvent(null);
        };

      pM.OnNewDevice += fct;
      f.DisposeEvent +=
        delegate
        {
          pM.OnNewDevice -= fct;
        };

      return f;
    }

    public static IEnumerable<T> CalculateTopNodes(IPlatformManager pM)
    {
      // Unlike the component overload, this one returns null when no manager is given.
      IEnumerable<T> topNodes = null;

      if (pM != null)
      {
        List<T> list = new List<T>();
        foreach (IDeviceHandle dHandle in pM.DeviceList)
        {
          // Each device handle is cast to T through object.
          list.Add((T)(object)dHandle);
        }
        topNodes = list;
      }
      return topNodes;
    }

    public ITreeItemForest()
    {
    }

    public ITreeItemForest(IEnumerable<T> topNodes)
      : base(topNodes)
    {
    }

    /// <summary>
    /// The trees of the system configuration component are used
    /// as top nodes.
    /// </summary>
    /// <param name="sC">A system configuration component</param>
    public ITreeItemForest(ISystemConfigurationComponent sC)
    {
      m_SystemConfigurationComponent = sC;
      TopNodes = CalculateTopNodes(m_SystemConfigurationComponent);
    }

    public override IEnumerable<T> Children(T t)
    {
      ITreeItem treeItem = t as ITreeItem;
      if (treeItem == null)
        return new EmptyEnumerable<T>();
      return WrapTypelessEnumerable<T>.Create(treeItem.SubTreeItems);
    }

    public override bool IsLeaf(T t)
    {
      ITreeItem treeItem = t as ITreeItem;
      if (treeItem == null)
        return true;
      ICollection subIt = treeItem.SubTreeItems;
      // A tree item with a null sub-item collection counts as a leaf.
      if (subIt == null)
        return true;
      return (!subIt.GetEnumerator().MoveNext());
    }

    /// <summary>
    /// Recalculates the top nodes from the system configuration component.
    /// </summary>
    public void RecalculateTopNodes(System.Object sender, EventArgs e)
    {
      // The top nodes are recomputed from the stored component whatever the event's sender is.
      TopNodes = CalculateTopNodes(m_SystemConfigurationComponent);
      RaiseEvent(null);
    }
  }

  /// <summary>
  /// Forest of working nodes whose children are the elements each node enumerates.
  /// </summary>
  public class IWorkingNodeForest<T> : StoreTopNodesEnumerableForestBase<T>
  {
    public IWorkingNodeForest()
    {
    }

    public IWorkingNodeForest(IEnumerable<T> topNodes)
      : base(topNodes)
    {
    }

    public override IEnumerable<T> Children(T t)
    {
      IWorkingNode workNode = t as IWorkingNode;
      if (workNode == null)
        return new EmptyEnumerable<T>();
      // The working node itself is wrapped as the enumerable of its children.
      return WrapTypelessEnumerable<T>.Create(workNode);
    }

    public override bool IsLeaf(T t)
    {
      IWorkingNode workNode = t as IWorkingNode;
      if (workNode == null)
        return true;
      // The node is treated as a sequence of working elements and is a leaf when that sequence
      // yields nothing.
      return (!((IEnumerable<IWorkingElement>)workNode).GetEnumerator().MoveNext());
    }
  }
}
