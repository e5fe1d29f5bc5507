using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the hardware system component of the system configuration.
  /// </summary>
  [CLSCompliant(false)]
  public interface IHWSystem : ICoreSystemConfigurationComponent, ISystemConfigurationComponent, ITopologyComponent, IHardwareConfig, IComHWSystem
  {
    /// <summary>
    /// Hardware configuration collection.
    /// </summary>
    IHWConfigCollection HWConfig { get; }

    /// <summary>
    /// Gets the hardware signals routed to the given computation node signal.
    /// </summary>
    IHWSignal[] GetRoutedHWSignals(ICNSignal cnSignal);

    /// <summary>
    /// Gets the computation node signal routed to the given hardware signal.
    /// </summary>
    ICNSignal GetRoutedCNSignal(IHWSignal hwSignal);

    /// <summary>
    /// Routing of digital signals.
    /// </summary>
    IList<HardwareRouting> DigitalRouting { get; set; }

    /// <summary>
    /// Routing of analog signals.
    /// </summary>
    IList<HardwareRouting> AnalogRouting { get; set; }

    /// <summary>
    /// Indicate progress for hardware system routing updates.
    /// </summary>
    event HardwareProgressEventHandler Progress;

    /// <summary>
    /// Gets the migrated HTF file.
    /// </summary>
    string MigrateHtfFile { get; }
  }
}
