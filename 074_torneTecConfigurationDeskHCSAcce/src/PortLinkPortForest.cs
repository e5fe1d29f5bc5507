using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  /// <summary>
  /// Lets you walk without recursion, from the port, to its link and then to the left or right port.
  /// </summary>
  public class PortLinkPortForest< T > : StoreTopNodesEnumerableForestBase< T >
  {
    /// <summary>
    /// If true, inner ports expand to their links and a link shows its outer port. If false, outer
    /// ports expand to their links and a link shows its inner port.
    /// </summary>
    bool m_LeftToRight;

/// <summary>
/// Creates an instance of this class.
/// </summary>
/// <param name="leftToRight">
/// Determines whether you want to show the outer, or the inner port when you give an inner or an outer port as node to Children.
/// </param>
    public PortLinkPortForest( bool leftToRight )
    {
      m_LeftToRight = leftToRight;
    }

    public override IEnumerable< T > Children( T t )
    {
      ICorePort port = t as ICorePort;
      if ( null != port )
        if ( port.IsInnerPort == m_LeftToRight )
          return WrapTypelessEnumerable< T >.Create( port.Links );

      ILink portLink = t as ILink;
      if ( portLink != null )
      {
        List< T > returnList = new List< T >();
        IPort pLeft = portLink.OuterPort;
        IPort pRight = portLink.InnerPort;
        // If both ends of a link are the same kind, left or right has no meaning, so both ends are
        // returned. OuterPort and InnerPort must not be null here.
        if ( pLeft.IsInnerPort == pRight.IsInnerPort )
        {
          returnList.Add( ( T )pLeft );
          returnList.Add( ( T )pRight );
        }
        else if ( m_LeftToRight )
          returnList.Add( ( T )pLeft );
        else
          returnList.Add( ( T ) pRight );
        return returnList;
      }

      return new EmptyEnumerable< T >();
    }
  }
}
