using System;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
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
            return 0;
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
