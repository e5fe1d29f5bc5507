/*
 * Defines a board type with two analog-input channels, which carry a multivalue Voltage property,
 * and two digital-output channels. A board instance of that type becomes the resource manager's
 * provider. Three analog demands are then assigned one at a time, while the MappingChanged handler
 * prints each assignment and release as it happens; the board has only two analog inputs for the
 * three demands. The mapping is saved into a serialize node, written to a temporary XML file and
 * printed. It is then read back and loaded into a second manager that shares the first manager's
 * provider, and that manager is queried for each demand.
 */
using System;
using System.IO;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.HostCoreServer.Serialization;

// A system configuration's part: builds a board from its type, asks the resource manager for a
// channel for each model input (the third finds none free), saves the mapping to an XML file and
// loads it back into a new manager.
internal static class Program
{
    private static void Main()
    {
        var analogIn = new ChannelType();
        analogIn.AddProperty("Type", "AnalogIn");
        analogIn.AddMultivalueProperty("Voltage", 0, 10, 0);
        var digitalOut = new ChannelType();
        digitalOut.AddProperty("Type", "DigitalOut");
        var boardType = new BoardType("DS2211", "2211");
        boardType.AddChannelGroup(analogIn, 2);
        boardType.AddChannelGroup(digitalOut, 2);

        // The manager is given both the available type and the concrete board it assigns channels
        // from.
        var manager = new ResourceManager { ResourceTypes = new[] { boardType }, Provider = boardType.CreateInstance("DS2211") };
        manager.MappingChanged += (sender, e) =>
        {
            foreach (var added in e.AddedAssignments) Console.WriteLine($"  assigned {added.Key} -> {added.Value}");
            foreach (var removed in e.RemovedAssignments) Console.WriteLine($"  released {removed.Key} -> {removed.Value}");
        };
        Console.WriteLine($"board {manager.Provider.Id}: {manager.NumberOfFreeAtoms} free channels");

        var model = new ResourceRequirement("Model");
        model.AddConstraint(MappingConstraints.SameParent);
        foreach (var input in new[] { Tuple.Create("Speed", 5.0), Tuple.Create("Torque", 7.5), Tuple.Create("Temperature", 2.0) })
        {
            var demand = new AtomicResourceRequirement(input.Item1);
            demand.AddProperty("Type", "AnalogIn");
            demand.AddProperty("Voltage", input.Item2);
            // The demand joins the model before it is assigned, so model.Atomics lists all three
            // demands later, including any that were refused.
            model.AddAtomicResourceRequirement(demand);
            // Returns false when no free channel satisfies the demand's properties, and the
            // printed state shows the outcome.
            bool assigned = manager.AssignToFirstAvailable(demand);
            Console.WriteLine($"{demand.Id} ({input.Item2} V): {(assigned ? "assigned" : "refused, no free matching channel")}, state {manager.GetMappingState(demand)}");
        }

        var root = new CoreSerializeNodeClass("ResourceMapping");
        manager.SaveMapping(root);
        string file = Path.Combine(Path.GetTempPath(), "HwResourceMapping.xml");
        using (var writer = new StreamWriter(file))
        {
            new XmlSerializer().Write(writer, root);
        }
        Console.WriteLine("saved to " + file + ":");
        Console.WriteLine(File.ReadAllText(file));

        ICoreSerializeNode read;
        using (var reader = new StreamReader(file))
        {
            read = new XmlSerializer().Read(reader);
        }
        // The loaded manager gets only the provider, not ResourceTypes, and is filled solely from
        // the read node.
        var loaded = new ResourceManager { Provider = manager.Provider };
        loaded.LoadMapping(read);
        Console.WriteLine("loaded into a new manager:");
        foreach (var demand in model.Atomics)
        {
            // A demand without a mapped resource prints "(none)".
            Console.WriteLine($"  {demand.Id} -> {loaded.GetMappedResourceId(demand) ?? "(none)"}, state {loaded.GetMappingState(demand)}");
        }
        Console.WriteLine($"{loaded.NumberOfFreeAtoms} channels free");
    }
}
