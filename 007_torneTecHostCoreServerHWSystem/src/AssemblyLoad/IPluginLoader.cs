using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.AssemblyLoad
{
    /// <summary>Turns a module position into the tasks that serve that module; a hardware system's
    /// loader carries <see cref="PluginLoaderAttribute"/>.</summary>
    public interface IPluginLoader
    {
        bool IsPluginInstalled(ModulePosition position);

        ICollection<ITask> GetPlugin(ModulePosition position);
    }
}
