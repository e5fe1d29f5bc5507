using System;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.ConfigurationDesk.HcsProvider.EventHandlerInstaller;
using torneTec.HostCoreServer;

namespace torneTec.Hcs.CoreFrame
{
    /// <summary>
    /// The core process: starts the core management with its components, prints what it started,
    /// serves until standard input closes and then shuts the components down.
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

            ICoreManagement core = new CoreManagement();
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

            Console.WriteLine(core.Version.String);
            Console.WriteLine("components: " + core.Components.Count);
            foreach (ICoreComponent component in core.Components)
            {
                Console.WriteLine("  " + component.Name + " (" + component.GetType().FullName + ")");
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
            Console.WriteLine("shut down");
            return 0;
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
