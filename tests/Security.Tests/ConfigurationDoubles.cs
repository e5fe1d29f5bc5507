/*
 * Test doubles for a hardware-topology block and its ports. ConfigurationBlock holds two
 * ArrayLists of ports, and each ConfigurationPort adds itself to one of them in its constructor,
 * chosen by its inner flag, so creating a port is what attaches it to its block. A port keeps its
 * links in its own list and builds its id from the block's id and its own name. Every other member
 * returns a fixed value: state Ok, signal type "Analog", direction In, width 1, and null for
 * configuration data, properties and tree item.
 */
using System.Collections;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;

namespace Security.Tests
{
    // A block with its ports, as the tests put them into a system configuration's hardware component.
    internal class ConfigurationBlock : IBlock
    {
        /// <summary>
        /// Filled only by ConfigurationPort's constructor and returned as-is by InnerPorts and
        /// OuterPorts, so ports added here appear in the block at once.
        /// </summary>
        public readonly ArrayList Inner = new ArrayList();
        public readonly ArrayList Outer = new ArrayList();
        /// <summary>
        /// Name is set to the id, so both always match; the type defaults to SubBlock.
        /// </summary>
        public ConfigurationBlock(string id, BlockType type = BlockType.SubBlock) { Id = id; Name = id; BlockType = type; }
        public string Id { get; }
        public BlockType BlockType { get; }
        public BlockState BlockState { get { return BlockState.Ok; } }
        public string Name { get; }
        public ComponentType Component { get { return ComponentType.HardwareTopology; } }
        public ITreeItem TreeItem { get { return null; } }
        /// <summary>
        /// A new empty list on every call, so nothing added to it is kept.
        /// </summary>
        public ICollection SubBlocks { get { return new ArrayList(); } }
        public ICollection InnerPorts { get { return Inner; } }
        public ICollection OuterPorts { get { return Outer; } }
        public IConsistentNode ConfigData { get { return null; } }
        public bool Visible { get { return true; } }
        public ISubBlock ParentBlock { get { return null; } }
        public bool IsDeletable { get { return true; } }
    }

    internal class ConfigurationPort : ICorePort
    {
        private readonly ArrayList links = new ArrayList();
        private readonly ConfigurationBlock block;
        /// <summary>
        /// The port adds itself to the block's Inner or Outer list, so it must not also be added to
        /// that list by hand.
        /// </summary>
        public ConfigurationPort(ConfigurationBlock block, string name, bool inner)
        {
            this.block = block;
            IsInnerPort = inner;
            Name = name;
            (inner ? block.Inner : block.Outer).Add(this);
        }
        public string Name { get; }
        public ICollection Links { get { return links; } }
        public string OwnType { get { return "Analog"; } }
        public SignalDirection Direction { get { return SignalDirection.In; } }
        public int Width { get { return 1; } }
        public bool MultipleLinksAllowed { get { return false; } }
        public IConsistentNode Properties { get { return null; } }
        public PortState PortState { get { return default(PortState); } }
        public PortDirection ViewDirection { get { return PortDirection.In; } }
        public bool Enabled { get { return true; } }
        public ISubBlock Parent { get { return block; } }
        public IBlock MainBlock { get { return block; } }
        public bool IsInnerPort { get; }
        public bool IsDeletable { get { return true; } }
        public void AddLink(ILink link) { links.Add(link); }
        public void LinkCreated(ILink link) { }
        public void RemoveLink(ILink link) { links.Remove(link); }
        /// <summary>
        /// For block "B1" and port "P" this gives "B1/P".
        /// </summary>
        public string GetId() { return block.Id + "/" + Name; }
    }
}
