/*
 * Builds a computation node from the module's position, properties and plugin, then registers each
 * of its components, channels and signals through the module's creator objects. Nested
 * sub-components are flattened: every component at any depth is added as its own entry, in
 * depth-first order.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using System.Collections.Generic;
    using torneTec.HostCoreServer.AssemblyLoad;
    using ParameterCreator = torneTec.HostCoreServer.AssemblyLoad.ParameterCreator;
    using torneTec.HostCoreServer.HWSystem.Frame;
    using torneTec.HostCoreServer.HWSystem.Frame.Plugins;

    /// <summary>
    /// Task to create the components, channels and signals of a computation node
    /// </summary>
    public class ComputationNodeInitRole : ITask
    {
        private IComputationNodePlugin mPlugin;
        private IIONode module;

        internal ComputationNodeInitRole(IComputationNodePlugin plugin)
        {
            this.mPlugin = plugin;
        }

        public string FullName
        {
            get
            {
                return "Init.InitModule";
            }
        }

        /// <summary>
        /// Must be set before Execute, and its ModulePosition has to be a RapidProPosition or the
        /// cast in Execute throws.
        /// </summary>
        [ParameterAttribute("HardwareObject")]
        public IIONode HardwareObject
        {
            get
            {
                return this.module;
            }

            set
            {
                this.module = value;
            }
        }

        public bool Execute()
        {
            var computationNode =
                new Frame.Legacy.ComputationNode(
                    (RapidProPlugin.RapidProPosition)this.module.ModulePosition, this.module.Properties, this.mPlugin);
            torneTec.HostCoreServer.HWSystem.Frame.Builder.IIOComponentCreator componentCreator = this.module.GetComponentCreator();
            foreach (var component in GetComponents(computationNode))
            {
                // One component is added for each flattened component, so a parent and its
                // children become separate sibling entries.
                torneTec.HostCoreServer.HWSystem.Frame.Builder.IIOChannelCreator channelCreator = componentCreator.AddComponent().GetChannelCreator();
                foreach (var channel in component.Channels)
                {
                    // Channels are created by the channel's own number, not by their position in
                    // the list.
                    torneTec.HostCoreServer.HWSystem.Frame.Builder.IIOSignalCreator signalCreator = channelCreator.AddChannel(channel.ChannelNumber).GetSignalCreator();
                    foreach (var signal in channel.Signals)
                    {
                        // Each signal is placed at slot 0 with its backplane pin number and its
                        // signal type name, and carries Name and Desc as parameters.
                        signalCreator.AddSignal(
                            new SignalPosition(0, (uint)signal.BackplanePinNumber, signal.SigType.ToString()),
                            ParameterCreator.Create.Add("Name", signal.Name).Add("Desc", signal.Desc).Finish);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Visits top-level components in order and expands each one with GetSubComponents;
        /// evaluation is lazy, so the tree is walked while Execute consumes it.
        /// </summary>
        private IEnumerable<ICNComponent> GetComponents(IComputationNode cn)
        {
            foreach (var component in cn.Components)
            {
                foreach (var subComponent in GetSubComponents(component))
                {
                    yield return subComponent;
                }
            }
        }

        /// <summary>
        /// Pre-order: a component A with child B, which in turn has child C, yields A, B, C; each
        /// nesting level adds one more iterator layer.
        /// </summary>
        private IEnumerable<ICNComponent> GetSubComponents(ICNComponent parent)
        {
            yield return parent;
            foreach (var component in parent.SubComponents)
            {
                foreach (var subComponent in GetSubComponents(component))
                {
                    yield return subComponent;
                }
            }
        }
    }
}
