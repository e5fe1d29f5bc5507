using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.HWSystem
{
    /// <summary>
    /// The topology builder of the hardware component (<see cref="HWSysSpec.TopologyBuilder"/>): the hardware
    /// elements it creates are the module blocks of the devices' topologies, put into the system configuration
    /// (one of the class asked for that is not yet in it); deleting one takes it out again. The topology itself
    /// comes from the devices, so its elements are neither moved nor copied.
    /// </summary>
    public class HardwareTopologyBuilder : ITopologyBuilder
    {
        private readonly HWSysSpec component;
        private readonly ISystemConfiguration systemConfiguration;

        public HardwareTopologyBuilder(HWSysSpec component, ISystemConfiguration systemConfiguration)
        {
            this.component = component;
            this.systemConfiguration = systemConfiguration;
        }

        /// <summary>The module blocks of the component's trees that are not part of the hardware configuration.</summary>
        private List<IModuleBlock> Creatable()
        {
            List<IModuleBlock> modules = new List<IModuleBlock>();
            List<IModuleBlock> configured = component.HWConfig.Cast<IModuleBlock>().ToList();
            foreach (ITreeItem root in component.TreeRoots)
                HWSysSpec.Visit(root, block =>
                {
                    IModuleBlock module = block as IModuleBlock;
                    if (module is ITopologyElement && !configured.Contains(module) && !modules.Contains(module))
                        modules.Add(module);
                });
            return modules;
        }

        private static ITopologyClass ClassOf(IModuleBlock module) { return ((ITopologyElement)module).GetTopologyClass(); }

        /// <summary>The classes of the module blocks left to add; module blocks are created at the top only.</summary>
        public ICollection<ITopologyClass> GetCreatableElementClasses(ITopologyElement parent, ITopologyElement follower)
        {
            if (parent != null)
                return new ITopologyClass[0];
            return Creatable().Select(ClassOf).GroupBy(c => c.Name).Select(g => g.First()).ToList();
        }

        /// <summary>Puts the first module block of the class that is not part of the configuration into it.</summary>
        public ITopologyElement CreateElement(ITopologyClass topologyClass, ITopologyElement parent, ITopologyElement follower)
        {
            IModuleBlock module = Creatable().FirstOrDefault(m => ClassOf(m).Name == topologyClass.Name);
            if (module == null)
                throw new InvalidBlockTypeException("No " + topologyClass.Name + " module is left to add to the configuration.");
            IBlock block = systemConfiguration.CreateBlock(module);
            systemConfiguration.AddToConfiguration(block);
            return (ITopologyElement)block;
        }

        /// <summary>A module block of the hardware configuration can be taken out of it.</summary>
        public bool IsDeletable(ITopologyElement element)
        {
            return element is IModuleBlock && component.HWConfig.Cast<IModuleBlock>().Contains((IModuleBlock)element);
        }

        public void DeleteElement(ITopologyElement element)
        {
            systemConfiguration.RemoveFromConfiguration((IBlock)element);
        }

        [Obsolete("Use IsPastable or IsMovable instead.")]
        public bool IsInsertable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }

        public bool IsMovable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }

        public bool IsPasteable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }

        public void MoveElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
        {
            throw new NotSupportedException("The hardware topology comes from the devices: its elements are not moved.");
        }

        public ITopologyElement CopyElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower, bool deepCopy)
        {
            throw new NotSupportedException("The hardware topology comes from the devices: its elements are not copied.");
        }
    }
}
