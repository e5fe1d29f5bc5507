/*
 * Loads the DS1615 module plugin by its assembly-qualified type name and checks both its
 * required-version string and the per-module version table inside the plugin assembly. The table
 * is reached by reflection, so VersionInfo unwraps invocation errors to let the test see the
 * table's own exception.
 */
using System;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1615 module plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part019Tests
    {
        private static IVersionCompare Load()
        {
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1615Plugin, torneTec.Hcs.HWSystem.Plugin.DS1615");
        }

        private static string VersionInfo(object plugin, string dsIdentifier)
        {
            // Looks up the static GetVersionInfo on RequiredVersionTable in the plugin's own
            // assembly, which is found through the loaded object's type.
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            try
            {
                return (string)get.Invoke(null, new object[] { dsIdentifier });
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the inner exception so that Assert.Throws sees ArgumentNullException
                // rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        [Fact]
        public void RequiredVersionOfTheModuleAndOfAnUnknownId()
        {
            IVersionCompare plugin = Load();
            Assert.IsAssignableFrom<IHWModulePlugin>(plugin);
            Assert.Equal(@"Version\SWVer=1.3", plugin.RequiredVersion);
            Assert.Equal(@"Version\PICVer=1.3|Version\IoPlFwVer=1.3", VersionInfo(plugin, "DS1601"));
            // An unknown identifier yields an empty string, whereas null throws.
            Assert.Equal("", VersionInfo(plugin, "DS9999"));
            Assert.Throws<ArgumentNullException>(() => VersionInfo(plugin, null));
        }
    }
}
