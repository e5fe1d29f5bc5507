/*
 * Builds a BDH application "Rig" in a new project "Hil" inside a fresh temporary folder and prints
 * each step. It makes a device block and a function block with their components' topology
 * builders, checks two port combinations and links a device port to a signal port. It optionally
 * adds the hardware topology and a module block, then assigns the signal a hardware channel. It
 * places the function and the link in a working view and walks that view's signal chain. The
 * project is then saved, removed, reopened from the file and printed again, and finally removed,
 * with the folder deleted. One ISystemConfiguration, sc, carries all state until the reopen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructures.SignalChain;
using torneTec.ConfigurationDesk.HCSAccess.SignalChain;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfigurationComponents;
using torneTec.HostCoreServer.TopologyEditing;

namespace CoreScript
{
    /// <summary>
    /// The jobs of a "BDH" application: its five components, a device block and a function block made through
    /// their components, a device port linked to a signal port, a hardware channel assigned to the signal port, a working
    /// view made through the working-view builder and the signal chain of that view (025); the project saved and reopened.
    /// </summary>
    internal static class BdhJobs
    {
        /// <summary>
        /// When deviceTopology is null, no hardware topology or module block is added before the
        /// channel request is assigned, and the reopened topology is compared with null.
        /// </summary>
        public static void Run(ICoreManagement core, torneTec.HostCoreServer.HWSystem.ITopology deviceTopology)
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets a folder of its
            // own.
            string folder = Path.Combine(Path.GetTempPath(), "CoreScript-bdh-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The project manager is fetched by name from the core's components and cast.
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            ICoreProject project = projects.Create("Hil", folder);
            ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create("Rig", "BDH").SystemConfigurationComp;
            // GetComponent is called twice per type, once for the name and once for the runtime
            // type name.
            foreach (ComponentType type in new[] { ComponentType.HardwareTopology, ComponentType.ModelTopology, ComponentType.FunctionLibrary, ComponentType.DeviceTopology, ComponentType.ExternalWiring })
                Console.WriteLine("BDH component " + sc.GetComponent(type).Name + ": " + sc.GetComponent(type).GetType().FullName);

            // a device and a function, each made by its component's topology builder and put into the configuration
            sc.NewConfiguration();
            // AddPort chains name, direction, signal type and a flag; the sensor gets Out as an
            // Outport and Level as an OutportNegated.
            ElementClass sensor = new ElementClass(ComponentType.DeviceTopology, "Sensor")
                .AddPort("Out", SignalDirection.Outport, "Analog", true).AddPort("Level", SignalDirection.OutportNegated, "Analog", true);
            // Of the three function ports, only Value passes true for the flag.
            ElementClass voltageIn = new ElementClass(ComponentType.FunctionLibrary, "VoltageIn")
                .AddPort("Signal", SignalDirection.Outport, "Analog", false).AddPort("Inverted", SignalDirection.OutportInverted, "Analog", false).AddPort("Value", SignalDirection.Output, "Analog", true);
            // Both blocks are made after NewConfiguration; the loop below prints whether each is
            // part of the configuration.
            IBlock device = (IBlock)sc.GetTopologyBuilder(ComponentType.DeviceTopology).CreateElement(sensor, null, null);
            IBlock function = (IBlock)sc.GetTopologyBuilder(ComponentType.FunctionLibrary).CreateElement(voltageIn, null, null);
            foreach (IBlock block in new[] { device, function })
                Console.WriteLine(sc.GetComponent(block.Component).Name + " block " + block.Name + " in the configuration " + sc.IsPartOfConfiguration(block) + ": ports "
                    + string.Join(", ", sc.GetPortsFromBlock(block).Select(p => p.Name + " (" + p.GetType().Name + ", " + p.Direction + ")")));

            // device port to signal port: the link manager's device-to-signal extension (053) decides by the directions
            IPort deviceOut = Port(device, "Out"), signal = Port(function, "Signal"), inverted = Port(function, "Inverted");
            // Checks two combinations, both ending at Inverted: Out (Outport) and Level
            // (OutportNegated). CheckPortCombination only reports a state and creates no link.
            foreach (IPort[] ports in new[] { new[] { deviceOut, inverted }, new[] { Port(device, "Level"), inverted } })
            {
                ILinkStateInformation check = sc.CheckPortCombination(ports[0], ports[1], null);
                Console.WriteLine(ports[0].Name + " (" + ports[0].Direction + ") -> " + ports[1].Name + " (" + ports[1].Direction + ") checked: " + check.State + " " + string.Join(", ", check.LinkInformation));
            }
            // The one real link, from Out to Signal, is added to the working view further down.
            ILink link = sc.CreateLink(deviceOut, signal);
            Console.WriteLine("link " + link.InnerPort.Name + " -> " + link.OuterPort.Name + ": " + link.State);

            // the function's signal requests a hardware channel: the resource manager (020) assigns one of the hardware's channels
            IHwResourceManagement resources = sc.HwResourceManagement;
            // The module block comes from the module whose DSNumber is 1626; First throws if there
            // is none.
            if (deviceTopology != null)
            {
                ((ITopologyComponent)sc.GetComponent(ComponentType.HardwareTopology)).AddToTopology(deviceTopology);
                sc.CreateBlock(deviceTopology.SCModules.First(m => m.DSNumber == 1626));
            }
            // Throws InvalidOperationException if no request of the function has SignalName
            // "Signal".
            IChannelRequest request = resources.Requirements.GetHwRequirements(function).First(r => r.SignalName == "Signal");
            // String operands are evaluated left to right, so AssignToFirstAvailable runs before
            // GetMappedChannel and GetMappingState, which therefore report the state after the
            // assignment.
            Console.WriteLine("channel requests of " + function.Name + ": " + string.Join(", ", resources.Requirements.GetHwRequirements(function).Select(r => r.SignalName))
                + "; hardware channels " + resources.AllChannels.Count + "; " + request.SignalName + " assigned: " + resources.AssignToFirstAvailable(request)
                + " to " + resources.GetMappedChannel(request) + " (" + resources.GetMappingState(request) + "), its pins " + string.Join(", ", resources.GetMappedConnectorPins(signal).Select(p => p.Name)));

            // a working view made by the working-view builder (053), holding the function block, and its signal chain (025)
            ITopologyBuilder views = sc.ArrangementBuilder;
            // The view is created from the builder's element class named "Arrangement"; the class
            // list is fetched once to print and again to pick from.
            Console.WriteLine("working-view builder " + views.GetType().Name + " creates: " + string.Join(", ", views.GetCreatableElementClasses(null, null).Select(c => c.Name)));
            IArrangement view = (IArrangement)views.CreateElement(views.GetCreatableElementClasses(null, null).First(c => c.Name == "Arrangement"), null, null);
            // Both the function block and the link go into the view.
            view.Add(function);
            view.Add(link);
            Console.WriteLine("working view " + view.Name + ": blocks " + string.Join(", ", view.Blocks.Select(b => b.Name)) + ", links " + view.Links.Count);
            ISignalChain<object> chain = SignalChain(sc, view);
            // For each column, every block's pins are listed as left top nodes then right top
            // nodes. Each pin is followed by a bracketed "block/port - block/port" list for every
            // connection at that pin.
            for (int column = 0; column < chain.NumberOfColumns; column++)
                foreach (IBlock block in chain.BlocksOfColumn(column).Cast<IBlock>())
                    Console.WriteLine("signal chain column " + column + ": " + block.Name + ", pins " + string.Join(", ", chain.LeftPinsOfBlock(block).TopNodes.Concat(chain.RightPinsOfBlock(block).TopNodes).Cast<IPort>()
                        .Select(p => p.Name + string.Concat(chain.ConnectionsOfPin(p).Cast<ILink>().Select(l => " [" + string.Join(" - ", chain.PinsOfConnection(l).Cast<IPort>().Select(q => q.MainBlock.Name + "/" + q.Name)) + "]")))));

            // the project saved and reopened (043): the application, its components' blocks, links and working views come back, and
            // the signal's channel, on the hardware topology that the application reads back from the device's inventory
            string file = Path.Combine(folder, "Hil.xml");
            // The in-memory project is removed before the file is opened, so what is printed below
            // is what Open reads from Hil.xml.
            project.Save(file);
            projects.Remove("Hil");
            ISystemConfiguration reopened = (ISystemConfiguration)projects.Open(file).Applications.Item("Rig").SystemConfigurationComp;
            // A link appears in the lists of both blocks it joins, so Distinct prints it once.
            Console.WriteLine("reopened BDH application Rig (" + reopened.ApplicationType + "): blocks " + string.Join(", ", reopened.GetAllBlocks().Select(b => b.Name))
                + "; links " + string.Join(", ", reopened.GetAllBlocks().SelectMany(reopened.GetLinksFromBlock).Distinct().Select(l => l.InnerPort.Name + " -> " + l.OuterPort.Name + " " + l.State))
                + "; working views " + string.Join(", ", reopened.GetArrangements().Select(a => a.Name + " (" + a.Ports.Count + " port(s))")));
            // The function block is looked up by name, because the earlier object belongs to the
            // removed project.
            IChannelRequest reopenedRequest = reopened.HwResourceManagement.Requirements.GetHwRequirements(reopened.GetAllBlocks().First(b => b.Name == function.Name)).First(r => r.SignalName == "Signal");
            IHwResourceManagement reopenedResources = reopened.HwResourceManagement;
            // The printed flag is true when the reopened hardware topology's first root is a
            // different object from the deviceTopology passed in.
            Console.WriteLine("channel of " + reopenedRequest.SignalName + " after reopening: " + reopenedResources.GetMappedChannel(reopenedRequest) + " (" + reopenedResources.GetMappingState(reopenedRequest) + ") of the application's own hardware topology "
                + (reopened.GetComponent(ComponentType.HardwareTopology).TreeRoots[0] != deviceTopology) + ", its pins " + string.Join(", ", reopenedResources.GetMappedConnectorPins(Port(reopened.GetAllBlocks().First(b => b.Name == function.Name), "Signal")).Select(p => p.Name)));
            // Removes the reopened project before its folder is deleted.
            projects.Remove("Hil");
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Searches inner ports, then outer ports, and returns the first with the name; throws if
        /// none matches.
        /// </summary>
        private static IPort Port(IBlock block, string name)
        {
            return block.InnerPorts.Cast<IPort>().Concat(block.OuterPorts.Cast<IPort>()).First(p => p.Name == name);
        }

        // the desk's signal chain of working views (025), as the desk's signal chain view creates it
        private static ISignalChain<object> SignalChain(ISystemConfiguration sc, IArrangement view)
        {
            // Looks up the generic signal chain type by name in the assembly of
            // SignalChainMenuItems and closes it over object; if the lookup returns null,
            // MakeGenericType throws NullReferenceException.
            Type chain = typeof(SignalChainMenuItems).Assembly.GetType("torneTec.ConfigurationDesk.HCSAccess.SignalChain.HCSSignalChain`1").MakeGenericType(typeof(object));
            // Invokes the static factory with no target, passing the configuration and an
            // ArrayList holding the one view.
            return (ISignalChain<object>)chain.GetMethod("SignalChainForWorkingViews").Invoke(null, new object[] { sc, new ArrayList { view } });
        }
    }
}
