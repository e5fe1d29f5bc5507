using torneTec.HostCoreServer.HWSystem.Plugin;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the plugin of a computation node.
  /// </summary>
  [CLSCompliant(false)]
  public interface IComputationNodePlugin : IVersionCompare, IRoutingPlugin
  {
    /// <summary>
    /// Creates the components of a micro computation module.
    /// </summary>
    /// <param name="components">Collection that receives the created components.</param>
    /// <param name="creator">Delegate that creates a component.</param>
    void CreateMCModule(ICollection<ICNComponent> components, CreateMCComponent creator);
  }
}
