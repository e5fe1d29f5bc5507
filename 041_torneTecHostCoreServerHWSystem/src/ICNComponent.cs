using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// MC-Component of an torneTec MicroComputationModule
  /// </summary>
  [CLSCompliant(false)]
  public interface ICNComponent
  {
    /// <summary>
    /// Gets the name of the component
    /// </summary>
    string TypeName { get; }
    
    /// <summary>
    /// Gets the unit number of the component
    /// </summary>
    uint UnitNo { get; }
    
    /// <summary>
    /// Gets all channels in the component
    /// </summary>
    ICollection<ICNChannel> Channels { get; }
    
    /// <summary>
    /// Gets all subcomponents
    /// </summary>
    ICollection<ICNComponent> SubComponents { get; }
  }
}
