using System;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>All descendants can be used to shared some plugin-specific attributes.</summary>
  public interface IPlugin
  {
    /// <summary>Gets the version number of the module.</summary>
    /// <value>The version number of the module</value>
    string Version { get; }

    /// <summary>Gets the long describing info of the current module.</summary>
    string Description { get; }

    /// <summary>Gets the name of the module.</summary>
    /// <value>The name of the module</value>
    string Name { get; }

    /// <summary>Gets the type of the plugin; hardware, peripheraldevice, simulink, builder, comparer, interlinkage, documentation</summary>
    /// <value>The PluginType</value>
    string PluginType { get; }

    /// <summary>Gets a priority for default plugin handling.</summary>
    /// <value>The Priority</value>
    int Priority { get; }
  }
}
