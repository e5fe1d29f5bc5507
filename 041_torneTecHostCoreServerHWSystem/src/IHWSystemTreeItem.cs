using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents an item of the hardware system tree.
  /// </summary>
  public interface IHWSystemTreeItem : ITreeItem
  {
    /// <summary>
    /// Position of the module.
    /// </summary>
    ModulePosition ModulePosition { get; }

    /// <summary>
    /// Configurable block of the item.
    /// </summary>
    IBlock ConfigurableBlock { get; }
  }
}
