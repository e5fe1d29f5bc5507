/*
 * Declares the factory that assembles a topology: CreateTopology makes the root, and the other
 * Create methods make racks, boards, I/O nodes, modules, connectors and other objects at given
 * positions with their data nodes. In TopologyBuilder each Create method adds its object to the
 * topology from the last CreateTopology call, so that call must come first.
 */
using System.Collections.Generic;


namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
    /// <summary>Builds the hardware objects of a topology: the topology itself, racks, boards, modules and connectors.</summary>
    public interface ITopologyBuilder
    {
        INodeCreator GetNodeCreator(string kind);

        void SetSystemType(string systemType);

        ITopology CreateTopology(string name, ModulePosition position);

        IHardwareObject CreateRack(string name, ModulePosition position, INode data);

        IHardwareObject CreateBoard(string name, ModulePosition position, INode data, IDictionary<string, object> parameters);

        IHardwareObject CreateIONode(string name, ModulePosition position, INode data);

        IHWModule CreateHWModule(string name, INode data, ModulePosition position, IDictionary<string, object> parameters);

        /// <summary>
        /// TopologyBuilder forwards this to the four-argument overload with null parameters.
        /// </summary>
        IHWModule CreateHWModule(string name, INode data, ModulePosition position);

        IHardwareObject CreateConnector(string name, ModulePosition position, INode data);

        IHardwareObject CreateHardwareObject(string name, ModulePosition position, INode data);
    }

    /// <summary>Creates the data nodes attached to hardware objects.</summary>
    public interface INodeCreator
    {
        INode CreateNode(string name);
    }

}
