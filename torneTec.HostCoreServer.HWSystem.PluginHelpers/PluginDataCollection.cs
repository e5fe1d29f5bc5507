using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The parameters of one group of a plugin, generated for a module variant: the module's
    /// parameters directly, the channels' parameters in nodes "Channel n".
    /// </summary>
    [Serializable]
    public class PluginDataCollection : ConsistentNode
    {
        public PluginDataCollection(string groupName)
            : base(groupName)
        {
        }
    }
}
