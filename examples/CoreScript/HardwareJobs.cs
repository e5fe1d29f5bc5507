using System;
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame.Builder;

namespace CoreScript
{
    /// <summary>The hardware system's task lists (075) on the device's topology, through its hardware access (042)
    /// to the stand-in's module memory: mounting and configuration written and read back, names and versions.</summary>
    internal static class HardwareJobs
    {
        internal static void Run(IDeviceHandle device, Topology frame)
        {
            HWModule sc = (HWModule)frame.GetElements("SC").First();
            // the "Init" tasks ran when the topology was built: versions compared, names read, parameters attached
            Console.WriteLine("firmware of " + sc.Name + ": " + sc.Data.GetValue("Version\\SWVer").Value + ", update required: " + sc.UpdateRequired);
            device.WriteModHWC(1, 1, 2, 1, 0, 0x1000, System.Text.Encoding.UTF8.GetBytes("IO board A\0"));
            Console.WriteLine("board names read: " + frame.RunTasks("Init.Name") + " task(s), IOBoard: " + ((Board)frame.GetElements("Board").Last()).Data.GetValue("General\\Name").Value);

            frame.RunTasks("Read.Mounting");
            IConsistentNode mounting = sc.Properties.GetNode("Mounting Parameters");
            Console.WriteLine("mounting parameters read: " + Values(mounting));
            mounting.GetValue("UMIN").Value = 1.0;
            mounting.GetValue("UMAX").Value = 8.0;
            Console.WriteLine("mounting written: " + frame.RunTasks("Write.Mounting") + " task(s)");
            mounting.GetValue("UMIN").Value = 0.0;
            frame.RunTasks("Read.Mounting");
            Console.WriteLine("mounting read back: " + Values(sc.Properties.GetNode("Mounting Parameters")));

            IConsistentNode configuration = ((IDataModelNode)sc.ConfigElement.ConfigData).ConsistentNode;
            IConsistentValue voltage = configuration.GetValue("Channel 2\\Configuration\\Output Voltage");
            voltage.Value = 5.0;
            Console.WriteLine("configuration written: " + frame.RunTasks("Write.Configuration") + " task(s)");
            voltage.Value = 0.0;
            frame.RunTasks("Read.Configuration");
            Console.WriteLine("configuration read back, channel 2 output voltage: " + voltage.Value);

            // routing (Init.Routing): the module's pins joined to the processor's signals through the IO board's
            // routing table; the connector's pins from its plugin; the board's plugin routes no connector-type pin
            Board io = (Board)frame.GetElements("Board").Last();
            Console.WriteLine("routing table of " + io.Name + ", digital: " + string.Join(" ", io.DigitalRouting.Select(slot => string.Join(",", slot))));
            IONode processor = (IONode)frame.GetElements("MC").First();
            foreach (Signal signal in processor.Components.SelectMany(c => c.Channels).SelectMany(c => c.Signals).Where(s => s.RoutedSignals.Count > 0))
            {
                Console.WriteLine("  " + signal + " <- " + string.Join(", ", signal.RoutedSignals.Select(r => r.ToString())));
            }
            ConnectorObject connector = (ConnectorObject)frame.GetElements("CON").First();
            Console.WriteLine("connector pins of " + connector.Name + ": " + connector.Pins.Count + ", routed: " + connector.Pins.Cast<Signal>().Count(p => p.RoutedSignals.Count > 0));
        }

        private static string Values(IConsistentNode node)
        {
            return node == null ? "none" : string.Join(", ", node.OfType<IConsistentValue>().Select(v => v.Name + "=" + v.Value));
        }
    }
}
