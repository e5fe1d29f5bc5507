using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  // Forest witch creates a unique connection set. As a result every buses creates the following tree structure:
  // buses (inner port)
  // buses (outer port)
  // buses.Link1 (outer port)
  // buses.Link1 (inner port)
  // buses.Link2 (outer port)
  // buses.Link2 (inner port)
  public class MappingForest< T> : StoreTopNodesEnumerableForestBase< T > 
  { 
    /// <summary>
    /// Chooses which end of each link is shown as the child: the inner port if true, the outer port
    /// if false.
    /// </summary>
    bool m_IsConnectionToInnerPort;

    public MappingForest( bool isConnectionToInnerPort )
    {
      m_IsConnectionToInnerPort = isConnectionToInnerPort;
    }

    public override IEnumerable<T> Children( T t )
    {
      // Only ports have children here, and a port's child is the port at the chosen end of each of
      // its links.
      var port = t as IPort;
      if ( port == null )
        return new EmptyEnumerable<T>();

      var childern = new List< object >();

      if ( port.Links.Count >= 1 )
      {
        foreach ( ILink link in port.Links )
        {
          // The link end that is the port itself is skipped, so a port does not show up as its own
          // child.
          if ( m_IsConnectionToInnerPort && link.InnerPort !=  port )
            childern.Add( link.InnerPort );
          if ( !m_IsConnectionToInnerPort && link.OuterPort != port )
            childern.Add( link.OuterPort );
        }
      }

      return WrapTypelessEnumerable<T>.Create( childern );
    }
  }
}
