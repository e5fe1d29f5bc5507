using System.Diagnostics;
using System.Linq;
using System.Threading;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    public class Part075Tests
    {
        private static RapidProPosition Module(uint dsNumber)
        {
            return new RapidProPosition(1, 1, 1, 1, 2, new uint[] { 0x1000 }, dsNumber, 0, 0, "SC");
        }

        [Fact]
        public void PluginOfAModuleIsLoadedByItsDSNumberAndAMissingOneIsReportedNotInstalled()
        {
            IPluginLoader loader = new PluginLoader();

            Assert.True(loader.IsPluginInstalled(Module(1626)));
            var tasks = loader.GetPlugin(Module(1626)).Select(t => t.GetType().Name).ToList();
            Assert.Contains("HWModuleInitRole", tasks);
            Assert.Contains("ReadConfigurationTask", tasks);
            Assert.Contains("VersionCompareTask", tasks);

            // No plugin DS1511 exists: reported as not installed; no plugin, configuration or version tasks.
            Assert.False(loader.IsPluginInstalled(Module(1511)));
            Assert.Equal(new[] { "HWModuleInitRole", "Initialization", "TranslatorDomainTask", "ConfigurationTranslatorDomainTask", "DianoseTask" },
                         loader.GetPlugin(Module(1511)).Select(t => t.GetType().Name).ToArray());
        }

        [Fact]
        public void TheLoaderGivesThePluginTasksOfAModuleOfTheDeviceAsThePlatformManagerFoundIt()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Stopwatch watch = Stopwatch.StartNew();
            while ((manager.DeviceList.Count == 0 || manager.DeviceList.First().Device == null) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }

            ITopology topology = (ITopology)manager.DeviceList.First().Device;
            IHardwareObject module = Assert.Single(topology.GetElements("SC"));
            RapidProPosition position = (RapidProPosition)module.ModulePosition;
            IPluginLoader loader = new PluginLoader();

            Assert.Equal(1626u, position.DSNumber);
            Assert.True(loader.IsPluginInstalled(position));
            var tasks = loader.GetPlugin(position).Select(t => t.GetType().Name).ToList();
            Assert.Contains("ReadConfigurationTask", tasks);
            Assert.Contains("VersionCompareTask", tasks);
            manager.Disconnect();
        }
    }
}
