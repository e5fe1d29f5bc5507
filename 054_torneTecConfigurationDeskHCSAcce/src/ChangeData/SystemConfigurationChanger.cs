/*
 * Provides the editing operations a user interface applies to a system configuration: linking
 * ports, instantiating tree items as blocks, adding elements to and removing them from working
 * views (arrangements), handling drops, deleting items, and gathering, assigning and releasing
 * hardware channel requests. Inputs mostly arrive as untyped object enumerables and are sorted by
 * interface casts, so one object can take several branches. Many static operations first check the
 * shared Implementor and, when it is set, forward to its virtual ...Method counterpart; otherwise
 * they run the default logic here. The ...Method members call back into the static versions. The
 * menu helpers wrap the Can... checks and actions in GeneralMenuItem callbacks.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using LinkState = torneTec.HostCoreServer.SystemConfiguration.LinkState;
using Enumerable = torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using System.Collections.Generic;


namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
  /// <summary>
  /// Static entry points plus overridable instance hooks; one instance, installed as Implementor,
  /// can replace the default behaviour of the methods that check for it.
  /// </summary>
  public class SystemConfigurationChanger : DisposableBase
  {
    /// <summary>
    /// Process-wide replacement target read by the static methods; null means the default logic in
    /// this class runs.
    /// </summary>
    static SystemConfigurationChanger m_Implementor;

    /// <summary>
    /// While set, a static method that checks Implementor calls Implementor's ...Method, whose base
    /// version calls that static method again. An installed subclass must therefore override every
    /// ...Method reachable this way, or the two calls keep dispatching to each other.
    /// </summary>
    public static SystemConfigurationChanger Implementor
    {
      get { return m_Implementor; }
      set { m_Implementor = value; }
    }

    /// <summary>
    /// Looks up the arrangement whose name equals DataModel.TemporaryWorkingViewName in the
    /// relevant single configuration; the result is whatever that lookup returns when no such
    /// arrangement exists.
    /// </summary>
    public static IArrangement GetTemporaryWorkingView()
    {
      return DataModel.RelevantSingleSystemConfiguration.GetArrangementByName(DataModel.TemporaryWorkingViewName);
    }

    /// <summary>
    /// Checks every port of the block, including ports of nested sub-blocks, against the
    /// arrangement's Ports; a null argument gives false, and a block tree with no ports at all
    /// gives true.
    /// </summary>
    public static bool AllPortsInWorkingView(IArrangement arr, ISubBlock block)
    {
      if (arr == null || null == block)
      {
        return false;
      }

      // Stops at the first port the arrangement lacks, so the remaining ports are not looked at.
      foreach (var eachPort in GetPortsOfBlock(block))
      {
        if (!arr.Ports.Contains(eachPort))
        {
          return false;
        }
      }
      return true;
    }


    /// <summary>
    /// Collects ports depth-first: the block's inner ports, then its outer ports, then for each
    /// sub-block its own inner, outer and nested ports in turn. Duplicates are not removed, and a
    /// null block yields null rather than an empty list.
    /// </summary>
    public static ICollection<IPort> GetPortsOfBlock(ISubBlock b)
    {
      if (null == b)
      {
        return null;
      }
      var ret = new List<IPort>();

      ret.AddRange(Enumerable.WrapTypelessEnumerable<IPort>.Create(b.InnerPorts));
      ret.AddRange(Enumerable.WrapTypelessEnumerable<IPort>.Create(b.OuterPorts));
      // A null SubBlocks collection is treated as a leaf; the recursive call never receives null
      // because each element is a sub-block taken from this collection.
      if (null != b.SubBlocks)
      {
        foreach (ISubBlock eachSubBlock in b.SubBlocks)
        {
          ret.AddRange(GetPortsOfBlock(eachSubBlock));
        }
      }

      return ret;
    }

    /// <summary>
    /// Convenience form with no link being replaced; the check then treats the pair as a new link.
    /// </summary>
    public static Bool3 ExtractPortsToLink(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, object port1, object port2)
    {
      return ExtractPortsToLink(sC, out outerPort, out innerPort, port1, port2, null);
    }

    /// <summary>
    /// Returns a three-valued verdict for linking two ports: false when either object is not an
    /// IPort or the configuration reports the pair incompatible, true when the link already exists,
    /// and unknown for any other link state. The out parameters receive the two ports, normalised
    /// so that innerPort is the inner one.
    /// </summary>
    public static Bool3 ExtractPortsToLink(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, object port1, object port2, object replacedLink)
    {
      if (null != Implementor)
      {
        // The Implementor path passes no replacedLink, so its verdict covers only the two ports.
        return Implementor.ExtractPortsToLinkMethod(sC, out outerPort, out innerPort, port1, port2);
      }
      // port1 is taken as inner and port2 as outer by default; the swap below corrects this only
      // when both are core ports.
      innerPort = port1 as IPort;
      outerPort = port2 as IPort;
      var replacedLinkAsLink = replacedLink as ILink;
      if (innerPort == null || outerPort == null)
        return new Bool3(false);
      var innerPortAsCorePort = innerPort as ICorePort;
      var outerPortAsCorePort = outerPort as ICorePort;
      if (innerPortAsCorePort != null && outerPortAsCorePort != null)
      {
        // Example: port1 is a core port with IsInnerPort false and port2 has IsInnerPort true, so
        // they are swapped and innerPort becomes port2. If both report the same side, or either is
        // not an ICorePort, the order given by the caller is kept.
        if (!innerPortAsCorePort.IsInnerPort && outerPortAsCorePort.IsInnerPort)
        {
          var dummyPort = innerPort;
          innerPort = outerPort;
          outerPort = dummyPort;
        }
      }

      // The configuration judges the normalised pair; passing replacedLink lets it evaluate the
      // combination as if that link were gone.
      LinkState state = sC.CheckPortCombination(outerPort, innerPort, replacedLinkAsLink).State;

      if (state == LinkState.Incompatible)
        return new Bool3(false);
      else if (state == LinkState.Existing)
        return new Bool3(true);
      else return new Bool3(Bool3.BoolValues.Unknown);
    }

    public virtual Bool3 ExtractPortsToLinkMethod(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, object port1, object port2)
    {
      return ExtractPortsToLink(sC, out outerPort, out innerPort, port1, port2);
    }

    /// <summary>
    /// Same casting and inner/outer normalisation as ExtractPortsToLink, but returns the raw
    /// LinkState instead of folding it into a Bool3; a non-port argument gives Incompatible without
    /// consulting the configuration.
    /// </summary>
    public static LinkState GetLinkState(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, object port1, object port2)
    {
      if (null != Implementor)
        return Implementor.GetLinkStateMethod(sC, out outerPort, out innerPort, port1, port2);
      innerPort = port1 as IPort;
      outerPort = port2 as IPort;
      if (innerPort == null || outerPort == null)
        return LinkState.Incompatible;
      var innerPortAsCorePort = innerPort as ICorePort;
      var outerPortAsCorePort = outerPort as ICorePort;
      if (innerPortAsCorePort != null && outerPortAsCorePort != null)
      {
        if (!innerPortAsCorePort.IsInnerPort && outerPortAsCorePort.IsInnerPort)
        {
          var dummyPort = innerPort;
          innerPort = outerPort;
          outerPort = dummyPort;
        }
      }

      // Uses the two-argument CheckPortCombination overload, so no replaced link is considered
      // here.
      return sC.CheckPortCombination(outerPort, innerPort);
    }

    public virtual LinkState GetLinkStateMethod(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, object port1, object port2)
    {
      return GetLinkState(sC, out outerPort, out innerPort, port1, port2);
    }

    /// <summary>
    /// Accepts a selection only if it has exactly two non-null elements. Examples: an empty
    /// selection, one element, a null first or second element, or three elements all give false
    /// with both out ports null; two ports go on to the pairwise check.
    /// </summary>
    public static Bool3 ExtractPortsToLink(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, IEnumerable<object> portEN)
    {
      if (Implementor != null)
        return Implementor.ExtractPortsToLinkMethod(sC, out outerPort, out innerPort, portEN);

      object p1 = null;
      object p2 = null;
      outerPort = null;
      innerPort = null;
      // Reads at most three elements; the third MoveNext exists only to reject selections larger
      // than two, so the enumerable is never fully walked.
      IEnumerator<object> eNRC = portEN.GetEnumerator();
      if (!eNRC.MoveNext())
        return new Bool3(false);
      p1 = eNRC.Current;
      if (p1 == null)
        return new Bool3(false);
      if (!eNRC.MoveNext())
        return new Bool3(false);
      p2 = eNRC.Current;
      if (p2 == null)
        return new Bool3(false);
      if (eNRC.MoveNext())
        return new Bool3(false);
      return ExtractPortsToLink(sC, out outerPort, out innerPort, p1, p2);
    }

    public virtual Bool3 ExtractPortsToLinkMethod(ISystemConfiguration sC, out IPort outerPort, out IPort innerPort, IEnumerable<object> portEN)
    {
      return ExtractPortsToLink(sC, out outerPort, out innerPort, portEN);
    }

    /// <summary>
    /// Creates the link only when the pairwise check is not false, so both an existing-link verdict
    /// (true) and an undecided one (unknown) go on to sC.CreateLink with the normalised ports; a
    /// rejected pair gives null.
    /// </summary>
    public static ILink CreateLink(ISystemConfiguration sC, object port1, object port2)
    {
      if (Implementor != null)
        return Implementor.CreateLinkMethod(sC, port1, port2);
      IPort outerPort, innerPort;
      if (ExtractPortsToLink(sC, out outerPort, out innerPort, port1, port2).IsFalse)
      {
        return null;
      }
      return sC.CreateLink(outerPort, innerPort);
    }

    public virtual ILink CreateLinkMethod(ISystemConfiguration sC, object port1, object port2)
    {
      return CreateLink(sC, port1, port2);
    }

    /// <summary>
    /// Selection form of CreateLink: the selection must hold exactly two non-null items; the
    /// working view argument is not used by the default logic.
    /// </summary>
    public static ILink CreateLink(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> set)
    {
      if (Implementor != null)
        return Implementor.CreateLinkMethod(sC, wV, set);
      IPort outerPort, innerPort;
      if (ExtractPortsToLink(sC, out outerPort, out innerPort, set).IsFalse)
      {
        return null;
      }
      return sC.CreateLink(outerPort, innerPort);
    }

    public virtual ILink CreateLinkMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> set)
    {
      return CreateLink(sC, wV, set);
    }

    /// <summary>
    /// Pure check with no side effects; the out ports are discarded and the working view does not
    /// affect the verdict.
    /// </summary>
    public static Bool3 CanCreateLink(ISystemConfiguration sC, IArrangement wV, object port1, object port2)
    {
      IPort outerPort, innerPort;
      return ExtractPortsToLink(sC, out outerPort, out innerPort, port1, port2);
    }

    /// <summary>
    /// Like CanCreateLink but hands replacedLink to the configuration check, so a pair that would
    /// clash only with the link being replaced can still pass.
    /// </summary>
    public static Bool3 CanReplaceLink(ISystemConfiguration sC, IArrangement wV, object port1, object port2, object replacedLink)
    {
      IPort outerPort, innerPort;
      return ExtractPortsToLink(sC, out outerPort, out innerPort, port1, port2, replacedLink);
    }

    public Bool3 CanCreateLinkMethod(ISystemConfiguration sC, IArrangement wV, object port1, object port2)
    {
      return CanCreateLink(sC, wV, port1, port2);
    }

    public static Bool3 CanCreateLink(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> set)
    {
      IPort outerPort, innerPort;
      return ExtractPortsToLink(sC, out outerPort, out innerPort, set);
    }

    public Bool3 CanCreateLinkMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> set)
    {
      return CanCreateLink(sC, wV, set);
    }

    /// <summary>
    /// Returns true for any input, so the menu item built by AddInstantiateBlocksMenuItem is always
    /// enabled.
    /// </summary>
    public static bool CanInstantiateBlocks(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN, IBlock follower)
    {
      return true;
    }

    public bool CanInstantiateBlocksMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN, IBlock follower)
    {
      return CanInstantiateBlocks(sC, wV, eN, follower);
    }

    /// <summary>
    /// Creates one block in the configuration for each ITreeItem that reports IsBlockCreatable, in
    /// enumeration order; other objects and non-creatable tree items are skipped. The created
    /// blocks are returned but are not added to any working view here.
    /// </summary>
    public static IEnumerable<IBlock> InstantiateBlocks(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN, IBlock follower)
    {
      if (Implementor != null)
      {
        return Implementor.InstantiateBlocksMethod(sC, wV, eN, follower);
      }
      var ret = new List<IBlock>();
      foreach (var eachObj in eN)
      {
        var eachTI = eachObj as ITreeItem;
        if (null != eachTI)
        {
          if (eachTI.IsBlockCreatable())
          {
            ret.Add(sC.CreateBlock(eachTI));
          }
        }
      }

      return ret;
    }

    public virtual IEnumerable<IBlock> InstantiateBlocksMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN, IBlock follower)
    {
      return InstantiateBlocks(sC, wV, eN, follower);
    }

    /// <summary>
    /// The four functors are stored and invoked each time the menu queries its enabled state or is
    /// clicked, so the current configuration, view, selection and follower are read at that moment
    /// rather than when the menu is built.
    /// </summary>
    public static void AddInstantiateBlocksMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IArrangement> wV, Functor<IReadSet<object>> set, Functor<IBlock> follower)
    {    
      // The first argument is a command identifier, the second ties the item to this class, and
      // dynEnv is passed through unchanged.
      GeneralMenuItem menuItem = new GeneralMenuItem("InstantiateBlocks", typeof(SystemConfigurationChanger).FullName, dynEnv);
      menuItem.Name = "dsInstantiateBlocks";
      menuItem.AccessibleName = menuItem.Name;
      menuItem.AccessibleDescription = "Instantiate Blocks";
      menuItem.EnabledFunctor = () => { return CanInstantiateBlocks(sC(), wV(), set(), follower()); };
      menuItem.Click += (object sender, System.EventArgs e) =>
      {
        InstantiateBlocks(sC(), wV(), set(), follower());
      };

      MenuHelper.AddMenuItem(menu, menuItem);
    }

    public void AddInstantiateBlocksMenuItemMethod(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IArrangement> wV, Functor<IReadSet<object>> set, Functor<IBlock> follower)
    {
      AddInstantiateBlocksMenuItem(menu, dynEnv, sC, wV, set, follower);
    }

    /// <summary>
    /// True as soon as the selection has one element of any type; the configuration and view are
    /// not consulted, so enablement does not guarantee that anything will be added.
    /// </summary>
    public static bool CanAddBlocksToWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN)
    {
      if (!eN.GetEnumerator().MoveNext())
      {
        return false;
      }
      return true;

    }

    public bool CanAddBlocksToWorkingViewMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN)
    {
      return CanAddBlocksToWorkingView(sC, wV, eN);
    }

    /// <summary>
    /// Requires at least one target view and at least one selected object; neither enumerable is
    /// checked for element types.
    /// </summary>
    public static bool CanAddBlocksToWorkingViews(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN)
    {
      if(!wV.GetEnumerator().MoveNext())
      {
        return false;
      }
      if (!eN.GetEnumerator().MoveNext())
      {
        return false;
      }
      return true;
    }

    public static bool CanAddBlocksToWorkingViewsMethod(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN)
    {
      return CanAddBlocksToWorkingViews(sC, wV, eN);
    }

    /// <summary>
    /// Adds only elements that are IBlock to the view, one at a time, and returns those same
    /// blocks; a null view gives an empty list and leaves the selection unenumerated.
    /// </summary>
    public static IEnumerable<IBlock> AddBlocksToWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN)
    {
      if (Implementor != null)
      {
        return Implementor.AddBlocksToWorkingViewMethod(sC, wV, eN);
      }

      var ret = new List<IBlock>();
      if (null != wV)
      {
        foreach (var eN1 in eN)
        {
          var eachAsBlock = eN1 as IBlock;
          if (null != eachAsBlock)
          {
            wV.Add(eachAsBlock);
            ret.Add(eachAsBlock);
          }
        }
      }
      return ret;
    }

    public virtual IEnumerable<IBlock> AddBlocksToWorkingViewMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN)
    {
      return AddBlocksToWorkingView(sC, wV, eN);
    }

    /// <summary>
    /// Runs AddBlocksToWorkingView once per element that is an IArrangement, passing the same
    /// selection each time, so the selection must be enumerable repeatedly; non-arrangement targets
    /// are ignored.
    /// </summary>
    public static void AddBlocksToWorkingViews(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN)
    {
      if (Implementor != null)
      {
        Implementor.AddBlocksToWorkingViewsMethod(sC, wV, eN);
        return;
      }

      foreach (var wV1 in wV)
      {
        var eachAsArrangement = wV1 as IArrangement;
        if (null != eachAsArrangement)
        {
          AddBlocksToWorkingView(sC, eachAsArrangement, eN);
        }
      }
    }

    public virtual void AddBlocksToWorkingViewsMethod(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN)
    {
      AddBlocksToWorkingViews(sC, wV, eN);
    }

    public static void AddAddBlocksToWorkingViewMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IArrangement> wV, Functor<IReadSet<object>> set)
    {
      GeneralMenuItem menuItem = new GeneralMenuItem("AddBlocks", typeof(SystemConfigurationChanger).FullName, dynEnv);
      menuItem.Name = "dsAddBlocks";
      menuItem.AccessibleName = menuItem.Name;
      menuItem.AccessibleDescription = "Add Blocks";
      // Enablement uses the single-view check while the click performs the single-view add, both
      // against the view returned by wV at that time.
      menuItem.EnabledFunctor = () => { return CanAddBlocksToWorkingView(sC(), wV(), set()); };
      menuItem.Click += (object sender, System.EventArgs e) =>
      {
        AddBlocksToWorkingView(sC(), wV(), set());
      };

      MenuHelper.AddMenuItem(menu, menuItem);
    }

    public void AddAddBlocksToWorkingViewMenuItemMethod(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IArrangement> wV, Functor<IReadSet<object>> set)
    {
      AddAddBlocksToWorkingViewMenuItem(menu, dynEnv, sC, wV, set);
    }

    public static void AddAddBlocksToWorkingViewsMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> wV, Functor<IReadSet<object>> set)
    {
      GeneralMenuItem menuItem = new GeneralMenuItem("AddBlocks", typeof(SystemConfigurationChanger).FullName, dynEnv);
      menuItem.Name = "dsAddBlocks";
      menuItem.AccessibleName = menuItem.Name;
      // Unlike the single-view item, this one uses the multi-view check and action; it shares the
      // name "dsAddBlocks" with the other item.
      menuItem.AccessibleDescription = "AddBlocks";
      menuItem.EnabledFunctor = () => { return CanAddBlocksToWorkingViews(sC(), wV(), set()); };
      menuItem.Click += (object sender, System.EventArgs e) =>
      {
        AddBlocksToWorkingViews(sC(), wV(), set());
      };

      MenuHelper.AddMenuItem(menu, menuItem);
    }

    public void AddAddBlocksToWorkingViewsMenuItemMethod(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> wV, Functor<IReadSet<object>> set)
    {
      AddAddBlocksToWorkingViewsMenuItem(menu, dynEnv, sC, wV, set);
    }

    /// <summary>
    /// Same test as CanAddBlocksToWorkingView: any non-empty selection enables the action.
    /// </summary>
    public static bool CanAddOrInstantiateBlocksToWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN)
    {
      if (!eN.GetEnumerator().MoveNext())
      {
        return false;
      }
      return true;

    }

    public bool CanAddOrInstantiateBlocksToWorkingViewMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN)
    {
      return CanAddOrInstantiateBlocksToWorkingView(sC, wV, eN);
    }

    public static bool CanAddOrInstantiateBlocksToWorkingViews(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN)
    {
      if (!wV.GetEnumerator().MoveNext())
      {
        return false;
      }
      if (!eN.GetEnumerator().MoveNext())
      {
        return false;
      }
      return true;
    }

    public bool CanAddOrInstantiateBlocksToWorkingViewsMethod(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN)
    {
      return CanAddOrInstantiateBlocksToWorkingViews(sC, wV, eN);
    }

    /// <summary>
    /// For each selected object: a creatable tree item becomes a new block; a non-creatable Node
    /// tree item contributes its instantiated sub-items plus its existing blocks; another
    /// non-creatable tree item reuses its block only when it has exactly one existing block; an
    /// ISubBlock is taken as is. Everything gathered is added to the configuration and to the view,
    /// returned, and, when a follower is given, each block is moved behind it.
    /// </summary>
    public static IEnumerable<object> AddOrInstantiateBlocksToWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN, IBlock follower)
    {
      if (Implementor != null)
      {
        return Implementor.AddOrInstantiateBlocksToWorkingViewMethod(sC, wV, eN, follower);
      }

      var ret = new List<object>();
      var elementsToAdd = new List<ISignalChainElement>();
      // Without both a view and a configuration nothing is gathered, so the method returns an
      // empty sequence and the follower loop has nothing to move.
      if (null != wV && null != sC)
      {
        foreach (var eachObject in eN)
        {
          // An object can be both a sub-block and a tree item; the tree-item handling below may
          // then replace the sub-block with a newly created or reused block.
          var eachAsBlock = eachObject as ISubBlock;
          var eachAsTreeItem = eachObject as ITreeItem;
          if (null != eachAsTreeItem)
          {
            if (eachAsTreeItem.IsBlockCreatable())
            {
              eachAsBlock = sC.CreateBlock(eachAsTreeItem);
            }
            else
            {
              // For a Node the item's own eachAsBlock stays as it was, so its content enters only
              // through the two AddRange calls.
              if (eachAsTreeItem.Component == ComponentType.Node)
              {
                elementsToAdd.AddRange(InstantiateSubTreeItems(sC, eachAsTreeItem));
                elementsToAdd.AddRange(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(
                  eachAsTreeItem.ExistingBlocks));
              }
              else if (null != eachAsTreeItem.ExistingBlocks && eachAsTreeItem.ExistingBlocks.Count == 1)
              {
                eachAsBlock = (ISubBlock)eachAsTreeItem.ExistingBlocks[0];
              }
            }
          }
          if (null != eachAsBlock)
          {
            elementsToAdd.Add(eachAsBlock);
          }
        }

        // The configuration receives the elements before the view does; elementsToAdd can include
        // blocks that are already part of the configuration, such as existing blocks of tree
        // items.
        sC.AddToConfiguration(Enumerable.WrapTypelessEnumerable<ISubBlock>.Create(elementsToAdd));
        wV.Add(elementsToAdd);
      }

      // The returned list holds the same element objects that were added, so callers can pass it
      // to another view without creating blocks again.
      ret.AddRange(new Enumerable.WrapTypelessEnumerable<object>(elementsToAdd));

      // move blocks to follower position
      if (null != follower)
      {
        // Each block is moved within the block collection of its own component; elements that are
        // not blocks keep their place. Blocks are moved in list order, each relative to the same
        // follower.
        foreach (var eachE in elementsToAdd)
        {
          var eachB = eachE as IBlock;
          if (null != eachB)
          {
            var eachColl = sC.GetBlockCollection(sC.GetComponent(eachB.Component));
            eachColl.MoveBlock(eachB, follower);
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// Walks the sub-tree depth-first and returns grandchildren before their parent. Example: a
    /// sub-item B with child C yields C's block first, then B's new block if B is creatable, or
    /// else B's existing blocks.
    /// </summary>
    public static IEnumerable<ISignalChainElement> InstantiateSubTreeItems(ISystemConfiguration sC, ITreeItem tI)
    {
      var retVal = new List<ISignalChainElement>();
      foreach (ITreeItem eachSubTI in tI.SubTreeItems)
      {
        if (eachSubTI.SubTreeItems.Count > 0)
        {
          retVal.AddRange(InstantiateSubTreeItems(sC, eachSubTI));
        }
        if (eachSubTI.IsBlockCreatable())
        {
          var newElement = sC.CreateBlock(eachSubTI);
          // A null result from CreateBlock is dropped so that callers never receive null elements.
          if (newElement != null)
          {
            retVal.Add(newElement);
          }
        }
        else
        {
          // A non-creatable sub-item contributes its existing blocks even after its children were
          // instantiated above.
          retVal.AddRange(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(eachSubTI.ExistingBlocks));
        }
      }
      return retVal;
    }

    public virtual IEnumerable<object> AddOrInstantiateBlocksToWorkingViewMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> eN, IBlock follower)
    {
      return AddOrInstantiateBlocksToWorkingView(sC, wV, eN, follower);
    }

    /// <summary>
    /// Chains the views: the first arrangement gets the original selection, and each later one gets
    /// the elements returned by the previous call. Example: with views V1 and V2 and one creatable
    /// tree item T, the block is created once for V1, and V2 then receives that same block instead
    /// of a second instance.
    /// </summary>
    public static void AddOrInstantiateBlocksToWorkingViews(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN, IBlock follower)
    {
      if (Implementor != null)
      {
        Implementor.AddOrInstantiateBlocksToWorkingViewsMethod(sC, wV, eN, follower);
        return;
      }

      IEnumerable<object> currentObjects = eN;
      foreach (var wV1 in wV)
      {
        var eachAsArrangement = wV1 as IArrangement;
        if (null != eachAsArrangement)
        {
          // If the elements returned by one view are not sub-blocks or tree items, later views do
          // not receive them, since the next call only picks those types.
          currentObjects = AddOrInstantiateBlocksToWorkingView(sC, eachAsArrangement, currentObjects, follower);
        }
      }
    }

    public virtual void AddOrInstantiateBlocksToWorkingViewsMethod(ISystemConfiguration sC, IEnumerable<object> wV, IEnumerable<object> eN, IBlock follower)
    {
      AddOrInstantiateBlocksToWorkingViews(sC, wV, eN, follower);
    }

    /// <summary>
    /// Removes blocks, links and ports from the view only; the configuration itself keeps them,
    /// unlike DeleteItems. A null argument makes this a no-op, and other object types are ignored.
    /// </summary>
    public static void RemoveItemsFromWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> items)
    {
      ICollection<ISignalChainElement> itemsToRemove = new List<ISignalChainElement>();

      // find out all blocks, links and ports
      if (null != items && null != sC && null != wV)
      {
        foreach (var eachItem in items)
        {
          var eachBlock = eachItem as IBlock;
          if (null != eachBlock)
          {
            itemsToRemove.Add(eachBlock);
            // A block is taken as a block only, so the link and port checks below apply only to
            // non-block items.
            continue;
          }

          var eachLink = eachItem as ILink;
          if (null != eachLink)
          {
            itemsToRemove.Add(eachLink);
          }

          var eachPort = eachItem as IPort;
          if (null != eachPort)
          {
            itemsToRemove.Add(eachPort);
          }
        }

        // handle the working copy itself
        wV.Remove(itemsToRemove);
      }
    }

    
    /// <summary>
    /// Removes each ILink from the view one call at a time; other items are ignored and the
    /// configuration is only checked for null.
    /// </summary>
    public static void RemoveLinksFromWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> links)
    {
      // handle the links
      if (null != links && null != sC && null != wV)
      {
        foreach (var eachItem in links)
        {
          var eachLink = eachItem as ILink;
          if (null != eachLink)
          {
            wV.Remove(eachLink);
          }
        }  
      }
    }

    /// <summary>
    /// Every element of blocks must be an IBlock: the typed foreach casts each element, so any
    /// other type throws InvalidCastException instead of being skipped.
    /// </summary>
    public static void RemoveBlocksFromWorkingView(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> blocks)
    {
      if (Implementor != null)
      {
        Implementor.RemoveBlocksFromWorkingViewMethod(sC, wV, blocks);
        return;
      }

      // handle the blocks
      if (null != blocks && null != sC && null != wV)
      {
        foreach (IBlock eachItem in blocks)
        {
          wV.Remove(eachItem);
        }
      }
    }

    public virtual void RemoveBlocksFromWorkingViewMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> blocks)
    {
      RemoveBlocksFromWorkingView(sC, wV, blocks);
    }

    /// <summary>
    /// Removes items from the configuration itself: blocks as sub-blocks, ports only when
    /// IsDeletable, links via Delete, and for a Node tree item its first existing block. An object
    /// matching several interfaces is handled by each matching branch.
    /// </summary>
    public static void DeleteItems(ISystemConfiguration sC, IEnumerable<object> items)
    {
      if (null == sC || null == items)
      {
        return;
      }

      foreach (var eachItem in items)
      {
        var eachBlock = eachItem as IBlock;
        if (null != eachBlock)
        {
          // The explicit cast means each deleted IBlock must also be an ISubBlock, otherwise
          // InvalidCastException is thrown.
          sC.RemoveFromConfiguration((ISubBlock)eachBlock);
        }

        var eachPort = eachItem as IPort;
        if (null != eachPort)
        {
          if (eachPort.IsDeletable)
          {
            sC.RemoveFromConfiguration(eachPort);
          }
        }

        var eachLink = eachItem as ILink;
        if (null != eachLink)
        {
          sC.Delete(eachLink);
        }

        var eachTI = eachItem as ITreeItem;
        if (null != eachTI)
        {
          if (eachTI.Component == ComponentType.Node)
          {
             if (eachTI.ExistingBlocks != null && eachTI.ExistingBlocks.Count > 0)
            {
              // Only the first existing block of a Node tree item is removed; any further existing
              // blocks stay in the configuration.
              sC.RemoveFromConfiguration((ISubBlock)eachTI.ExistingBlocks[0]);
            }
          }
        }
      }
    }

    /// <summary>
    /// Deletes the view only if it is one of the configuration's arrangements and is not the global
    /// working view; otherwise nothing happens.
    /// </summary>
    public static void DeleteWorkingView(ISystemConfiguration sC, IArrangement wV)
    {
      if (null == sC || null == wV)
      {
        return;
      }

      var config = sC.GetArrangements();
      if (null != config && config.Contains(wV))
      {
        if (wV.Name != DataModel.GlobalWorkingViewName)
        {
          sC.Delete(wV);
        }
      }
    }

    public static void CreateWorkingView(ISystemConfiguration sC, string name)
    {
      if (null == sC)
      {
        return;
      }

      // The name is passed through unchecked; whether empty or duplicate names are accepted is
      // decided by CreateArrangement.
      sC.CreateArrangement(name);
    }

    /// <summary>
    /// Drop handler for a column-based view. Dropped arrangements contribute their blocks and
    /// links, and dropped links and ports are added directly; if any such element was found they
    /// are added and the method ends. Otherwise blocks already in the target column's collection
    /// and in the view are reordered behind followerBlock, and anything else makes the whole drop
    /// go through AddOrInstantiateBlocksToWorkingView.
    /// </summary>
    public static void DropOnWorkingView(object wV, object items, ISystemConfiguration sC, int column, IBlock followerBlock)
    {
      // try an according conversion from our generic object types 
      IArrangement arrangement = wV as IArrangement;
      var itemsEnumerable = items as IEnumerable<object>;
      if (null == arrangement || null == itemsEnumerable || null == sC)
      {
        return;
      }

      // handle arrangements
      var subStuff = new List<ISignalChainElement>();
      foreach (var eachItem in itemsEnumerable)
      {
        var arr = eachItem as IArrangement;
        if (null != arr)
        {
          // Plain blocks dropped next to an arrangement are not put into subStuff, so they are not
          // added by the early return below.
          subStuff.AddRange(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(arr.Blocks));
          subStuff.AddRange(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(arr.Links));
        }
        else
        {
          var eachLink = eachItem as ILink;
          if (null != eachLink)
          {
            subStuff.Add(eachLink);
          }

          var eachPort = eachItem as IPort;
          if (null != eachPort)
          {
            // A dropped port is placed in the configuration before it is added to the view.
            sC.AddToConfiguration(eachPort);
            subStuff.Add(eachPort);
          }
        }
      }

      // add sub elements if any and leave early
      if (subStuff.Count > 0)
      {
        arrangement.Add(subStuff);
        return;
      }

      // special handling for moving blocks, if moved blocks are blocks which are already in the corresponding component
      IBlockCollection bc = null;
      // depending on the column, fetch the corresponding block collection
      ISystemConfigurationComponent component = null;
      // Column 0 maps to the processor component, 1 to signal path and 2 to node; any other column
      // leaves bc null, so every block takes the add path below.
      switch (column)
      {
        case 0:
          component = sC.GetComponent(ComponentType.Processor);
          break;
        case 1:
          component = sC.GetComponent(ComponentType.SignalPath);
          break;
        case 2:
          component = sC.GetComponent(ComponentType.Node);
          break;
        default:
          component = null;
          break;
      }
      if (null != component)
      {
        bc = sC.GetBlockCollection(component);
      }
      foreach (var item in itemsEnumerable)
      {
        var currentBlock = item as IBlock;
        // A block is only reordered when it is already in both the column's collection and this
        // view; a block from another view or column counts as a new drop.
        if ((null != currentBlock) && (bc != null) && bc.Contains(currentBlock) && arrangement.Blocks.Contains(currentBlock))
        {
          bc.MoveBlock(currentBlock, followerBlock);
        }
        else
        {
          // in general, simply add all elements
          AddOrInstantiateBlocksToWorkingView(sC, arrangement, itemsEnumerable, followerBlock);
          return;
        }
      }
    }

    /// <summary>
    /// Column-free drop: blocks (including those of dropped arrangements) go through
    /// AddOrInstantiateBlocksToWorkingView with no follower, so they also reach the configuration,
    /// while links and ports are added to the view directly.
    /// </summary>
    public static void DropOnWorkingView(IArrangement wV, IEnumerable<object> items, ISystemConfiguration sC)
    {
      // try an according conversion from our generic object types 
      IArrangement arrangement = wV;
      var itemsEnumerable = items;
      if (null == arrangement || null == itemsEnumerable || null == sC)
      {
        return;
      }

      // handle blocks, links and ports
      var blocks = new List<IBlock>();
      var links = new List<ILink>();
      var ports = new List<IPort>();
      foreach (var eachItem in itemsEnumerable)
      {
        var arr = eachItem as IArrangement;
        if (null != arr)
        {
          blocks.AddRange(arr.Blocks);
          links.AddRange(arr.Links);
        }
        else
        {
          var eachLink = eachItem as ILink;
          if (null != eachLink)
          {
            links.Add(eachLink);
          }

          var eachBlock = eachItem as IBlock;
          if (null != eachBlock)
          {
            blocks.Add(eachBlock);
          }

          var eachPort = eachItem as IPort;
          if (null != eachPort)
          {
            // As in the column overload, each port enters the configuration before the view.
            sC.AddToConfiguration(eachPort);
            ports.Add(eachPort);
          }
        }
      }

      // add sub elements if any and leave early
      if (blocks.Count != 0 || links.Count != 0 || ports.Count != 0)
      {
        // Blocks are added before links so that the links' blocks are already in the view when the
        // links arrive.
        AddOrInstantiateBlocksToWorkingView(sC, arrangement, Enumerable.WrapTypelessEnumerable<object>.Create(blocks), null);
        arrangement.Add(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(links));
        arrangement.Add(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(ports));
        return;
      }
     
      // in general, simply add all elements
      AddOrInstantiateBlocksToWorkingView(sC, arrangement, itemsEnumerable, null);
    }

    /// <summary>
    /// Builds a new arrangement holding the blocks and links of all given views and hands it to
    /// newWV. Every element of usedWVs must be an IArrangement, as the typed foreach casts each
    /// one. Blocks shared by several views appear more than once in the collected lists.
    /// </summary>
    public static void StoreIntoNewWorkingView(ISystemConfiguration sysConf, VoidFunctor<IArrangement> newWV, IEnumerable<object> usedWVs)
    {
       var sC = sysConf;
       var blocksToAdd = new List<IBlock>();
       var linksToAdd = new List<ILink>();

       // The arrangement is created with an empty name before any content is gathered; naming is
       // left to the newWV callback or later steps.
       var newAr = sC.CreateArrangement("");
       foreach (IArrangement eachWV in usedWVs)
       {
         blocksToAdd.AddRange(eachWV.Blocks);
         linksToAdd.AddRange(eachWV.Links);
       }
       // Blocks go through AddOrInstantiateBlocksToWorkingView, so they are also added to the
       // configuration; links are added afterwards.
       AddOrInstantiateBlocksToWorkingView(sC, newAr, Enumerable.WrapTypelessEnumerable<object>.Create(blocksToAdd),null);
       newAr.Add(Enumerable.WrapTypelessEnumerable<ISignalChainElement>.Create(linksToAdd));
    
       newWV(newAr);      
    }
    
    /// <summary>
    /// Reports each channel request related to obj to store: the object itself if it is a request;
    /// for a tree item its mapped request, or if it has none the requests of its sub-items; for a
    /// block its hardware requirements; for an arrangement its blocks; for a group its sub-groups.
    /// Nulls never reach store, but duplicates are not filtered.
    /// </summary>
    public static void GatherRelatedChannelRequests(IHwResourceManagement rM, object obj, VoidFunctor<IChannelRequest> store)
    {
      // Wrapper that drops null requests so that store only ever receives real requests.
      VoidFunctor<IChannelRequest> doStore = oCR =>
      {
        if (null != oCR)
        {
          store(oCR);
        }
      };
      VoidFunctor<IEnumerable<IChannelRequest>> doStoreEN = cREN =>
      {
        if (null != cREN)
        {
          foreach (var eachCR in cREN)
          {
            doStore(eachCR);
          }
        }
      };

      var objAsOwnCR = obj as IChannelRequest;
      doStore(objAsOwnCR);

      var objAsTI = obj as ITreeItem;
      if (null != objAsTI)
      {
        // A tree item with a mapped request stops here; its sub-items are searched only when it
        // has no mapped request.
        if (null != rM.GetMappedRequest(objAsTI))
        {
          doStore(rM.GetMappedRequest(objAsTI));
        }
        else
        {
          if (null != objAsTI.SubTreeItems)
          {
            foreach (var eachTI in objAsTI.SubTreeItems)
            {
              GatherRelatedChannelRequests(rM, eachTI, store);
            }
          }
        }
      }

      var objAsB = obj as IBlock;
      if(null != objAsB)
      {
        doStoreEN(rM.Requirements.GetHwRequirements(objAsB));
      }

      var objaAsArr = obj as IArrangement;
      if(null != objaAsArr)
      {
        // The blocks are wrapped as an untyped enumerable and gathered in turn.
        GatherRelatedChannelRequests(rM, Enumerable.WrapTypelessEnumerable<object>.Create(objaAsArr.Blocks), store);
      }

      var objaAsAG = obj as IArrangementGroup;
      if (null != objaAsAG)
      {
        GatherRelatedChannelRequests(rM, Enumerable.WrapTypelessEnumerable<object>.Create(objaAsAG.SubGroups), store);
      }
    }

    /// <summary>
    /// Applies the single-object gathering to each element in order, passing the same store
    /// callback.
    /// </summary>
    public static void GatherRelatedChannelRequests(IHwResourceManagement rM, IEnumerable<object> eN, VoidFunctor<IChannelRequest> store)
    {
      foreach (var eachObj in eN)
      {
        GatherRelatedChannelRequests(rM, eachObj, store);
      }
    }

    /// <summary>
    /// Reports tree items that stand for channels: a tree item whose TreeItemType is "IOChannel" is
    /// stored itself, any other tree item is searched through its sub-items, a channel request
    /// contributes the channel it is mapped to, and an arrangement contributes whatever its blocks
    /// yield. Null channels are skipped.
    /// </summary>
    public static void GatherRelatedChannels(IHwResourceManagement rM, object obj, VoidFunctor<ITreeItem> store)
    {
      VoidFunctor<ITreeItem> doStore = oCR =>
      {
        if (null != oCR)
        {
          store(oCR);
        }
      };


      var objAsTI = obj as ITreeItem;
      if (null != objAsTI)
      {
        if (objAsTI.TreeItemType == "IOChannel")
        {
          doStore(objAsTI);
        }
        else
        {
          GatherRelatedChannels(rM, Enumerable.WrapTypelessEnumerable<object>.Create(objAsTI.SubTreeItems), store);          
        }      
      }

      var objAsCR = obj as IChannelRequest;
      if (null != objAsCR)
      {
        doStore(rM.GetMappedChannel(objAsCR));
      }

      var objAsArr = obj as IArrangement;
      if (null != objAsArr)
      {
        GatherRelatedChannels(rM, Enumerable.WrapTypelessEnumerable<object>.Create(objAsArr.Blocks), store);        
      }      
    }

    public static void GatherRelatedChannels(IHwResourceManagement rM, IEnumerable<object> eN, VoidFunctor<ITreeItem> store)
    {      
      foreach (var eachObj in eN)
      {
        GatherRelatedChannels(rM, eachObj, store);        
      }     
    }

    /// <summary>
    /// Releases the channels of all related requests that currently have a mapped channel, in one
    /// call; unmapped requests are left out of the release list.
    /// </summary>
    public static void UnassignHWAssignment(ISystemConfiguration sC, IEnumerable<object> eN)
    {
      if (null == sC || null == eN)
      {
        return;
      }

      var rM = sC.HwResourceManagement;

      var cRS = new List<IChannelRequest>();

      GatherRelatedChannelRequests(rM, eN, 
        cR =>
        { 
          if (null != rM.GetMappedChannel(cR))
            cRS.Add(cR);
        }
      );

      rM.ReleaseChannels(cRS);      
    }

    /// <summary>
    /// Uses the same gathering and mapped-channel filter as UnassignHWAssignment, and returns true
    /// when at least one request would be released.
    /// </summary>
    public static bool CanUnassignHWAssignment(ISystemConfiguration sC, IEnumerable<object> eN)
    {
      if (null == sC || null == eN)
      {
        return false;
      }

      var rM = sC.HwResourceManagement;

      var cRS = new List<IChannelRequest>();

      GatherRelatedChannelRequests(rM, eN,
        cR =>
        {
          if (null != rM.GetMappedChannel(cR))
            cRS.Add(cR);
        }
      );

      return (cRS.Count > 0);
    }

    /// <summary>
    /// Automatically assigns the related requests to channels. When channels is null, the tree
    /// roots of the Unknown component are used as the candidate channels; if that component or its
    /// roots are missing, nothing is assigned.
    /// </summary>
    public static void AssignHWAutomatically(ISystemConfiguration sC, IEnumerable<object> requests, IEnumerable<object> channels)
    {
      if (null == sC || null == requests)
      {
        return;
      }

      if (null == channels)
      {
        if (null == sC.GetComponent(ComponentType.Unknown))
        {
          return;
        }

        if (null == sC.GetComponent(ComponentType.Unknown).TreeRoots)
        {
          return;
        }

        var tempChannels = new List<object>();
        foreach (var eachTI in sC.GetComponent(ComponentType.Unknown).TreeRoots)
        {
          tempChannels.Add(eachTI);
        }

        channels = tempChannels;
      }

      var rM = sC.HwResourceManagement;

      var cRS = new List<IChannelRequest>();
      // All related requests are passed on, including those already mapped to a channel.
      GatherRelatedChannelRequests(rM, requests, cR1 => cRS.Add(cR1));

      var cS = new List<ITreeItem>();
      GatherRelatedChannels(rM, channels, tI => cS.Add(tI));

      // Both lists are handed over in one call; the trailing flag is passed as true as it stands.
      rM.AssignAutomatically(cRS, cS, true);      
    }

    /// <summary>
    /// True when at least one related request has no mapped channel yet, the opposite filter to
    /// CanUnassignHWAssignment.
    /// </summary>
    public static bool CanAssignHWAutomatically(ISystemConfiguration sC, IEnumerable<object> eN)
    {
      if (null == sC || null == eN)
      {
        return false;
      }

      var rM = sC.HwResourceManagement;

      var cRS = new List<IChannelRequest>();

      GatherRelatedChannelRequests(rM, eN,
        cR =>
        {
          if (null == rM.GetMappedChannel(cR))
            cRS.Add(cR);
        }
      );

      return (cRS.Count > 0);
    }
    /// <summary>
    /// Keeps only blocks whose BlockType is Functional, in input order; all other objects are
    /// dropped.
    /// </summary>
    public static IEnumerable<object> ToABoardAssignableObjects(ISystemConfiguration sC, IEnumerable<object> eN)
    {
      var retVal = new List<object>();

      foreach (var obj in eN)
      {
        var objAsBlock = obj as IBlock;
        if (null != objAsBlock)
        {
          if (objAsBlock.BlockType == BlockType.Functional)
            retVal.Add(objAsBlock);
        }
      }

      return retVal;
    }


    /// <summary>
    /// Checks the blocks in eN against a board: the first block rated Perfect returns true at once;
    /// otherwise unknown if any block was rated SupportedByAssignmentProvider, else false. Example:
    /// ratings [Supported, Perfect] give true; [Supported, another category] give unknown; an empty
    /// selection gives false, while a null one gives true.
    /// </summary>
    public static Bool3 CanAssignToBoard(ISystemConfiguration sC, IEnumerable<object> eN, ITreeItem board)
    {
      if (null == eN)
      {
        return new Bool3(true);
      }

      var rM = sC.HwResourceManagement;

      Bool3 targetRetVal = new Bool3(false);

      foreach (var obj in eN)
      {
        var objAsBlock = obj as IBlock;
        if (null != objAsBlock)
        {
          // Each block is checked separately, so one Perfect block is enough to decide for the
          // whole selection.
          var report = rM.CheckForAutomaticAssignment(objAsBlock, board);
          var category = report.Category;
          if (category == HwCompatibiltiyCategory.Perfect)
          {
            return new Bool3(true);
          }
          else if (category == HwCompatibiltiyCategory.SupportedByAssignmentProvider)
          {
            targetRetVal = new Bool3(Bool3.BoolValues.Unknown);
          }
        }
      }

      return targetRetVal;
    }
  }

}
