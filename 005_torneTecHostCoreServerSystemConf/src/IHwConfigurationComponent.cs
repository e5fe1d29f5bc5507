using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Expects a collection of channels
  /// </summary>
  public interface IHwConfigurationComponent: ISystemConfigurationComponent
  {
    /// <summary>Returns an implementation of <see cref="IChannel" />  for all used and unused channels.</summary>
    ICollection<IChannel> AllChannels { get; }
  }
}
