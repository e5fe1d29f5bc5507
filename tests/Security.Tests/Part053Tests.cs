/*
 * Exercises a system configuration created from its assembly for an application type string. It
 * covers editing with blocks, ports, links and working views, module blocks from a device
 * topology, and link checks between device and function ports. It also covers the working-view
 * builder, block ordering, serialization, migration, translation and matching stored files to an
 * application type. Block and Port implement the block and port interfaces with mostly fixed
 * values, and Topology places one board and one connector block into the hardware component. Every
 * test that needs a configuration gets a fresh one from Create, so no state carries over between
 * tests through the configuration object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.Serialization;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfigurationComponents;
using torneTec.HostCoreServer.TopologyEditing;
using torneTec.HostCoreServer.Translation;
using Xunit;

namespace Security.Tests
{
    public class Part053Tests
    {
        /// <summary>
        /// Block keeps its ports in two public lists so Port can register itself. Its other members
        /// return fixed values: state Ok, visible, deletable, no sub blocks and no config data.
        /// </summary>
        private class Block : IBlock
        {
            public readonly ArrayList Inner = new ArrayList();
            public readonly ArrayList Outer = new ArrayList();
            public Block(string id, BlockType type) { Id = id; Name = id; BlockType = type; }
            public string Id { get; }
            public BlockType BlockType { get; }
            public BlockState BlockState { get { return BlockState.Ok; } }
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

        /// <summary>
        /// Adds itself to its block's inner or outer list in the constructor, so creating it is
        /// enough to attach it. MultipleLinksAllowed is false, which the second CreateLink in the
        /// editing test relies on to get the error state.
        /// </summary>
        private class Port : ICorePort
        {
            private readonly ArrayList links = new ArrayList();
            private readonly Block block;
            private readonly bool inner;
            public Port(Block block, string name, bool inner)
            {
                this.block = block;
                this.inner = inner;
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
            public bool IsInnerPort { get { return inner; } }
            public bool IsDeletable { get { return true; } }
            public void AddLink(ILink link) { links.Add(link); }
            public void LinkCreated(ILink link) { }
            public void RemoveLink(ILink link) { links.Remove(link); }
            /// <summary>
            /// The block id and port name joined by a slash, e.g. Board1/In1, the id the
            /// serialization test looks for in the written XML.
            /// </summary>
            public string GetId() { return block.Id + "/" + Name; }
        }

        // As 024's ApplicationType setter creates it.
        internal static ISystemConfiguration Create(string applicationType)
        {
            // The first argument is an id obtained from CfgDeskApplicationId for a fresh object,
            // the second the application type; an unknown type such as "XYZ" is expected to give
            // null.
            object[] args = new object[2] { CfgDeskApplicationId.GetId(new object()), applicationType };
            return AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
        }

        // A board with an inner port, a port block with an outer port.
        private static Block[] Topology(ISystemConfiguration sc)
        {
            // The cast assumes the hardware component is an HWSysSpec; the blocks go into its
            // Blocks list, where the tests find them again.
            HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);
            Block board = new Block("Board1", BlockType.SubBlock);
            // The Port constructors register the ports with their blocks, so the created instances
            // need not be kept.
            new Port(board, "In1", true);
            Block connector = new Block("Connector1", BlockType.Port);
            new Port(connector, "Pin1", false);
            hardware.Blocks.Add(board);
            hardware.Blocks.Add(connector);
            return new[] { board, connector };
        }

        private static string ToXml(ICoreSerialize serializable)
        {
            // Writes the object under a root node named SystemConfiguration and renders that tree
            // as XML text, so two configurations can be compared as strings.
            ICoreSerializeNode node = new CoreSerializeNodeClass("SystemConfiguration");
            serializable.Write(node);
            StringWriter writer = new StringWriter();
            new XmlSerializer().Write(writer, node);
            return writer.ToString();
        }

        [Fact]
        public void ConfigurationIsEditedWithBlocksPortsLinksAndArrangements()
        {
            ISystemConfiguration sc = Create("PSSC");
            Block[] blocks = Topology(sc);
            IPort inner = (IPort)blocks[0].Inner[0];
            IPort outer = (IPort)blocks[1].Outer[0];
            int changes = 0;
            // Counts ConfigurationElementsChanged raisings over the edits that follow; the
            // assertion fixes the total at three.
            sc.ConfigurationElementsChanged += (s, e) => changes++;

            sc.NewConfiguration();
            sc.AddToConfiguration(blocks[0]);
            // Only the connector's port is added, yet the assertion below expects the connector
            // block itself to be part of the configuration too.
            sc.AddToConfiguration(outer);
            // The outer port is passed first, but the test expects the board's inner port to come
            // back as InnerPort.
            ILink link = sc.CreateLink(outer, inner);
            IArrangement view = sc.CreateArrangement("View_1");
            view.Add(blocks[0]);

            Assert.True(sc.IsPartOfConfiguration(blocks[1]) && sc.IsPartOfConfiguration(outer));
            Assert.Equal(new IBlock[] { blocks[0], blocks[1] }, sc.GetAllBlocks());
            Assert.Same(inner, link.InnerPort);
            Assert.Equal(LinkState.Okay, link.State);
            Assert.Equal(new[] { link }, sc.GetLinksFromBlock(blocks[1]));
            Assert.Same(view, sc.GetArrangementByName("View_1"));
            // The view was given the board block, and its Ports yield that board's inner port In1.
            Assert.Equal(new[] { inner }, view.Ports);
            Assert.Equal(3, changes);
            Assert.Throws<DuplicatedNameException>(() => sc.CreateArrangement("View_1"));

            // a second link to the port that allows one link only is created in the error state
            ILink second = sc.CreateLink(outer, inner);
            Assert.Equal(LinkState.Error, second.State);

            // Removing the connector block is expected to drop it from the hardware list and to
            // take its link away, leaving the board's port with no links.
            sc.RemoveFromConfiguration(blocks[1]);
            Assert.DoesNotContain(blocks[1], ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).Blocks);
            Assert.Empty(inner.Links);
        }

        [Fact]
        public void ModulesOfTheDeviceTopologyAreModuleBlocksOfTheHardwareComponent()
        {
            // The manager is disconnected in the finally block, so a failing assertion still
            // releases it.
            CorePlatformManager manager = new CorePlatformManager(true);
            try
            {
                ITopology topology = Part075Tests.StandInTopology(manager);
                ISystemConfiguration sc = Create("PSSC");
                HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);
                hardware.AddToTopology(topology);

                // the DS1626's block: one channel per inventory channel, its analog and digital pins inner ports, its I/O pin the outer one
                IHWModule ds1626 = topology.SCModules.Single(m => m.DSNumber == 1626);
                IModuleBlock module = Assert.IsAssignableFrom<IModuleBlock>(sc.CreateBlock(ds1626));
                Assert.Equal(topology.SCModules.Count, hardware.Blocks.Count);
                // A tree item that is not a module, here the topology's first sub tree item, is
                // refused with InvalidBlockTypeException.
                Assert.Throws<InvalidBlockTypeException>(() => sc.CreateBlock((ITreeItem)topology.SubTreeItems.Cast<object>().First()));
                Assert.Equal(new[] { "SCModule Ch01", "SCModule Ch02", "SCModule Ch03", "SCModule Ch04" }, module.Channels.Select(c => c.Name));
                IModuleChannel channel = module.Channels[1];
                // Each port is rendered as name, own type and slot pin number; for channel index 1
                // the expected pins are ANA Analog 2 and D_IN Digital 2.
                Assert.Equal(new[] { "ANA Analog 2", "D_IN Digital 2" }, channel.ModulePorts.Select(p => p.Name + " " + p.OwnType + " " + p.SignalPosition.SlotPinNumber));
                IConnectorPort io = Assert.Single(channel.ConnectorPorts);
                Assert.Equal("F1, 022", io.GetConnectorPin().Name);
                // The connector port's id finds the same instance through GetOuterPort, so the
                // hardware component resolves connector ports by that id.
                Assert.Same(io, hardware.GetOuterPort(((ICorePort)io).GetId()));

                // a channel in the configuration: its module is configured, the channel used; a link between its ports
                sc.NewConfiguration();
                // Adding only the second channel configures the whole module, which becomes the
                // single HWConfig entry, and marks just that channel used: false, true, false,
                // false.
                sc.AddToConfiguration(channel);
                Assert.Same(module, Assert.Single(hardware.HWConfig.Cast<IModuleBlock>()));
                Assert.Equal(new[] { false, true, false, false }, module.Channels.Select(c => c.IsUsed));
                // Links the channel's digital port at index 1 to the channel's own connector port.
                ILink link = sc.CreateLink(channel.ModulePorts[1], io);
                Assert.Same(link, Assert.Single(io.Links.Cast<ILink>()));

                // the builder puts the DS1662 in; a link at its connector port is the block's and goes with it, the block
                // taken out is out of the configuration, and it is put in again
                ITopologyBuilder builder = sc.GetTopologyBuilder(ComponentType.HardwareTopology);
                // Creatable classes are asked with no parent and no extra argument; DS1662 is
                // expected to be offered exactly once.
                ITopologyClass ds1662Class = builder.GetCreatableElementClasses(null, null).Single(c => c.Name == "DS1662");
                IModuleBlock ds1662 = (IModuleBlock)builder.CreateElement(ds1662Class, null, null);
                IConnectorPort psio = ds1662.Channels[2].ConnectorPorts[0];
                // The link runs from the DS1626 channel's analog port to a DS1662 connector port,
                // and GetLinksFromBlock(ds1662) is expected to list it.
                ILink toPs = sc.CreateLink(channel.ModulePorts[0], psio);
                Assert.Equal(new[] { toPs }, sc.GetLinksFromBlock(ds1662));
                // After removal both ends lose the link, and no DS1662 channel stays marked used.
                sc.RemoveFromConfiguration(ds1662);
                Assert.False(sc.IsPartOfConfiguration(ds1662));
                Assert.Equal(new IBlock[] { module }, sc.GetAllBlocks());
                Assert.Empty(psio.Links);
                Assert.Empty(channel.ModulePorts[0].Links);
                Assert.DoesNotContain(ds1662.Channels, c => c.IsUsed);
                // Creating from the same class again is expected to hand back the same block
                // instance and put it back in the configuration, channel 2 included.
                Assert.Same(ds1662, builder.CreateElement(ds1662Class, null, null));
                Assert.True(sc.IsPartOfConfiguration(ds1662.Channels[2]));

                // the component's builder takes the module out of the configuration and offers it again
                Assert.DoesNotContain("DS1626", builder.GetCreatableElementClasses(null, null).Select(c => c.Name));
                builder.DeleteElement((ITopologyElement)module);
                Assert.False(sc.IsPartOfConfiguration(module));
                Assert.Equal(new IBlock[] { ds1662 }, sc.GetAllBlocks());
                Assert.Same(ds1662, Assert.Single(hardware.HWConfig.Cast<IModuleBlock>()));
                Assert.DoesNotContain(module.Channels, c => c.IsUsed);
                Assert.Empty(io.Links);
                Assert.Contains("DS1626", builder.GetCreatableElementClasses(null, null).Select(c => c.Name));

                // Detaching the topology clears the component's Topology reference.
                hardware.RemoveFromTopology(topology);
                Assert.Null(hardware.Topology);
            }
            finally
            {
                manager.Disconnect();
            }
        }

        // A device block and a function block of a "BDH" configuration, made by their components' builders.
        internal static IBlock[] DeviceAndFunction(ISystemConfiguration sc, SignalDirection signal)
        {
            // Each call starts a new configuration first, so the Undefined case later in the test
            // gets fresh blocks. The device block Sensor has ports Out and Level, and the function
            // block VoltageIn has Signal, Inverted and In. Only Signal's direction comes from the
            // parameter.
            sc.NewConfiguration();
            IBlock device = (IBlock)sc.GetTopologyBuilder(ComponentType.DeviceTopology).CreateElement(new ElementClass(ComponentType.DeviceTopology, "Sensor")
                .AddPort("Out", SignalDirection.Outport, "Analog", true).AddPort("Level", SignalDirection.OutportNegated, "Analog", true), null, null);
            IBlock function = (IBlock)sc.GetTopologyBuilder(ComponentType.FunctionLibrary).CreateElement(new ElementClass(ComponentType.FunctionLibrary, "VoltageIn")
                .AddPort("Signal", signal, "Analog", false).AddPort("Inverted", SignalDirection.OutportInverted, "Analog", false).AddPort("In", SignalDirection.InportPort, "Analog", false), null, null);
            return new[] { device, function };
        }

        internal static IPort PortOf(IBlock block, string name)
        {
            // Searches inner ports, then outer ports; Single throws if the name is absent or
            // occurs twice.
            return block.InnerPorts.Cast<IPort>().Concat(block.OuterPorts.Cast<IPort>()).Single(p => p.Name == name);
        }

        [Fact]
        public void DevicePortToSignalPortLinkIsDecidedByTheirDirections()
        {
            ISystemConfiguration sc = Create("BDH");
            IBlock[] blocks = DeviceAndFunction(sc, SignalDirection.Outport);
            IPort deviceOut = PortOf(blocks[0], "Out"), level = PortOf(blocks[0], "Level");

            // the device-to-signal extension of the link manager: outport to inverted outport is an error, a negated
            // outport to an inverted one or to an inport a warning, same directions fit
            Assert.Equal(LinkState.Error, sc.CheckPortCombination(deviceOut, PortOf(blocks[1], "Inverted")));
            Assert.Equal(LinkState.Warning, sc.CheckPortCombination(level, PortOf(blocks[1], "Inverted")));
            Assert.Equal(LinkState.Warning, sc.CheckPortCombination(deviceOut, PortOf(blocks[1], "In")));
            // The function's Signal port is passed first, yet deviceOut is expected as InnerPort.
            // With both ports Outport, the link is Okay.
            ILink link = sc.CreateLink(PortOf(blocks[1], "Signal"), deviceOut);
            Assert.Same(deviceOut, link.InnerPort);
            Assert.Equal(LinkState.Okay, link.State);
            Assert.Equal(new[] { link }, sc.GetLinksFromBlock(blocks[1]));
            // a link's message names its ports (here with a texts file for it)
            string texts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Part053Tests.MessageTexts.xml");
            File.WriteAllText(texts, "<MessageTexts MainModuleNumber=\"211\" SubModuleNumber=\"39\"><Message Code=\"12\">Device port '{0}' cannot drive signal '{1}'</Message></MessageTexts>");
            try
            {
                // Level to Inverted was a warning combination above, so the link is still made and
                // is expected to carry one status message.
                ILink warned = sc.CreateLink(PortOf(blocks[1], "Inverted"), level);
                Assert.Equal(new[] { "Device port 'Level' cannot drive signal 'Inverted'" }, sc.GetStatusInformation(warned));
            }
            finally
            {
                File.Delete(texts);
            }

            // a signal port must have a direction
            IBlock[] undefined = DeviceAndFunction(sc, SignalDirection.Undefined);
            // Calling DeviceAndFunction again starts a new configuration, and the check then
            // throws SystemConfigurationException instead of returning a state.
            Assert.Throws<SystemConfigurationException>(() => sc.CheckPortCombination(PortOf(undefined[0], "Out"), PortOf(undefined[1], "Signal")));
        }

        [Fact]
        public void SignalChainExtensionsAreAskedOfTheDeviceAndTheFunctionComponents()
        {
            ISignalChainExtensionType device = new Fake<ISignalChainExtensionType>().Obj, function = new Fake<ISignalChainExtensionType>().Obj;
            Dictionary<ComponentType, ISignalChainExtensionType> types = new Dictionary<ComponentType, ISignalChainExtensionType> { { ComponentType.DeviceTopology, device }, { ComponentType.FunctionLibrary, function } };
            // GetComponent answers only for the device and function component types, each with a
            // builder returning a one-element list of its own extension type, and null otherwise.
            // The dispatcher is expected to join them as device, then function.
            ISystemConfiguration sc = new Fake<ISystemConfiguration>().On("GetComponent", a =>
            {
                ISignalChainExtensionType type;
                return types.TryGetValue((ComponentType)a[0], out type)
                    ? new Fake<ICoreSystemConfigurationComponent>().Set("SignalChainBuilder", new Fake<ICoreSignalChainBuilder>().On("GetExtensionTypes", b => new List<ISignalChainExtensionType> { type }).Obj).Obj
                    : null;
            }).Obj;

            Assert.Equal(new[] { device, function }, new SignalChainBuilderDispatcher(sc).GetExtensionTypes(null));
        }

        [Fact]
        public void WorkingViewsAreMadeMovedAndDeletedByTheWorkingViewBuilder()
        {
            ISystemConfiguration sc = Create("BDH");
            IBlock[] blocks = DeviceAndFunction(sc, SignalDirection.Outport);
            ITopologyBuilder builder = sc.ArrangementBuilder;
            // Only the BDH configuration here has an arrangement builder; PSSC gives null.
            Assert.Null(Create("PSSC").ArrangementBuilder);
            ITopologyClass[] classes = builder.GetCreatableElementClasses(null, null).ToArray();
            // At the top the builder offers two classes: index 0 makes a working view, index 1 a
            // group.
            Assert.Equal(new[] { "Arrangement", "ArrangementGroup" }, classes.Select(c => c.Name));

            IArrangementGroup group = (IArrangementGroup)builder.CreateElement(classes[1], null, null);
            IArrangement view = (IArrangement)builder.CreateElement(classes[0], (ITopologyElement)group, null);
            view.Add(blocks[1]);
            // Default names are numbered: the group is View Group_001, and the top-level view made
            // later is View_002.
            Assert.Equal("View Group_001", group.Name);
            Assert.Same(view, Assert.Single(group.SubGroups));
            // A working view is offered no classes, so nothing can be created under it.
            Assert.Empty(builder.GetCreatableElementClasses(view, null));
            Assert.Equal(new[] { blocks[1] }, view.Blocks);

            // a working view made at the top moves into the group; a group is not moved into its own working view, a
            // group named Global at the top stays
            IArrangement top = (IArrangement)builder.CreateElement(classes[0], null, null);
            Assert.Equal("View_002", top.Name);
            Assert.False(builder.IsMovable((ITopologyElement)group, view, null));
            // top moves into the group and is listed after view, which was in the group first.
            builder.MoveElement(top, (ITopologyElement)group, null);
            Assert.Equal(new[] { view, top }, group.SubGroups);
            Assert.Equal(new[] { group }, sc.GetTopLevelArrangementGroups());
            group.Name = "Global";
            Assert.False(builder.IsDeletable((ITopologyElement)group));
            // Deleting the view inside the group leaves top as the configuration's only
            // arrangement.
            builder.DeleteElement(view);
            Assert.Equal(new[] { top }, sc.GetArrangements());
        }

        [Fact]
        public void AGroupIsNotMovedIntoItsOwnGrandchild()
        {
            ITopologyBuilder builder = Create("BDH").ArrangementBuilder;
            ITopologyClass groupClass = builder.GetCreatableElementClasses(null, null).ToArray()[1];
            ITopologyElement top = builder.CreateElement(groupClass, null, null);
            ITopologyElement child = builder.CreateElement(groupClass, top, null);
            ITopologyElement grandchild = builder.CreateElement(groupClass, child, null);

            // IsMovable refuses moving a group under its grandchild. MoveElement called anyway
            // leaves the group at the top with no parent.
            Assert.False(builder.IsMovable(top, grandchild, null));
            builder.MoveElement(top, grandchild, null);
            Assert.Null(((IArrangementGroup)top).Parent);
        }

        [Fact]
        public void BlocksMovedAheadOfOneOfThemKeepTheirOrderBeforeIt()
        {
            Block a = new Block("A", BlockType.SubBlock), b = new Block("B", BlockType.SubBlock), c = new Block("C", BlockType.SubBlock);
            BlockCollection blocks = new BlockCollection();
            blocks.InsertBlock(a, null);
            blocks.InsertBlock(b, null);
            blocks.InsertBlock(c, null);

            // From A, B, C, moving A and C before C yields B, A, C: the moved blocks keep their
            // relative order, and C, being one of them, still ends last.
            blocks.MoveBlocks(new IBlock[] { a, c }, c);

            Assert.Equal(new IBlock[] { b, a, c }, blocks.Cast<IBlock>());
        }

        [Fact]
        public void UnknownApplicationTypeCreatesNoConfiguration()
        {
            Assert.Null(Create("XYZ"));
        }

        [Fact]
        public void ConfigurationIsWrittenAndReadBackEqual()
        {
            ISystemConfiguration sc = Create("PSSC");
            Block[] blocks = Topology(sc);
            sc.NewConfiguration();
            sc.AddToConfiguration(blocks[0]);
            sc.AddToConfiguration(blocks[1]);
            sc.CreateLink((IPort)blocks[1].Outer[0], (IPort)blocks[0].Inner[0]);
            sc.CreateArrangement("View_1").Add(blocks[1]);
            // The written configuration holds one board, one connector, a link between their ports
            // and a view holding the connector.
            string written = ToXml((ICoreSerialize)sc);

            ISystemConfiguration loaded = Create("PSSC");
            ((HWSysSpec)loaded.GetComponent(ComponentType.HardwareTopology)).Blocks.AddRange(blocks);
            ((ICoreSerialize)loaded).Read(new XmlSerializer().Read(new StringReader(written)));

            // Writing the loaded configuration again must give identical text; the root carries
            // version 3 and type PSSC.
            Assert.Equal(written, ToXml((ICoreSerialize)loaded));
            Assert.Contains("Version=\"3\" type=\"PSSC\"", written);
            Assert.Equal(new[] { blocks[1].Outer[0] }, loaded.GetArrangementByName("View_1").Ports);
            // the component type is written by name; ComponentType has alias names, any of them parses back
            var innerPort = System.Text.RegularExpressions.Regex.Match(written, "<Element Name=\"InnerPort\" id=\"Board1/In1\" componentType=\"(\\w+)\"");
            Assert.True(innerPort.Success);
            Assert.Equal(ComponentType.HardwareTopology, (ComponentType)System.Enum.Parse(typeof(ComponentType), innerPort.Groups[1].Value));
        }

        [Fact]
        public void StoredConfigurationIsMigratedAndTranslated()
        {
            // A version 1 tree with a Models node and a Library node holding Function.
            ICoreSerializeNode v1 = new CoreSerializeNodeClass("SystemConfiguration");
            v1.Version = 1;
            v1.Nodes.Create("Models");
            v1.Nodes.Create("Library").Nodes.Create("Function");

            // Migrating to version 2 is expected to set type PSSC and create four child nodes.
            // Index 0, Components, stays empty, and the first block collection, under index 2,
            // belongs to the hardware topology.
            ICoreSerializeNode v2 = new SysConfigMigrator().MigrateItem(2, v1);

            Assert.Equal(2, v2.Version);
            Assert.Equal("PSSC", v2.Attributes.Item("type").Value);
            Assert.Equal(new[] { "Components", "Configuration", "BlockCollections", "WorkingViews" }, Names(v2.Nodes));
            // PSSC holds only the hardware topology: its block collection, none of the old library
            Assert.Equal(0, v2.Nodes.Item(0).Nodes.Count);
            Assert.Equal(ComponentType.HardwareTopology, Enum.Parse(typeof(ComponentType), v2.Nodes.Item(2).Nodes.Item(0).Attributes.Item("componentType").Value));

            ISystemConfiguration sc = Create("PSSC");
            Block[] blocks = Topology(sc);
            // Under en-US, port and block names translate to themselves, and an enum held in a
            // ConsistentValue translates to its member name, Friday.
            ITranslationContext context = TranslatorFactory.CreateTranslationContext("en-US");
            Assert.Equal("In1", sc.GetTranslation(blocks[0].Inner[0], context, TranslatableProperty.Name));
            Assert.Equal("Board1", sc.GetTranslation(blocks[0], context, TranslatableProperty.Name));
            ConsistentNode node = new ConsistentNode("Module");
            ConsistentValue mode = new ConsistentValue("Mode", DayOfWeek.Friday);
            node.Add(mode);
            Assert.Equal("Friday", sc.GetTranslation(mode, context, TranslatableProperty.Value));
        }

        [Fact]
        public void VersionOneConfigurationFileIsImportedIntoAPsscApplication()
        {
            // A unique temporary folder, deleted with its contents in finally.
            string folder = Path.Combine(Path.GetTempPath(), "Part053-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The file has an Application root named Old with a version 1 SystemConfiguration
                // child, the same shape the migration test uses.
                ICoreSerializeNode stored = new CoreSerializeNodeClass("Application");
                stored.Attributes.Create("Name").Value = "Old";
                ICoreSerializeNode v1 = stored.Nodes.Create("SystemConfiguration");
                v1.Version = 1;
                v1.Nodes.Create("Models");
                v1.Nodes.Create("Library").Nodes.Create("Function");
                string file = Path.Combine(folder, "Old.cfg");
                using (StreamWriter writer = new StreamWriter(file))
                    new XmlSerializer().Write(writer, stored);

                ICoreManagement core = new CoreManagement();
                // Creates project P in the folder and application A of type PSSC through the core
                // project manager component; ImportConfiguration must accept the version 1 file.
                ICoreApplication application = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects.Create("P", folder).Applications.Create("A", "PSSC");
                Assert.True(((ISerializeApplication)application).ImportConfiguration(file));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConfigurationNewerThanProvidedIsRefused()
        {
            ICoreSerializeNode v4 = new CoreSerializeNodeClass("SystemConfiguration");
            v4.Version = 4;

            // The written format carries version 3; a node of version 4 is refused with this exact
            // message.
            SystemConfigurationException e = Assert.Throws<SystemConfigurationException>(() => ((ICoreSerialize)Create("PSSC")).Read(v4));
            Assert.Equal("Configuration file too new.", e.Message);
        }

        [Fact]
        public void EditsAfterARefusedLoadMarkTheConfigurationDirty()
        {
            ISystemConfiguration sc = Create("PSSC");
            ICoreSerializeNode v4 = new CoreSerializeNodeClass("SystemConfiguration");
            v4.Version = 4;
            Assert.Throws<SystemConfigurationException>(() => ((ICoreSerialize)sc).Read(v4));
            int dirty = 0;
            sc.ConfigurationDirty += (sender, e) => dirty++;

            // After the refused Read, one edit must raise ConfigurationDirty exactly once, so the
            // failed load leaves change reporting working.
            sc.CreateArrangement("View_1");

            Assert.Equal(1, dirty);
        }

        [Theory]
        [InlineData("BDH", 3, true)]
        [InlineData("BDH", 2, false)]
        [InlineData("PSSC", 2, true)]
        public void StoredConfigurationIsComparedWithTheApplicationType(string type, int applicationType, bool matches)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Application><SystemConfiguration type=\"" + type + "\"/></Application>");
            object message;

            // Rows give the stored type, the application type number passed to Match and the
            // expected outcome: BDH matches 3 but not 2, and PSSC matches 2.
            bool result = new SystemConfigComparerFactory().GetConfigurationComparer().Match(file, applicationType, out message);

            File.Delete(file);
            Assert.Equal(matches, result);
            // A message comes back exactly when the types do not match.
            Assert.Equal(matches, message == null);
        }

        /// <summary>
        /// Collects node names in enumeration order so they can be compared with an expected
        /// sequence.
        /// </summary>
        private static List<string> Names(ICoreSerializeNodes nodes)
        {
            List<string> names = new List<string>();
            foreach (ICoreSerializeNode node in nodes)
                names.Add(node.Name);
            return names;
        }
    }
}
