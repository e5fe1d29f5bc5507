using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Represents the general purpose component plugin interface.
  /// </summary>
  [CLSCompliant(false)]
  public interface IGeneralConfigPlugin: IVersionCompare
  {
    /// <summary>
    /// Initializes a general configuration block for all board like components.
    /// </summary>
    /// <param name="obj">The configuration element to be initialized.</param>
    [CLSCompliant(false)]
    void InitConfigElement(IGeneralConfigBlock obj);
  }
}
