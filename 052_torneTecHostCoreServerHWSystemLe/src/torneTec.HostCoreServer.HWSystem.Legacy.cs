/*
 * Presents frame-level hardware configuration objects through the block, channel, port and
 * position interfaces of the HostCoreServer configuration model. ModuleBlockWrapper builds one
 * SubBlockWrapper per channel and one ModulePortWrapper per port when it is constructed, and
 * serves those arrays from then on. The arrays are not rebuilt, so later changes to the wrapped
 * module's channel or port lists do not appear in them. ModulePositionWrapper and
 * SignalPositionWrapper turn frame positions into the model's position types through implicit
 * conversions, and these produce a new object on every read. DataModelHelpers copies
 * consistent-node trees into read-only copies, or copies values between two trees whose values are
 * matched by their path from the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Legacy
{
    /// <summary>
    /// Adapts one frame hardware configuration to IModuleBlock. Its channel and port data are only
    /// available when the wrapped object is a frame module configuration.
    /// </summary>
    public class ModuleBlockWrapper : IModuleBlock
    {
        /// <summary>
        /// Holds every port of the module, connector ports included. Its entries are separate from
        /// the entries of modulePorts and connectorPorts, so the same port is wrapped twice.
        /// </summary>
        private readonly ModulePortWrapper[] allModulePorts;
        private readonly IHWObjectConfiguration block;
        private readonly SubBlockWrapper[] channels;
        private readonly ModulePortWrapper[] connectorPorts;
        private readonly ModulePortWrapper[] modulePorts;
        private readonly ModulePositionWrapper position;

        /// <summary>
        /// If configBlock is not a Frame.IModuleConfiguration, the position, channel and port
        /// fields stay null, and the members that return them return null. Name, ConfigData and
        /// Properties still read from configBlock.
        /// </summary>
        public ModuleBlockWrapper(IHWObjectConfiguration configBlock)
        {
            this.block = configBlock;
            if (configBlock is Frame.IModuleConfiguration module)
            {
                // The explicit cast throws InvalidCastException when the module's position is not
                // a RapidProPosition, so the module branch requires that position type.
                this.position = new ModulePositionWrapper((RapidProPosition)module.ModulePosition);
                this.channels = new SubBlockWrapper[module.Channels.Count];
                for (int i = 0; i < module.Channels.Count; i++)
                {
                    this.channels[i] = new SubBlockWrapper(module.Channels[i]);
                }

                var modulePorts = new List<ModulePortWrapper>();
                var connectorPorts = new List<ModulePortWrapper>();
                foreach (var port in module.ModulePorts)
                {
                    // Uses an exact, case-sensitive string comparison, so only the type
                    // "Connector" goes to connectorPorts. Every other port type, a differently
                    // cased spelling included, goes to modulePorts.
                    if (port.SignalPosition.PortType == "Connector")
                    {
                        connectorPorts.Add(new ModulePortWrapper(port));
                    }
                    else
                    {
                        modulePorts.Add(new ModulePortWrapper(port));
                    }
                }

                this.modulePorts = modulePorts.ToArray();
                this.connectorPorts = connectorPorts.ToArray();

                // This list holds every port, connector ports included, in the module's order, but
                // as separate wrapper instances. A reference taken from it is therefore never
                // identical to the matching entry in modulePorts or connectorPorts.
                var allModulePorts = new List<ModulePortWrapper>();
                foreach (var port in module.ModulePorts)
                {
                    allModulePorts.Add(new ModulePortWrapper(port));
                }

                this.allModulePorts = allModulePorts.ToArray();
            }
        }

        #region IModuleBlock Members

        /// <summary>
        /// The wrapper array is returned through array covariance as IList&lt;IModulePort&gt;. Add
        /// and Remove throw NotSupportedException because the array has a fixed size, and storing
        /// an element that is not a ModulePortWrapper throws ArrayTypeMismatchException.
        /// </summary>
        public IList<IModulePort> AllModulePorts => this.allModulePorts;

        #endregion

        #region IBlock Members

        public System.Collections.ICollection Arrangements => throw new Exception("The method or operation is not implemented.");

        public BlockState BlockState => BlockState.Unchanged;

        public BlockType BlockType => BlockType.SubSystem;

        #endregion

        #region IGeneralConfigBlock Members

        /// <summary>
        /// Channels, SubBlocks and SubTreeItems all return this one channel array, so callers of
        /// any of the three see the same instances.
        /// </summary>
        public IList<IModuleChannel> Channels => this.channels;

        public ComponentType Component => ComponentType.HWOnly;

        public IConsistentNode ConfigData => GetNode(this.block.ConfigData);

        public IList<IConnectorPort> ConnectorPorts => this.connectorPorts;

        public IBlock ExistingBlock => throw new Exception("The method or operation is not implemented.");

#pragma warning disable CS0618 // Type or member is obsolete
        public System.Collections.IList ExistingBlocks => throw new Exception("The method or operation is not implemented.");
#pragma warning restore CS0618 // Type or member is obsolete

        /// <summary>
        /// Reads the position from the wrapped block rather than from the position field, so it
        /// does not depend on the constructor's module branch.
        /// </summary>
        public string Id => this.block.ModulePosition.GetId();

        public System.Collections.ICollection InnerPorts => throw new Exception("The method or operation is not implemented.");

        public bool IsDeletable => throw new Exception("The method or operation is not implemented.");

        public HWModuleInitParameter ModuleInformation => throw new Exception("The method or operation is not implemented.");

        public IList<IModulePort> ModulePorts => this.modulePorts;

        /// <summary>
        /// Goes through the implicit conversion in ModulePositionWrapper. Each read builds a new
        /// ModulePosition, so changing the returned object does not change the wrapped
        /// RapidProPosition.
        /// </summary>
        public ModulePosition ModulePosition => this.position;

        public string ModuleType => throw new Exception("The method or operation is not implemented.");

        public string Name => this.block.Name;

        public System.Collections.ICollection OuterPorts => throw new Exception("The method or operation is not implemented.");

        public SystemConfiguration.ITreeItem Parent => throw new Exception("The method or operation is not implemented.");

        /// <summary>
        /// Always null, so callers treat this block as having no parent block.
        /// </summary>
        public ISubBlock ParentBlock => null;

        public IConsistentNode Properties => GetNode(this.block.Properties);

        public ItemState State => throw new Exception("The method or operation is not implemented.");

        public System.Collections.ICollection SubBlocks => this.channels;

        public System.Collections.ICollection SubTreeItems => this.channels;

        public SystemConfiguration.ITreeItem TreeItem => throw new Exception("The method or operation is not implemented.");

        public string TreeItemType => this.block.ModulePosition.ModuleType;

        public bool Visible => true;

        public void AddToArrangement(IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IBlock Create(IArrangement arrangement, IBlock follower)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IHardwareObject FindHardwareObject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IHWModule FindSCModule()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsBlockCreatable()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsInArrangement(IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ReadConfiguration()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int RemoveFromArrangement(IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void WriteConfiguration()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Returns the ConsistentNode of a data-model node. A null node, or any node that is not an
        /// IDataModelNode, gives null, because the type pattern fails on both.
        /// </summary>
        internal static IConsistentNode GetNode(INode node)
        {
            IConsistentNode consistentNode;
            if (node is IDataModelNode dataModelNode)
                consistentNode = dataModelNode.ConsistentNode;
            else
                consistentNode = null;
            return consistentNode;
        }
        #region IGeneralConfigBlock Members


        public event EventHandler BlockChanged;

        #endregion
    }

    /// <summary>
    /// Wraps a frame hardware configuration as an IGeneralConfigBlock. Only ConfigData,
    /// ModulePosition and SubBlocks return values here.
    /// </summary>
    public class ConfigurationWrapper : IGeneralConfigBlock
    {
        private readonly IHWObjectConfiguration block;
        private readonly ModulePositionWrapper position;

        public ConfigurationWrapper(IHWObjectConfiguration configBlock)
        {
            this.block = configBlock;
            // Unlike ModuleBlockWrapper, this cast is applied to every configuration. Construction
            // therefore throws InvalidCastException when the position is not a RapidProPosition.
            this.position = new ModulePositionWrapper((RapidProPosition)this.block.ModulePosition);
        }

        #region IBlock Members

        public BlockState BlockState => throw new Exception("The method or operation is not implemented.");

        public BlockType BlockType => throw new Exception("The method or operation is not implemented.");

        #endregion

        #region IGeneralConfigBlock Members

        public ComponentType Component => throw new Exception("The method or operation is not implemented.");

        /// <summary>
        /// Shares ModuleBlockWrapper's conversion, so a ConfigData node that is not a data-model
        /// node reads as null.
        /// </summary>
        public IConsistentNode ConfigData => ModuleBlockWrapper.GetNode(this.block.ConfigData);

        public string Id => throw new Exception("The method or operation is not implemented.");

        public System.Collections.ICollection InnerPorts => throw new Exception("The method or operation is not implemented.");

        public bool IsDeletable => throw new Exception("The method or operation is not implemented.");

        public ModulePosition ModulePosition => this.position;

        public string Name => throw new Exception("The method or operation is not implemented.");

        public System.Collections.ICollection OuterPorts => throw new Exception("The method or operation is not implemented.");

        public ISubBlock ParentBlock => throw new Exception("The method or operation is not implemented.");

        public System.Collections.ICollection SubBlocks => null;

        public SystemConfiguration.ITreeItem TreeItem => throw new Exception("The method or operation is not implemented.");

        public bool Visible => throw new Exception("The method or operation is not implemented.");

        #endregion

        #region IHardwareConfig Members

        public IHardwareObject FindHardwareObject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IBlock Members


        public void ReadConfiguration()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IHardwareConfig Members

        public void WriteConfiguration()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }

    /// <summary>
    /// Static helpers that copy consistent-node trees or transfer values between them. Values are
    /// matched by the path produced by GetAbsolutePath.
    /// </summary>
    public static class DataModelHelpers
    {
        /// <summary>
        /// Builds a new tree with the same node names and nesting. Each value becomes a
        /// ReadOnlyValue holding the name, unit, enabled flag and value read at copy time. Elements
        /// that are neither values nor nodes are left out of the copy.
        /// </summary>
        public static IConsistentNode CopyDataModelAsReadonly(IConsistentNode original)
        {
            var node = new ConsistentNode(original.Name);
            foreach (var element in original)
            {
                if (element is IConsistentValue value)
                {
                    // The copy takes a snapshot, so later changes to the original value are not
                    // reflected in it.
                    node.Add(new ReadOnlyValue(value.Name, value.Unit, value.Enabled, value.Value));
                }
                else if (element is IConsistentNode childNode)
                {
                    var newNode = CopyDataModelAsReadonly(childNode);
                    node.Add(newNode);
                }
            }
            return node;
        }

        /// <summary>
        /// Copies like CopyDataModelAsReadonly and also subscribes a handler to each value that
        /// sits directly under original.
        /// </summary>
        public static IConsistentNode CopyDataModelAsReadonlyAndUpdateOnChange(IConsistentNode original)
        {
            var node = new ConsistentNode(original.Name);
            foreach (var element in original)
            {
                if (element is IConsistentValue value)
                {
                    node.Add(new ReadOnlyValue(value.Name, value.Unit, value.Enabled, value.Value));
                    value.ActionEvent += value_ActionEvent;
                }
                else if (element is IConsistentNode childNode)
                {
                    // Child nodes are copied through the plain recursive copy, so the values
                    // inside them get no handler; the subscriptions reach only one level deep.
                    var newNode = CopyDataModelAsReadonly(childNode);
                    node.Add(newNode);
                }
            }
            return node;
        }

        [Action]
        private static void value_ActionEvent(object sender, ActionEventArgs e)
        {
        }

        /// <summary>
        /// Walks original recursively and writes each value into the entry of topologyValue that
        /// has the same path. The paths are taken from original's root, so both trees must use the
        /// same layout from the root down.
        /// </summary>
        public static void CopyDataModelValues(IConsistentNode original, IConsistentNode topologyValue)
        {
            foreach (IConsistentElement element in original)
            {
                if (element is IConsistentValue value)
                {
                    // The path is absolute, not relative to the node being walked, so the same
                    // lookup works at every level of the recursion while topologyValue is always
                    // the top node.
                    var path = GetAbsolutePath(value);
                    // A value with no matching path in topologyValue is skipped without an error.
                    // The match is written through IConsistentValueInternal.SetValue, and the cast
                    // throws InvalidCastException if the match does not implement that interface.
                    if (topologyValue.TryGetValue(path, out IConsistentValue newValue))
                        ((IConsistentValueInternal)newValue).SetValue(value.Value);
                }
                else if (element is IConsistentNode childNode)
                {
                    CopyDataModelValues(childNode, topologyValue);
                }
            }
        }

        /// <summary>
        /// Behaves like CopyDataModelValues, but when a value has no match it tries to add it to
        /// the matching parent node in topologyValue.
        /// </summary>
        public static void CopyDataModelValuesAndCreateNewIfMissing(IConsistentNode original, IConsistentNode topologyValue)
        {
            foreach (IConsistentElement element in original)
            {
                if (element is IConsistentValue value)
                {
                    var path = GetAbsolutePath(value);
                    if (topologyValue.TryGetValue(path, out IConsistentValue newValue))
                        ((IConsistentValueInternal)newValue).SetValue(value.Value);
                    else
                    {
                        // Looks up the node that holds the value, found by original's path. If
                        // that node is also missing from topologyValue, the value is dropped.
                        var pathNode = GetAbsolutePath(original);
                        if (topologyValue.TryGetNode(pathNode, out IConsistentNode node))
                        {
                            // The added copy uses the three-argument ReadOnlyValue constructor, so
                            // the source value's Enabled flag is not carried over.
                            node.Add(new ReadOnlyValue(value.Name, value.Unit, value.Value));
                        }
                    }
                }
                else if (element is IConsistentNode childNode)
                {
                    CopyDataModelValuesAndCreateNewIfMissing(childNode, topologyValue);
                }
            }
        }

        /// <summary>
        /// The first split character is "\" not "/" or "."
        /// For getting with xpath "/" or "." is used but for getting values with the "Item" or "TryGetValue" the "\" must be used 
        /// After the first split character it is not a split character
        /// e.g.
        /// a\b\c\d
        /// </summary>
        public static string GetAbsolutePath(IConsistentElement value)
        {
            // Example: a relative path of ".\a\b" becomes "a\b" after TrimStart. TrimStart removes
            // every leading '.' and '\' character, in any order. A null path stays null because of
            // the null-conditional call.
            string result = value.GetRelativePath(value.Root);
            result = result?.TrimStart('.','\\');
            return result;
        }
    }

    /// <summary>
    /// Wraps one frame port and serves it as both a module port and a connector port. This lets one
    /// wrapper type fill both the port lists and the connector lists.
    /// </summary>
    internal class ModulePortWrapper : IModulePort, IConnectorPort
    {
        private readonly Frame.IModulePort port;
        private readonly SignalPositionWrapper position;

        internal ModulePortWrapper(Frame.IModulePort port)
        {
            this.port = port;
            // The signal position wrapper is built once here. Each read of the position members
            // then converts it again.
            this.position = new SignalPositionWrapper(port.SignalPosition);
        }

        #region IModulePort Members

        public SignalDirection Direction => this.port.Direction;

        public bool Enabled => true;

        public bool IsDeletable => false;

        public bool IsInnerPort => throw new Exception("The method or operation is not implemented.");

        public System.Collections.ICollection Links => throw new Exception("The method or operation is not implemented.");

        public IBlock MainBlock => throw new Exception("The method or operation is not implemented.");

        public bool MultipleLinksAllowed => throw new Exception("The method or operation is not implemented.");

        public string Name => throw new Exception("The method or operation is not implemented.");

        public string OwnType => throw new Exception("The method or operation is not implemented.");

        public ISubBlock Parent => throw new Exception("The method or operation is not implemented.");

        public PortState PortState => throw new Exception("The method or operation is not implemented.");

        /// <summary>
        /// Position and SignalPosition return the same wrapper. Each read makes a new
        /// SignalPosition, which throws if the frame port type string is not a PortType name.
        /// </summary>
        public SignalPosition Position => this.position;

        /// <summary>
        /// Returns null when the port's properties are not a data-model node.
        /// </summary>
        public IConsistentNode Properties => ModuleBlockWrapper.GetNode(this.port.Properties);

        public PortDirection SignalDirection => throw new Exception("The method or operation is not implemented.");

        public SignalPosition SignalPosition => this.position;

        public PortDirection ViewDirection => throw new Exception("The method or operation is not implemented.");

        public int Width => throw new Exception("The method or operation is not implemented.");

        public void AddLink(ILink link, IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void AddLink(ILink link)
        {
        }

        public IConnectorPin GetConnectorPin()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IHWSignal[] GetHWSignals()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveLink(ILink link)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IPort Members


        public event EventHandler PortChanged;

        #endregion
        #region ICorePort Members


        public void LinkCreated(ILink link)
        {
        }

        #endregion
    }

    /// <summary>
    /// Holds a RapidProPosition and converts it to either position type on demand.
    /// </summary>
    public class ModulePositionWrapper
    {
        private readonly RapidProPosition position;

        public ModulePositionWrapper(RapidProPosition position)
        {
            this.position = position;
        }


        /// <summary>
        /// Copies all ten position fields into a new model ModulePosition on each conversion. An
        /// array field such as Address passes the same reference and is not duplicated.
        /// </summary>
        public static implicit operator ModulePosition(ModulePositionWrapper wrapper)
        {
            return new ModulePosition(wrapper.position.System, wrapper.position.Rack, wrapper.position.Layer, wrapper.position.Board, wrapper.position.Slot, wrapper.position.Address, wrapper.position.DSNumber, wrapper.position.Variant, wrapper.position.BoardType, wrapper.position.ModuleType);
        }

        /// <summary>
        /// Returns the wrapped RapidProPosition itself rather than a copy.
        /// </summary>
        public static implicit operator Frame.ModulePosition(ModulePositionWrapper wrapper)
        {
            return wrapper.position;
        }

        /// <summary>
        /// Builds a RapidProPosition from all ten fields of a model ModulePosition. Together with
        /// Convert(RapidProPosition) it converts positions in both directions.
        /// </summary>
        public static Frame.ModulePosition Convert(ModulePosition position)
        {
            return new RapidProPosition(position.System, position.Rack, position.Layer, position.Board, position.Slot, position.Address, position.DSNumber, position.Variant, position.BoardType, position.ModuleType);
        }

        /// <summary>
        /// Upcasts and delegates, so a RapidProPosition always takes the full-field branch of the
        /// overload below.
        /// </summary>
        public static ModulePosition Convert(RapidProPosition position)
        {
            return Convert((Frame.ModulePosition)position);
        }

        public static ModulePosition Convert(Frame.ModulePosition position)
        {
            // A frame position that is not a RapidProPosition has no Address, DSNumber, Variant or
            // BoardType. These become null, 0, 0 and 0, and only System, Rack, Layer, Board, Slot
            // and ModuleType carry over.
            if (position is RapidProPosition module)
                return new ModulePosition(module.System, module.Rack, module.Layer, module.Board, module.Slot, module.Address, module.DSNumber, module.Variant, module.BoardType,
                                          module.ModuleType);
            else
                return new ModulePosition(position.System, position.Rack, position.Layer, position.Board, position.Slot, (uint[])null, 0u, 0u, 0, position.ModuleType);
        }

    }

    /// <summary>
    /// Holds a frame signal position and converts it to the model's SignalPosition.
    /// </summary>
    public class SignalPositionWrapper
    {
        private readonly Frame.SignalPosition position;

        public SignalPositionWrapper(Frame.SignalPosition position)
        {
            this.position = position;
        }

        public static implicit operator SignalPosition(SignalPositionWrapper wrapper)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a PortType member. A numeric string is accepted as the underlying value.
            return new SignalPosition(wrapper.position.Slot, wrapper.position.SlotPinNumber, (PortType)Enum.Parse(typeof(PortType), wrapper.position.PortType));
        }
    }

    /// <summary>
    /// Adapts one frame module channel to IModuleChannel. Its port lists are built once when it is
    /// constructed.
    /// </summary>
    public class SubBlockWrapper : IModuleChannel
    {
        private readonly Frame.IModuleChannel channel;
        private readonly ModulePortWrapper[] connectorPorts;
        private readonly ModulePortWrapper[] modulePorts;

        internal SubBlockWrapper(Frame.IModuleChannel channel)
        {
            this.channel = channel;

            var modulePorts = new List<ModulePortWrapper>();
            var connectorPorts = new List<ModulePortWrapper>();
            // Splits the channel's ports by the same exact "Connector" comparison the module uses.
            // These wrappers are separate from those in the owning ModuleBlockWrapper.
            foreach (var port in channel.ModulePorts)
            {
                if (port.SignalPosition.PortType == "Connector")
                {
                    connectorPorts.Add(new ModulePortWrapper(port));
                }
                else
                {
                    modulePorts.Add(new ModulePortWrapper(port));
                }
            }

            this.modulePorts = modulePorts.ToArray();
            this.connectorPorts = connectorPorts.ToArray();
        }

        #region IModuleChannel Members

        /// <summary>
        /// ChannelNo, ConfigData, Name and RelativeSlot read from the wrapped channel on each
        /// access, so they follow changes to it.
        /// </summary>
        public uint ChannelNo => this.channel.ChannelNo;

        public IConsistentNode ConfigData => ModuleBlockWrapper.GetNode(this.channel.ConfigData);

        public IList<IConnectorPort> ConnectorPorts => this.connectorPorts;

        public System.Collections.ICollection InnerPorts => throw new Exception("The method or operation is not implemented.");

        /// <summary>
        /// Channels are reported as not deletable and always visible, and they have no nested
        /// sub-blocks (SubBlocks is null).
        /// </summary>
        public bool IsDeletable => false;

        public IList<IModulePort> ModulePorts => this.modulePorts;

        public string Name => this.channel.Name;

        public System.Collections.ICollection OuterPorts => throw new Exception("The method or operation is not implemented.");

        public ISubBlock ParentBlock => throw new Exception("The method or operation is not implemented.");

        public uint RelativeSlot => this.channel.RelativeSlot;

        public bool IsUsed => throw new Exception("The method or operation is not implemented.");

        public System.Collections.ICollection SubBlocks => null;

        public bool Visible => true;

        public void AddToArrangement(IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsInArrangement(IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int RemoveFromArrangement(IArrangement arrangement)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IBlock Members

        public System.Collections.ICollection Arrangements => throw new Exception("The method or operation is not implemented.");

        #endregion
    }
}
