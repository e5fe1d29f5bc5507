using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  /// <summary>
  /// Forest alternating between ports and links, where a port's children are its links and a link's
  /// children are its ports. It can be limited to the links of a set of working views.
  /// </summary>
  public class LinkForest<T> : StoreTopNodesEnumerableForestBase<T>, IForest<T>
  {
    private Set< IArrangement > m_WorkingViews;
    private ExposedObjectsManager< T > m_ExposedObjectsManager;
    /// <summary>
    /// With no working views set, every link counts as contained. Otherwise a link counts only if
    /// at least one working view lists it.
    /// </summary>
    private bool ContainsLink( ILink link )
    {
      if ( m_WorkingViews == null )
        return true;
      foreach ( IArrangement wV in m_WorkingViews )
        if ( wV.Links.Contains( link ) )
          return true;
      return false;
    }
    /// <summary>
    /// This ExposedObjectsManager is used to access and expose configuration data. If it is set to null, a new one is created.
    /// </summary>
    public ExposedObjectsManager< T > ExposedObjectsManager
    {
      get
      {
        return m_ExposedObjectsManager;
      }
      // The setter never stores null, so the Children and IsLeaf methods can call Expose without a
      // null check.
      set
      {
        m_ExposedObjectsManager = value;
        if ( m_ExposedObjectsManager == null )
          m_ExposedObjectsManager = new ExposedObjectsManager< T >();
      }
    }
    /// <summary>
    /// lets the LinkForest only show Links and the ports those links connect which are declared in the workingviews.
    /// </summary>
    /// <param name="wVs">
    /// stuff which implements IEnumerable per default the WorkingViewsManager.WorkingViews. null shows all links.
    /// </param>
    public void SetWorkingViews( System.Collections.IEnumerable wVs )
    {
      // Passing null lifts the filter. An empty enumerable instead leaves an empty set, which
      // hides every link.
      if ( null == wVs )
      {
        m_WorkingViews = null;
        return;
      }
      m_WorkingViews = new Set< IArrangement >();
      foreach ( object o in wVs )
        m_WorkingViews.Add( ( IArrangement ) o );
    }
    /// <summary>
    /// Create a LinkTree generator.
    /// </summary>
    public LinkForest()
      : this( new ExposedObjectsManager< T >() )
    {
    }

    /// <summary>
    /// Create a LinkTree generator.
    /// </summary>
    public LinkForest( ExposedObjectsManager< T > eOM )
    {
      ExposedObjectsManager = eOM;
    }

    /// <summary>
    /// Use this method only, if the ExposedObjectsManager was created for this forest AND if this forest is handed over to the LinProvider. In this case, the forest
    /// automatically deregisters its event handlers when the link provider generation is stopped/disposed
    /// </summary>
    public void RegisterWithExposedManager()
    {
      if ( null == ExposedObjectsManager )
        return;
      // Exposing a node subscribes this forest to its change events, and unexposing it
      // unsubscribes. On dispose, everything still exposed is unexposed so no handlers are left on
      // the configuration.
      ExposedObjectsManager.ExposeFunctor = this.RegisterWithNodeEvents;
      ExposedObjectsManager.UnExposeFunctor = this.UnregisterWithNodeEvents;
      DisposeEvent += this.UnExposeAll;
    }

    /// <summary>
    /// This is normal instantiation of the LinkTree (IGraph) which is used in the LinProvider. 
    /// </summary>
    /// <param name="t"> can be a port - than the child will be a link or a link - than the child is the ports</param>
    /// <returns>
    /// a list of neighbout nodes.
    /// </returns>
    public override IEnumerable< T > Children( T t )
    {
      // Exposing has to happen before reading the node, so that event registration is in place
      // before its data is shown.
      ExposedObjectsManager.Expose( t );  // das muss vorher passieren, wichtig!
      IPort port = t as IPort;
      if ( port != null )
      {
        List< T > links = new List< T >();

        // Links outside the working views are left out. IsLeaf does not apply this filter, so a
        // port can be reported as a non-leaf and still have no children.
        foreach ( ILink link in port.Links )
          if ( ContainsLink( link ) )
            links.Add( ( T ) link );

        return links;
      }

      ILink portLink = t as ILink;
      if ( portLink != null )
      {
        List< T > ports = new List< T >();
        if ( null != portLink.InnerPort )
          ports.Add( ( T ) portLink.InnerPort );
        if ( null != portLink.OuterPort )
          ports.Add( ( T ) portLink.OuterPort );

        return ports;
      }
      // Nodes that are neither port nor link have no children.
      return new EmptyEnumerable< T >();
    }

    public override bool IsLeaf( T t )
    {
      ExposedObjectsManager.Expose( t );  
      IPort pT = t as IPort;
      if ( pT != null )
        return !pT.Links.GetEnumerator().MoveNext();
      ILink lT = t as ILink;
      if ( lT != null )
      {
        if ( null != lT.InnerPort )
          return false;
        if ( null != lT.OuterPort )
          return false;
      }
      // A link with neither port set, or any other node type, is a leaf.
      return true;
    }

    public void RegisterWithNodeEvents( T t )
    {
      // Every exposed port adds the same handler once more. Each unexpose removes one copy, so
      // expose and unexpose calls must stay balanced.
      if ( t is IPort )
        DataModel.RelevantSingleSystemConfiguration.BlockChanged += this.PortChangedEventHandler;
    }

    public void UnregisterWithNodeEvents( T t )
    {
      if ( t is IPort )
        DataModel.RelevantSingleSystemConfiguration.BlockChanged -= this.PortChangedEventHandler;
    }

    public void UnExposeAll( DisposableBase dB, EventArgs e )
    {
      ExposedObjectsManager.UnExposeAll();
    }
    public void PortChangedEventHandler( object sender, EventArgs e )
    {
      // Any block change raises a forest-wide change with null arguments, meaning the whole view
      // refreshes.
      RaiseEvent( null );
    }
  }
}
