/*
 * Gives lazy access to the assembly's DS1635ResX resources: the first ResourceManager read creates
 * the manager for that resource name in this assembly, and later reads reuse it.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>The plugin's resources (DS1635ResX.resx): parameter definitions and channel texts.</summary>
    internal static class DS1635ResX
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("torneTec.HostCoreServer.HWSystem.Plugin.DS1635ResX", typeof(DS1635ResX).Assembly)); }
        }
    }
}
