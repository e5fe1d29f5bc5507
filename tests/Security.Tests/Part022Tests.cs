/*
 * Tests the desk's property layer over a system configuration: renaming a working view through the
 * Name property, the messages a rename submits, and the Name, Id, Type, state and pin-direction
 * properties of a block and its port. Create builds a new system configuration from its assembly.
 * Rename installs a recording Display, initializes the property layer and registers the
 * configuration with DataModel, then removes both again in a finally block so that later tests
 * start without them. Block and Port are minimal IBlock and ICorePort types for the property
 * tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.ApplicationManagement.CfgDeskSolutionDefault;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.Messages;
using torneTec.ConfigurationDesk.HCSAccess.Property;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    // Sets the process-wide solution creator (as 015's Initializer does at start-up), which
    // Part015Tests and Part066Tests also set, so these run one after the other.
    [Collection("CfgDeskSolution")]
    public class Part022Tests
    {
        /// <summary>
        /// Keeps each IMessage shown, so Rename can report what the setter submitted; other objects
        /// are dropped.
        /// </summary>
        private class Display : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
        }

        /// <summary>
        /// Hardware block whose name equals its id and whose state is fixed at construction; Inner
        /// and Outer back its port collections.
        /// </summary>
        private class Block : IBlock
        {
            public readonly ArrayList Inner = new ArrayList();
            public readonly ArrayList Outer = new ArrayList();
            public Block(string id, BlockState state) { Id = id; Name = id; BlockState = state; }
            public string Id { get; }
            public BlockType BlockType { get { return BlockType.SubBlock; } }
            public BlockState BlockState { get; }
            public string Name { get; }
            public ComponentType Component { get { return ComponentType.HardwareTopology; } }
            public ITreeItem TreeItem { get { return null; } }
            public ICollection SubBlocks { get { return null; } }
            public ICollection InnerPorts { get { return Inner; } }
            public ICollection OuterPorts { get { return Outer; } }
            public IConsistentNode ConfigData { get { return null; } }
            public bool Visible { get { return true; } }
            public ISubBlock ParentBlock { get { return null; } }
            public bool IsDeletable { get { return true; } }
        }

        private class Port : ICorePort
        {
            private readonly ArrayList links = new ArrayList();
            private readonly Block block;
            /// <summary>
            /// The port adds itself to its block's inner ports on construction, so the block lists
            /// its ports without further calls.
            /// </summary>
            public Port(Block block, string name, SignalDirection direction)
            {
                this.block = block;
                Name = name;
                Direction = direction;
                block.Inner.Add(this);
            }
            public string Name { get; }
            public ICollection Links { get { return links; } }
            public string OwnType { get { return "Analog"; } }
            public SignalDirection Direction { get; }
            public int Width { get { return 1; } }
            public bool MultipleLinksAllowed { get { return false; } }
            public IConsistentNode Properties { get { return null; } }
            public PortState PortState { get { return PortState.Ok; } }
            public PortDirection ViewDirection { get { return PortDirection.In; } }
            public bool Enabled { get { return true; } }
            public ISubBlock Parent { get { return block; } }
            public IBlock MainBlock { get { return block; } }
            public bool IsInnerPort { get { return true; } }
            public bool IsDeletable { get { return true; } }
            public void AddLink(ILink link) { links.Add(link); }
            public void LinkCreated(ILink link) { }
            public void RemoveLink(ILink link) { links.Remove(link); }
            /// <summary>
            /// Joins the block id and the port name with a slash, for example Board1/In1.
            /// </summary>
            public string GetId() { return block.Id + "/" + Name; }
        }

        // As 024's ApplicationType setter creates it; 031's hub then holds it, as the desk does.
        private static ISystemConfiguration Create()
        {
            object[] args = new object[2] { CfgDeskApplicationId.GetId(new object()), "PSSC" };
            ISystemConfiguration sc = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
            sc.NewConfiguration();
            return sc;
        }

        private static IMessage Rename(ISystemConfiguration sc, object view, string newName, out bool result)
        {
            Display display = new Display();
            // The display is installed before the setter runs, so every message the setter submits
            // is recorded.
            MessageWrapper.InstallDisplay(display);
            Initializer.Init();
            DataModel.AddSystemConfigurationComponents(sc);
            try
            {
                IProperty<object, object> name = PropertyProvider<object>.PropertyByName("Name");
                // The setter receives the object and the new name as a pair. Its result tells
                // whether the object was handled, not whether the name changed, as the duplicate
                // test shows.
                result = name.SetterFunction.Apply(new Pair<object, object>(view, newName));
                // SingleOrDefault returns null when nothing was shown and throws if more than one
                // message was, so each rename may submit at most one message.
                return display.Messages.SingleOrDefault();
            }
            finally
            {
                // Removing the components and the display undoes this call's global setup, which
                // would otherwise carry over into later tests of the collection.
                DataModel.RemoveSystemConfigurationComponents(sc);
                MessageWrapper.RemoveDisplay(display);
            }
        }

        [Fact]
        public void WorkingViewIsRenamedThroughTheNameProperty()
        {
            ISystemConfiguration sc = Create();
            IArrangement view = sc.CreateArrangement("View_1");
            bool result;

            IMessage message = Rename(sc, view, "Signals", out result);

            Assert.True(result);
            Assert.Null(message);
            Assert.Equal("Signals", view.Name);
            Assert.Equal("Signals", PropertyProvider<object>.NameProperty.GetValue(view));
            // The configuration finds the view under its new name, so the rename also updates the
            // name lookup.
            Assert.Same(view, sc.GetArrangementByName("Signals"));
        }

        [Fact]
        public void RenamingToAnExistingNameSubmitsDuplicatedName()
        {
            ISystemConfiguration sc = Create();
            sc.CreateArrangement("View_1");
            IArrangement view = sc.CreateArrangement("View_2");
            bool result;

            IMessage message = Rename(sc, view, "View_1", out result);

            // The setter still reports true, but it submits the duplicate-name message with the
            // requested and the current name and leaves the view's name unchanged.
            Assert.True(result);
            Assert.IsType<WorkingViewRenamedFailedDuplicatedName>(message);
            Assert.Equal(new object[] { "View_1", "View_2" }, message.Parameters);
            Assert.Equal("View_2", view.Name);
        }

        [Fact]
        public void SpacesAroundTheNewNameAreRemovedWithANotice()
        {
            ISystemConfiguration sc = Create();
            IArrangement view = sc.CreateArrangement("View_1");
            bool result;

            IMessage message = Rename(sc, view, "  Signals ", out result);

            // Leading and trailing spaces are trimmed, and a notice about the changed name is
            // submitted.
            Assert.IsType<WorkingViewRenamedNameModifiedGeneral>(message);
            Assert.Equal("Signals", view.Name);
        }

        [Fact]
        public void OnlyWorkingViewsCanBeRenamed()
        {
            ISystemConfiguration sc = Create();
            bool result;

            IMessage message = Rename(sc, new Block("Board1", BlockState.Ok), "Other", out result);

            // A block is not a working view, so the setter declines with false and submits
            // nothing.
            Assert.False(result);
            Assert.Null(message);
        }

        [Fact]
        public void PropertiesOfABlockAndItsPort()
        {
            ISystemConfiguration sc = Create();
            Block block = new Block("Board1", BlockState.Warning);
            Port port = new Port(block, "In1", SignalDirection.In);
            ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).Blocks.Add(block);
            // With the block already added to the hardware topology's Blocks, this registers it in
            // the configuration before Initializer.Init and DataModel set up the properties.
            sc.AddToConfiguration(block);
            Initializer.Init();
            DataModel.AddSystemConfigurationComponents(sc);
            try
            {
                Assert.Equal("Board1", PropertyProvider<object>.NameProperty.GetValue(block));
                Assert.Equal("In1", PropertyProvider<object>.NameProperty.GetValue(port));
                Assert.Equal("Board1", PropertyProvider<object>.IdProperty.GetValue(block));
                // Type reports the interface name, IBlock or IPort, rather than the class name.
                Assert.Equal("IBlock", PropertyProvider<object>.TypeProperty.GetValue(block));
                Assert.Equal("IPort", PropertyProvider<object>.TypeProperty.GetValue(port));
                Assert.Equal(BlockState.Warning, PropertyProvider<object>.BlockStateProperty.GetValue(block));
                // ErrorState gives the block state as text.
                Assert.Equal("Warning", PropertyProvider<object>.PropertyByName("ErrorState").GetValue(block));
                // The port's In direction yields IsIn true and IsOut false.
                IPinDirection direction = PropertyProvider<object>.PinDirectionProperty1.GetValue(port);
                Assert.True(direction.IsIn);
                Assert.False(direction.IsOut);
                // An unknown property name yields null rather than an exception.
                Assert.Null(PropertyProvider<object>.PropertyByName("NoSuch"));
            }
            finally
            {
                DataModel.RemoveSystemConfigurationComponents(sc);
            }
        }
    }
}
