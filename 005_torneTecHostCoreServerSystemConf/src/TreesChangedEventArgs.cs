using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Data for SystemConfiguration.TreesChanged event
  /// </summary>
  public class TreesChangedEventArgs : EventArgs
  {
    private readonly ISystemConfigurationComponent component;
    private readonly IDictionary<ITreeItem, TreeModification> modifiedTrees;
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="component">The system configuration component the trees belong to</param>
    /// <param name="modifiedTrees">The list of modified hardware trees</param>
    public TreesChangedEventArgs(ISystemConfigurationComponent component,
                                   IDictionary<ITreeItem, TreeModification> modifiedTrees)
    {
      this.component = component;
      // The map of trees to modifications is kept by reference and not copied.
      this.modifiedTrees = modifiedTrees;
    }

    /// <summary>
    /// Gets the system configuration component the trees belong to
    /// </summary>
    public ISystemConfigurationComponent Component
    {
      get{ return this.component;} 
    }

    /// <summary>
    /// Gets the list of modified hardware trees
    /// </summary>
    public ICollection<ITreeItem> ModifiedTrees
    {
      get{ return this.modifiedTrees.Keys;}
    }

    /// <summary>
    /// Determines whether the tree was added, removed or modified.
    /// </summary>
    /// <param name="treeItem">The tree whose modification is requested</param>
    /// <returns>The modification on the requested tree</returns>
    public TreeModification GetModificationType(ITreeItem treeItem)
    {
      TreeModification modification;

      // A tree that is not in the map is treated as a caller error, in the same way as
      // BlockChangedEventArgs.
      if (!this.modifiedTrees.TryGetValue(treeItem, out modification))
      {
        throw new ArgumentException("Tree root has not been modified", "treeItem");
      }

      return modification;
    }
  }
}
