using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  /// <summary>
  /// Lets you walk from the port to its main block
  /// </summary>
  public class PortBlockForest< T > : StoreTopNodesEnumerableForestBase< T >
  { 
    /// <summary>
    /// If true, only outer ports lead to their main block. If false, only inner ports do.
    /// </summary>
    bool m_LeftToRight;
/// <summary>
/// Defines the port which is used to walk upwards here.
/// </summary>
/// <param name="LeftToRight">
/// true: outerport. -> mainBlock; false: innerPort -> MainBlock
/// </param>
    public PortBlockForest( bool LeftToRight )
    {
      m_LeftToRight = LeftToRight;
    }

    public override IEnumerable< T > Children( T t )
    {
      ICorePort port = t as ICorePort;
      // The single child is the port's main block, but only for the port kind selected in the
      // constructor.
      if ( ( null != port ) && ( port.IsInnerPort != m_LeftToRight ) )
        return new List< T >() { ( T ) port.MainBlock };

      return new EmptyEnumerable< T >();
    }
  }
}
