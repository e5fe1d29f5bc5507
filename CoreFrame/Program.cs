using System;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.LicenseSet;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.ServiceProvider;
using torneTec.ConfigurationDesk.HcsProvider;
using torneTec.ConfigurationDesk.HcsProvider.EventHandlerInstaller;
using torneTec.HostCoreServer;

namespace torneTec.Hcs.CoreFrame
{
    /// <summary>
    /// The core process: starts the core through the HCS provider (004: ConnectEarly, StartCore,
    /// ConnectToOtherComponents), creates the components of its registry, prints what it started,
    /// serves until standard input closes, then shuts the components down and disconnects.
    /// </summary>
    public static class Program
    {
        // components that the core host creates from its component registry besides those that
        // the core management creates itself
        private static readonly string[] RegisteredComponents =
        {
            "torneTec.HostCoreServer.AssemblyLoaderCoreComponent, torneTec.Hcs.AssemblyLoaderCoreComponent",
            "torneTec.HostCoreServer.CorePlatformManager, 030_torneTecHostCoreServer",
        };

        public static int Main(string[] args)
        {
            ConsoleDisplay display = new ConsoleDisplay();
            MessageWrapper.InstallDisplay(display);
            new EventHandlerInstaller().Install(display);
            // the licence set that the desk's licence helper asks (the stand-in answers "no licence")
            new ServiceProvider().RegisterService(new LicenseSetFactory(), typeof(ILicenseSetFactory).GUID);

            HCSProvider provider = new HCSProvider();
            provider.ConnectEarlyMethod();
            Console.WriteLine("core started: " + provider.StartCoreMethod() + ", started again: " + provider.StartCoreMethod());
            ICoreManagement core = provider.CoreManagementMethod();
            IComponentsManagement management = (IComponentsManagement)core.Components;
            foreach (string component in RegisteredComponents)
            {
                management.Create(component);
            }
            management.InitConnect(core);
            management.InitConnectToCoreComponents();
            management.InitCompleteStartup();
            // the collection passes no start-up or shut-down phase on to its components: the start does
            foreach (ICoreComponent component in core.Components)
            {
                (component as ICoreComponentInitialize)?.CompleteStartup();
            }
            provider.ConnectToOtherComponentsMethod();

            Console.WriteLine(core.Version.String);
            Console.WriteLine("components: " + core.Components.Count);
            foreach (ICoreComponent component in core.Components)
            {
                Console.WriteLine("  " + component.Name + " (" + component.GetType().FullName + ")");
            }
            IPlatformManager platformManager = provider.PlatformManagerMethod();
            for (int wait = 0; wait < 60 && platformManager.DeviceList.Count == 0; wait++)
            {
                System.Threading.Thread.Sleep(50);
            }
            Console.WriteLine("platform manager: " + platformManager.DeviceList.Count + " device(s)");
            foreach (IDeviceHandle device in platformManager.DeviceList)
            {
                PrintTopology(device);
            }
            Console.WriteLine("serving; close standard input to shut down");
            Console.Out.Flush();
            while (Console.In.ReadLine() != null)
            {
            }

            sbyte canShutdown;
            management.FinalRequestShutdown(out canShutdown);
            management.FinalRemoveComponentConnections();
            management.FinalDisconnect();
            foreach (ICoreComponent component in core.Components)
            {
                (component as ICoreComponentFinalize)?.Disconnect();
            }
            Console.WriteLine("shut down, core was running: " + provider.DisconnectMethod());
            return 0;
        }

        /// <summary>Prints the hardware objects of the device's topology (its inventory, read at start-up) with the plugin
        /// whose "Init" tasks ran for each.</summary>
        private static void PrintTopology(IDeviceHandle device)
        {
            for (int wait = 0; wait < 200 && device.Device == null; wait++)
            {
                System.Threading.Thread.Sleep(50);
            }
            HostCoreServer.HWSystem.ITopology topology = device.Device as HostCoreServer.HWSystem.ITopology;
            if (topology == null)
            {
                return;
            }
            foreach (HostCoreServer.HWSystem.IHardwareObject element in topology.GetElements(null))
            {
                var plugin = HostCoreServer.AssemblyLoad.AssemblyLoader.CreateObject<HostCoreServer.HWSystem.Plugin.IVersionCompare>(
                    HostCoreServer.HWSystem.HWSystemClassStrings.BuildPluginString(element.DSNumber.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                Console.WriteLine("  " + element.ModulePosition.ModuleType + " " + element.Name + " DS" + element.DSNumber + (plugin == null ? "" : ", plugin " + plugin.GetType().Name));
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
    }
}
