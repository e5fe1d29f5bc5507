using System.Collections.Generic;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a group of signal chain arrangements.
  /// </summary>
  public interface IArrangementGroup: ITopologyElement
  {
    /// <summary>
    /// Gets the parent <see cref="IArrangementGroup"/> of the target. (aka his container) or null if <see cref="IArrangementGroup"/> isn't contained in another one.
    /// </summary>
    IArrangementGroup Parent
    {
      // Null marks a top-level group; walking Parent upward ends there.
      get;
    }

    /// <summary>
    /// Gets the list of child <see cref="IArrangementGroup"/>s owned by the target.
    /// </summary>
    IEnumerable<IArrangementGroup> SubGroups
    {
      get;
    }

    /// <summary>
    /// Gets or sets the name of the <see cref="IArrangement"/>.
    /// </summary>
    string Name
    {
      // The setter changes the name that GetHierarchicalName joins with '/', so renaming a group
      // changes the hierarchical name of every group below it.
      get;
      set;
    }

    /// <summary>  
    /// Gets a collection of directed ports, which are grouped to the target.
    /// </summary>
    ICollection<IPort> Ports
    {
      // These are live collections of the target, and each group keeps its own separate Ports,
      // Blocks and Links.
      get;
    }

    /// <summary>  
    /// Gets a collection of blocks, which belongs to the target.
    /// </summary>
    ICollection<IBlock> Blocks
    {
      get;
    }

    /// <summary> 
    /// Gets the collection of links, which belongs to the target.
    /// </summary>
    ICollection<ILink> Links
    {
      get;
    }
    /// <summary>
    /// Builds the hierarchical name from the container-elements name in the current Arrangement's tree.
    /// </summary>
    /// <returns>The hierarchical name; each container-element name combined with '/'</returns>
    string GetHierarchicalName();
  }
}
