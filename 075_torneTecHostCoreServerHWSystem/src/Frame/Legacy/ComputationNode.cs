/*
 * Represents a computation-node module and loads its components through a plugin during
 * construction. The constructor stores the node data, position and plugin, then calls StartInit.
 * StartInit has the plugin's CreateMCModule fill the component list, using CreateMCComponent as
 * the factory, and then gathers every signal of every component and subcomponent into one flat
 * list. Two lookups translate between a backplane pin number and the triple of converter type,
 * unit number and local channel number by scanning the top-level components. Exceptions raised
 * while loading are caught and ignored, so they never make construction fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem.Legacy;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;
    using IComputationNodePlugin = torneTec.HostCoreServer.HWSystem.IComputationNodePlugin;
    using IFinetunePin = torneTec.HostCoreServer.HWSystem.IFinetunePin;
    using IPinPosition = torneTec.HostCoreServer.HWSystem.Plugin.IPinPosition;
    using VersionCompare = torneTec.HostCoreServer.HWSystem.Plugin.VersionCompare;
    using IVersionCompare = torneTec.HostCoreServer.HWSystem.Plugin.IVersionCompare;

    [Serializable()]
    [DebuggerDisplay("Computation node with {components.Count} CNComponents ({channels.Count} channels)")]
    [ComVisible(true)]
    internal class ComputationNode : HardwareObject, IComputationNode
    {
        #region Member variables

        readonly INode data;

        [NonSerialized]
        readonly List<ICNChannel> channels = new List<ICNChannel>();

        [NonSerialized]
        List<ICNComponent> components = new List<ICNComponent>();

        /// <summary>
        /// The field is set from the constructor argument and then re-read through VersionPlugin
        /// during initialisation. Because it is NonSerialized, a deserialized node has no plugin.
        /// </summary>
        [NonSerialized]
        IComputationNodePlugin mPlugin;

        readonly ModulePositionWrapper position;

        /// <summary>
        /// CollectSignals fills this list, and every signal in it is a CNSignal. It is not marked
        /// NonSerialized, unlike the component list.
        /// </summary>
        readonly List<ICNSignal> routingHelpSignals = new List<ICNSignal>();

        #endregion //Member variables

        #region Constructor

        internal ComputationNode(RapidProPosition pos, INode data, IComputationNodePlugin plugin)
            : base(pos)
        {
            this.data = data;
            position = new ModulePositionWrapper(pos);
            mPlugin = plugin;
            // This call must stay last, because InitializeCnNode reads mPlugin and components and
            // hands this node to every new CNComponent.
            StartInit();
        }
        #endregion //Constructor

        #region IComputationNode Members


        public System.Collections.Generic.ICollection<ICNComponent> Components
        {
            get { return components.AsReadOnly(); }
        }


        #endregion

        #region IHardwareObject Members



        /// <summary>
        /// InitializeCnNode reads the plugin back through this override and casts it to
        /// IComputationNodePlugin.
        /// </summary>
        public override IVersionCompare VersionPlugin
        {
            get { return mPlugin; }
        }


        #endregion

        #region Private methods


        /// <summary>
        /// This is the factory handed to the plugin. Each call builds a CNComponent bound to this
        /// node, so its signals take this node's module position.
        /// </summary>
        public ICNComponent CreateMCComponent(IList<MCComponentPart> mcComponentParts)
        {
            return new CNComponent(mcComponentParts, this);
        }

        /// <summary>
        /// Returns the backplane pin of the first signal in the matching channel. It returns -1
        /// when no top-level component matches both converterType and unitNo, when no channel has
        /// localChannelNo, or when that channel has no signals. localChannelNo is 1-based, so 1
        /// selects the first channel in the component's list. SubComponents are not searched.
        /// </summary>
        public int FindBackPlanePinNumber(string converterType, uint unitNo, uint localChannelNo)
        {
            foreach (ICNComponent mccomponent in components)
            {
                if (mccomponent.UnitNo == unitNo && mccomponent.TypeName == converterType)
                {
                    foreach (ICNChannel channel in mccomponent.Channels)
                    {
                        if (channel.ChannelNumber == localChannelNo)
                        {
                            foreach (ICNSignal mccomponentpin in channel.Signals)
                            {
                                return mccomponentpin.BackplanePinNumber;
                            }
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// This is the reverse of FindBackPlanePinNumber: the first signal whose pin equals
        /// backplaneNumber sets all three outputs. When nothing matches, the outputs stay 0, 0 and
        /// an empty string. For CNChannel objects, localChannelNo 0 therefore marks a miss, since a
        /// listed channel numbers from 1.
        /// </summary>
        public void FindCNSignalPosition(int backplaneNumber, out uint unitNo, out uint localChannelNo, out string converterType)
        {
            unitNo = 0;
            localChannelNo = 0;
            converterType = "";
            foreach (ICNComponent mccomponent in components)
            {
                foreach (ICNChannel channel in mccomponent.Channels)
                {
                    foreach (ICNSignal mccomponentpin in channel.Signals)
                    {
                        if (mccomponentpin.BackplanePinNumber == backplaneNumber)
                        {
                            unitNo = mccomponent.UnitNo;
                            localChannelNo = channel.ChannelNumber;
                            converterType = mccomponent.TypeName;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The walk is depth-first, so a component's subcomponent signals are added before the
        /// signals of its own channels.
        /// </summary>
        private void CollectSignals(ICollection<ICNComponent> components)
        {
            foreach (ICNComponent component in components)
            {
                CollectSignals(component.SubComponents);
                foreach (ICNChannel channel in component.Channels)
                {
                    // The loop variable is typed CNSignal, so each ICNSignal is cast. Any other
                    // ICNSignal type throws InvalidCastException, which StartInit then catches.
                    foreach (CNSignal signal in channel.Signals)
                    {
                        routingHelpSignals.Add(signal);
                    }
                }
            }
        }

        private void InitializeCnNode()
        {
            // For this class VersionPlugin returns mPlugin, so the cast gives back the same
            // object, or null if the plugin does not implement IComputationNodePlugin. A null
            // plugin leaves the node with no components.
            mPlugin = VersionPlugin as IComputationNodePlugin;
            if (mPlugin != null)
            {
                // The plugin receives the live component list and the factory. Signals are
                // collected only after it returns.
                mPlugin.CreateMCModule(components, CreateMCComponent);
                //the actual ComputationNode has finished loading components
                CollectSignals(components);
            }
        }

        /// <summary>
        /// FileLoadException, FileNotFoundException and any other exception are all ignored alike.
        /// A failure inside CreateMCModule therefore skips signal collection, leaving the routing
        /// list empty.
        /// </summary>
        private void StartInit()
        {
            try
            {
                InitializeCnNode();
            }
            catch (FileLoadException)
            {

            }
            catch (FileNotFoundException)
            {

            }
            catch
            {

            }
        }

        #endregion //Private methods
    }
}
