/*
 * Shows the blocks of one system configuration component that are in state NotMapped as a
 * two-level tree. The forest object itself is the single top node, and its children are those
 * blocks. Each call to TopNodes or Children asks the system configuration again, so the result
 * follows the current mapping state.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
  public class RemainBlocksForest<T> : StoreTopNodesEnumerableForestBase<T>
  {
    public override IEnumerable< T > Children( T t )
    {
      var tForest = t as RemainBlocksForest<T>;
      // Only this forest instance has children; any other node, including each returned block,
      // yields an empty child list.
      if (tForest != this)
        return new EmptyEnumerable< T >();
      return new WrapTypelessEnumerable<T>(systemConfiguration.GetBlocksByState(systemConfigurationComponent, BlockState.NotMapped));
    }

    public override IEnumerable<T> TopNodes
    {
      get
      {
        var blocksByState = systemConfiguration.GetBlocksByState(systemConfigurationComponent, BlockState.NotMapped);

        // The forest is offered as top node only when at least one NotMapped block exists; a null
        // or empty result gives no top nodes.
        if ((null == blocksByState) || (blocksByState.Count == 0))
          return new EmptyEnumerable<T>();
        else
          return new OneValueEnumerable<T>( (T) (object) (this) );
      }
      set
      {
        // Values set here are passed to the base class, but the getter above ignores them.
        base.TopNodes = value;
      }
    }

    public RemainBlocksForest(ISystemConfigurationComponent component, ISystemConfiguration sC)
    {
      systemConfigurationComponent = component;
      systemConfiguration = sC;
    }

    private ISystemConfigurationComponent systemConfigurationComponent;
    private ISystemConfiguration systemConfiguration;

    private string m_Name;

    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }
  }
}
