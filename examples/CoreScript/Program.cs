using System;
using System.IO;
using System.Linq;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.DataModelDisplay;

namespace CoreScript
{
    /// <summary>
    /// Does an automation script's part: gets the core management, its version and components, and
    /// runs the components' jobs on input it makes, printing the results.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // the core in-process, as the start creates it (HCSProvider joins when 004/013 build)
            ICoreManagement core = new CoreManagement();
            Console.WriteLine(core.Version.String);
            IComponentsManagement management = (IComponentsManagement)core.Components;
            management.Create("torneTec.HostCoreServer.AssemblyLoaderCoreComponent, torneTec.Hcs.AssemblyLoaderCoreComponent");
            foreach (ICoreComponent component in core.Components)
            {
                Console.WriteLine("component: " + component.Name);
            }

            // installed plugins (009)
            IPluginLoaderCoreComponent pluginLoader = (IPluginLoaderCoreComponent)core.Components.Item("PluginLoader");
            IAdapterPlugin installed = (IAdapterPlugin)pluginLoader.ShowInstalledPlugins();
            foreach (var context in installed.Contexts)
            {
                Print(context.Value, "  ");
            }

            // the COM-facing assembly loader (017) creates an object by type and assembly name
            IAssemblyLoaderCoreComponent assemblyLoaderComponent = (IAssemblyLoaderCoreComponent)core.Components.Item("AssemblyLoader");
            object created = assemblyLoaderComponent.CreateAssemblyLoader().CreateObject("torneTec.HostCoreServer.CoreManagement", "torneTec.Hcs.CoreManagement");
            Console.WriteLine("assembly loader created: " + created.GetType().FullName);

