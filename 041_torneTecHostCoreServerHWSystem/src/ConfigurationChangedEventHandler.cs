using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Delegate for the <see cref="IDevicePlugin.ConfigurationChanged"/> event.
  /// </summary>
  public delegate void ConfigurationChangedEventHandler(Object sender, ConfigurationEventArgs configurationEventArgs);
}
