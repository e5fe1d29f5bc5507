using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  /// <summary>
  /// Basically imitates the Parent-Property of the system configuration UI objects 
  /// </summary>
  public class ParentForest< T > : StoreTopNodesEnumerableForestBase<T>
  {
    /// <summary>
    /// With all three flags false, the forest follows every sub block to its parent block and every
    /// port to its main block.
    /// </summary>
    private bool m_ExcludeISubBlock;
    private bool m_ExcludeInnerPorts;
    private bool m_ExcludeOuterPorts;

    /// <summary>
    /// Exclude ISubBlocks and their children. By default set to false.
    /// </summary>
    public bool ExcludeISubBlock {
      get
      {
        return m_ExcludeISubBlock;
      }
      set {
        m_ExcludeISubBlock = value;
      }
    }

    /// <summary>
    /// Exclude inner ports. By default set to false.
    /// </summary>
    public bool ExcludeInnerPorts
    {
      get { 
        return m_ExcludeInnerPorts;
      }
      set { 
        m_ExcludeInnerPorts = value; 
      }
    }

    /// <summary>
    /// Exclude outer ports. By default set to false.
    /// </summary>
    public bool ExcludeOuterPorts
    {
      get { 
        return m_ExcludeOuterPorts;
      }
      set { 
        m_ExcludeOuterPorts = value; 
      }
    }

    public ParentForest()
    {
    }

    /// <summary>
    /// Recursively checks whether the given block or any of its nested sub blocks
    /// has an immediate port according to hasImmediatePort.
    /// </summary>
    /// <param name="block"> block where the search starts </param>
    /// <param name="hasImmediatePort"> functor either checks for inner or outer ports </param>
    /// <returns>true if a port was found in the hierarchy</returns>
    private bool HasPortInHierarchy( ISubBlock block, Functor< ISubBlock, bool > hasImmediatePort )
    {
      // The search stops at the first block in the hierarchy that has a port. A block whose
      // SubBlocks is not an ICollection counts as having no further sub blocks.
      if ( hasImmediatePort( block ) )
        return true; // we are at a leaf node

      var nextParentBlocks = block.SubBlocks as System.Collections.ICollection;
      if ( null == nextParentBlocks )
        return false; // no further sub blocks exist
      foreach ( ISubBlock nextParentBlock in nextParentBlocks )
      {
        if ( HasPortInHierarchy( nextParentBlock, hasImmediatePort ) )
          return true;
      }
      return false;
    }

    /// <summary>
    /// Get the Parent of an element according to the "Parent" property of the system configuration UI objects
    /// </summary>
    /// <param name="t">UI element</param>
    /// <returns>Parent of UI element</returns>
    public T Parent( T t )
    {
      if ( !ExcludeISubBlock )
      {
        var itemIsComic = t as ISubBlock;
        if ( itemIsComic != null ) // this is for ISubBlock
        {
          // Only outer ports are shown here, so a sub block gets a parent only if it or one of its
          // nested sub blocks has an outer port. Otherwise there is no parent and the walk stops.
          if ( ExcludeInnerPorts ) // Get-Dialog
          {
            if ( HasPortInHierarchy( itemIsComic, subBlock => ( subBlock.OuterPorts as System.Collections.ICollection )?.Count > 0 ) )
              return ( T ) itemIsComic.ParentBlock;
            return default( T );
          }
          else if ( ExcludeOuterPorts ) // Set-Dialog
          {
            if ( HasPortInHierarchy( itemIsComic, subBlock => ( subBlock.InnerPorts as System.Collections.ICollection )?.Count > 0 ) )
              return ( T ) itemIsComic.ParentBlock;
            return default( T );
          }
          else
            return ( T ) itemIsComic.ParentBlock;
        }
      }

      // If both port kinds are excluded, ports never get a parent.
      if ( !ExcludeInnerPorts || !ExcludeOuterPorts )
      {
        var isPort = t as IPort;
        if ( isPort != null )
        {
          // A port leads to its main block only if its own kind, inner or outer, is not excluded.
          if ( ( isPort.IsInnerPort && !ExcludeInnerPorts ) || ( !isPort.IsInnerPort && !ExcludeOuterPorts ) )
            return ( T ) isPort.MainBlock;
        }
      }
      // Any other node type, or an excluded one, has no parent.
      return default( T );
    }

    /// <summary>
    /// Returns the parent of the current object, if there is one.
    /// </summary>
    /// <param name="t">some uiElement inside the configuration desk graphical user interface</param>
    public override IEnumerable<T> Children( T t )
    {
      T parent = Parent( t );
      // For a reference type with no parent, default(T) is null, and the node gets no children.
      if ( null == parent )
        return new EmptyEnumerable<T>();
      else
        return new OneValueEnumerable<T>( parent );
    }
  }
}