            MessageWrapper.InstallDisplay(new ConsoleDisplay());
            string folder = Path.Combine(Path.GetTempPath(), "CoreScript-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            // projects (043) through the project manager that the core created
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            ICoreProject project = projects.Create("Demo", folder);
            string projectFile = Path.Combine(folder, "Demo.xml");

            // an application of the project (024), its configuration stored in its package (046)
            ICoreApplication application = project.Applications.Create("Appl1", "PSSC");
            Console.WriteLine("application created: " + application.Name + ", system configuration " + (application.SystemConfigurationComp == null ? "missing" : "loaded"));
            application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION, folder);
            application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION_CONFIGURATIONROOT, folder);
            application.ConfigurationFileName = "Appl1.cfg";
            string configurationFile = Path.Combine(folder, "Appl1.cfg");
            Console.WriteLine("application saved: " + ((ISerializeApplication)application).Save());
            Console.WriteLine("configuration in the package: " + File.ReadAllText(configurationFile).Replace(Environment.NewLine, " "));
            Console.WriteLine("configuration imported again: " + ((ISerializeApplication)application).ImportConfiguration(configurationFile));

            project.Save(projectFile);
            Console.WriteLine("project saved: " + File.ReadAllText(projectFile).Replace(Environment.NewLine, " "));
            projects.Remove("Demo");
            ICoreProject reopened = projects.Open(projectFile);
            Console.WriteLine("project reopened: " + reopened.Name + " with " + reopened.Applications.Count + " application(s); projects: " + string.Join(", ", (string[])projects.Names));
            ICoreApplication opened = reopened.Applications.Item("Appl1");
            Console.WriteLine("application opened: " + opened.Name + ", its configuration imported from the package: " + ((ISerializeApplication)opened).ImportConfiguration(configurationFile));
            projects.Remove("Demo");
            Console.WriteLine("project closed; projects: " + projects.Count);
            try
            {
                projects.Open(Path.Combine(folder, "missing", "Demo.xml"));
            }
            catch (Exception e)
            {
                Console.WriteLine("wrong path: " + e.GetType().Name + ": " + e.Message);
            }
            Directory.Delete(folder, true);

            // core message container (037) of a warning, with a sub container, submitted to the log once
            CoreMessageContainer container = new CoreMessageContainer(new ScriptMessage(Severity.Warning, 1));
            container.AddSubContainer(new CoreMessageContainer(new ScriptMessage(Severity.Info, 2)));
            IMessage submitted = container.SubmitToLog();
            Console.WriteLine("message container: " + container.Status + ", submitted once: " + (submitted == container.SubmitToLog()));

            // the core's platform manager (030), the core component "HardwarePeripheryManager" that the start registers,
            // loads the hardware access (011) at start-up, which finds the stand-in device
            management.Create("torneTec.HostCoreServer.CorePlatformManager, 030_torneTecHostCoreServer");
            CorePlatformManager platformManager = (CorePlatformManager)core.Components.Item("HardwarePeripheryManager");
            platformManager.CompleteStartup();
            for (int wait = 0; wait < 200 && (platformManager.DeviceList.Count == 0 || ((IDeviceHandle)platformManager.GenerateDeviceList()[0]).Device == null); wait++)
            {
                System.Threading.Thread.Sleep(50);
            }
            foreach (IDeviceHandle device in platformManager.DeviceList)
            {
                Console.WriteLine("device: type " + device.DeviceType + ", COM serial " + device.ComSerialNumber + ", system serial " + device.SerialNumber + ", available " + device.Available);
                device.WriteModHWC(0, 0, 0, 1, 0, 0, new byte[] { 1, 2, 3 });
                Console.WriteLine("module memory read back: " + BitConverter.ToString(device.ReadModHWC(0, 0, 0, 1, 0, 0, 3)));
                Console.WriteLine("inventory words: " + device.ReadInventory().Length);
                // the device type 44 plugin (027) built the device's topology from its inventory (063)
                torneTec.HostCoreServer.HWSystem.ITopology topology = device.Device as torneTec.HostCoreServer.HWSystem.ITopology;
                foreach (torneTec.HostCoreServer.HWSystem.IHardwareObject element in topology == null ? new torneTec.HostCoreServer.HWSystem.IHardwareObject[0] : topology.GetElements(null))
                {
                    Console.WriteLine("  " + element.ModulePosition.ModuleType + " " + element.Name + " DS" + element.DSNumber + " at " + element.ModulePosition.GetId() + " in " + element.Parent.Name);
                    // the RapidPro plugin loader (075) gives the object's tasks from its plugin, found by DS number
                    torneTec.HostCoreServer.AssemblyLoad.IPluginLoader loader = new torneTec.HostCoreServer.HWSystem.Plugin.PluginLoader();
                    torneTec.HostCoreServer.HWSystem.RapidProPlugin.RapidProPosition position = (torneTec.HostCoreServer.HWSystem.RapidProPlugin.RapidProPosition)element.ModulePosition;
                    torneTec.HostCoreServer.HWSystem.Plugin.IVersionCompare plugin = torneTec.HostCoreServer.AssemblyLoad.AssemblyLoader.CreateObject<torneTec.HostCoreServer.HWSystem.Plugin.IVersionCompare>(torneTec.HostCoreServer.HWSystem.HWSystemClassStrings.BuildPluginString(element.DSNumber.ToString()));
                    Console.WriteLine("    plugin installed: " + loader.IsPluginInstalled(position) + (plugin == null ? "" : ", required version \"" + plugin.RequiredVersion + "\"") + ", tasks: " + string.Join(", ", loader.GetPlugin(position).Select(t => t.GetType().Name)));
                }
                // diagnosis (061) and monitoring: the topology's diagnosis handler hands out each object's helper; the
                // device polls its processor mode and reports each change (run: on, idle: off) to the handler
                torneTec.HostCoreServer.HWSystem.Frame.Builder.Topology frame = (torneTec.HostCoreServer.HWSystem.Frame.Builder.Topology)topology;
                Console.WriteLine("diagnosis handler: " + frame.DiagnosisHandler.GetType().FullName + ", helper of " + frame.GetElements("MC").First().Name + ": " + frame.GetElements("MC").First().DiagnoseHelper.GetType().Name);
                int stateChanges = 0;
                device.OnProcessorStateChange += (sender, e) => System.Threading.Interlocked.Increment(ref stateChanges);
                foreach (bool on in new[] { true, false })
                {
                    int before = stateChanges;
                    if (on) ((DeviceHandle)device).EnterRunMode(); else ((DeviceHandle)device).EnterIdleMode();
                    for (int wait = 0; wait < 100 && stateChanges == before; wait++) System.Threading.Thread.Sleep(50);
                    Console.WriteLine("monitoring " + (on ? "on" : "off") + ": processor " + frame.ReadProcessorMode() + ", state change reported " + (stateChanges > before));
                }
                ((DeviceHandle)device).raise_OnDiagnosisMessage(device, new RapidProDiagnosisEventArgs(new DeviceMessageValues(4, 0, 104), new uint[] { 1, 1, 1, 1, 0, 5, 1 }));
                Console.WriteLine("diagnosis message of the processor module: entries " + frame.GetElements("MC").First().DiagnoseHelper.GetDiagnosticEntries(1).Count);
                HardwareJobs.Run(device, frame);
            }
            Console.WriteLine("unknown serial: " + (platformManager.RequestDeviceHandle("1") == null ? "no handle" : "handle"));

            // the system configuration jobs of an application, on the hardware topology of the device
            ConfigurationJobs.Run(core, platformManager);
            BdhJobs.Run(core, platformManager.DeviceList.Cast<IDeviceHandle>().Select(d => d.Device).OfType<torneTec.HostCoreServer.HWSystem.ITopology>().FirstOrDefault());
            platformManager.Disconnect();
            Console.WriteLine("platform manager shut down: devices " + platformManager.DeviceList.Count);
            // the routing of the layers the last writes changed is still activated on pool threads for some seconds: the
            // process ends them as .NET Framework ends background threads, where returning from Main would have Mono abort
            // them into the hardware access's handlers, which report each aborted activation as a routing failure
            Environment.Exit(0);
            return 0;
        }

        private sealed class ScriptMessage : BaseMessage
        {
            public ScriptMessage(Severity severity, int messageCode) : base(severity)
            {
                ModuleName = "CoreScript";
                MainModuleNumber = 213;
                SubModuleNumber = 1;
                MessageCode = messageCode;
            }
        }

        /// <summary>Prints every submitted message.</summary>
        private sealed class ConsoleDisplay : IShowMessage
        {
            public void Show(IMessage msg)
            {
                Console.WriteLine("message: " + msg);
            }

            public void Show(object obj)
            {
                Console.WriteLine("message: " + obj);
            }
        }

        private static void Print(IConsistentElement element, string indent)
        {
            IConsistentValue value = element as IConsistentValue;
            Console.WriteLine(indent + element.Name + (value != null ? " = " + value.Value : ""));
            IConsistentNode node = element as IConsistentNode;
            if (node != null)
            {
                foreach (IConsistentElement child in node)
                {
                    Print(child, indent + "  ");
                }
            }
        }
    }
}
