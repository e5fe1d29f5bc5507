using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  public class WorkingViewForest : DisposableBase, IForest< Object >
  {
    public WorkingViewForest( ISystemConfiguration sc )
    {
      systemConfiguration = sc;
      // The subscriptions to configuration changes are only made while someone listens to Changed,
      // and are removed when nobody does.
      m_Changed.ConnectFunctor = ( ( e ) =>
      {
        systemConfiguration.ArrangementsChanged += this.RaiseEvent;
        systemConfiguration.ArrangementItemsChanged += this.RaiseEvent;
      } );
      m_Changed.UnConnectFunctor = ( ( e ) =>
      {
        systemConfiguration.ArrangementsChanged -= this.RaiseEvent;
        systemConfiguration.ArrangementItemsChanged -= this.RaiseEvent;
      } );
    }

    private ISystemConfiguration systemConfiguration;

    private bool IsInWorkingView( Object t, IArrangement wV )
    {
      IBlock b = t as IBlock;
      if ( b == null )
        return false;
      return wV.Blocks.Contains( b );
    }

    bool includeContainedBlocks;
    bool includeContainedLinks;
    /// <summary>
    /// If set to true: every block contained by the working view is shown as child of the working view. defaults to false.
    /// </summary>
    public bool IncludeContainedBlocks
    {
      get
      {
        return includeContainedBlocks;
      }
      set
      {
        this.includeContainedBlocks = value;
      }
    }

    /// <summary>
    /// If set to true: every link contained by the working view is shown as child of the working view. defaults to false.
    /// </summary>
    public bool IncludeContainedLinks
    {
      get
      {
        return includeContainedLinks;
      }
      set
      {
        this.includeContainedLinks = value;
      }
    }

    EventWrapper<IForest<Object>,
      ForestChangedEventArgs<Object>> m_Changed;
    public event VoidFunctor<IForest<Object>,
      ForestChangedEventArgs<Object>> Changed
    {
      add
      {
        m_Changed.Event += value;
      }
      remove
      {
        m_Changed.Event -= value;
      }
    }

    private void Expose(Object t )
    {
      return;
    }

    /// <summary>
    /// returns the children of a desired object.
    /// </summary>
    /// <remarks>
    /// if you give a null argument, you will see the children of an invalid item. so
    /// watch out when you call this raw method, because doing so, you have to know, what really
    /// happens behind the curtain. This is - the code which calls this method is allways
    /// "owner", so it will always fullfill that obligation.
    /// </remarks>
    public IEnumerable< Object > Children( Object t )
    {

      // A node can be both a group and an arrangement. Its children are then the sub groups first,
      // followed by blocks and links depending on the flags.
      List< IEnumerable< Object > > result = new List< IEnumerable< Object > >();
      var t1 = t as IArrangementGroup;
      if ( t1 != null )
        result.Add( WrapTypelessEnumerable< Object >.Create( t1.SubGroups ) );
      IArrangement wV = t as IArrangement;
      if ( wV != null )
      {
        Expose( t );
        if ( this.IncludeContainedBlocks )
          result.Add( WrapTypelessEnumerable< Object >.Create( wV.Blocks ) );
        if ( this.IncludeContainedLinks )
          result.Add( WrapTypelessEnumerable< Object >.Create( wV.Links ) );
      }
      // With both flags off, a plain arrangement has no children at all.
      return JoinEnumerables< Object >.Create( result );
    }

    /// <summary>
    /// didn't read the documentatio in IForest? Reread it please, now.
    /// </summary>
    public IEnumerable< IEnumerable< Object > > Children( IEnumerable< Object > eN )
    {
      foreach ( Object item in eN )
        yield return Children( item );
    }

    /// <summary>
    /// didn't read the documentatio in IForest? Reread it please, now.
    /// </summary>
    public bool IsLeaf( Object t )
    {
      // Checking for a leaf builds the full children list and only looks for one element.
      return !CompareEnumerables.HasAtLeastCountValues( Children( t ), 1 );
    }

    /// <summary>
    /// didn't read the documentatio in IForest? Reread it please, now.
    /// </summary>
    public IEnumerable< bool > IsLeaf( IEnumerable< Object > eN )
    {
      foreach ( Object item in eN )
        yield return IsLeaf( item );
    }

    /// <summary>
    /// Every top level arrangement group is a top node, so this is an enumeration of all avialable top level groups.
    /// </summary>
    public IEnumerable< Object > TopNodes
    {
      get
      {
        // The top nodes are read again from the configuration each time, so they always show the
        // current arrangement groups.
        return WrapTypelessEnumerable<Object>.Create( systemConfiguration.GetTopLevelArrangementGroups() );
      }
    }

    public void RaiseEvent( object sender, EventArgs e )
    {
      // Configuration events are passed on as a forest-wide change with null arguments, which
      // means everything is refreshed.
      RaiseEvent( null );
    }
    public void RaiseEvent( ForestChangedEventArgs<Object> e )
    {
      m_Changed.RaiseEvent( this, e );
    }

    public void WorkingViewEventHandler( object sender, EventArgs e )
    {
      RaiseEvent( null );
    }
  }
}
