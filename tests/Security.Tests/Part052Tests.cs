/*
 * Checks the adapters between the frame-style module interfaces and the legacy HWSystem types. It
 * covers how a module wrapper splits ports by port type, a position round trip through both forms,
 * the implicit conversion of a signal position whose port type string is unknown, and the path
 * helper on a small node tree. The private Port, Channel and Module classes return fixed data, so
 * each expected count follows directly from them.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem.Legacy;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using Xunit;
using Frame = torneTec.HostCoreServer.HWSystem.Frame;
using LegacyPosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
using LegacySignalPosition = torneTec.HostCoreServer.HWSystem.SignalPosition;

namespace Security.Tests
{
    public class Part052Tests
    {
        /// <summary>
        /// Only the port type string varies between instances; the test relies on "Connector" and
        /// "IO" parsing into different PortType values.
        /// </summary>
        private sealed class Port : Frame.IModulePort
        {
            public Port(string type) { SignalPosition = new Frame.SignalPosition(1, 2, type); }
            public Frame.SignalPosition SignalPosition { get; }
            public Frame.INode Properties => null;
            public torneTec.HostCoreServer.SystemConfiguration.SignalDirection Direction => default;
        }

        private sealed class Channel : Frame.IModuleChannel
        {
            public string Name => "ch";
            public uint ChannelNo => 0;
            public uint RelativeSlot => 0;
            public Frame.INode ConfigData => null;
            public ICollection<Frame.IModulePort> ModulePorts { get; } = new List<Frame.IModulePort>();
        }

        /// <summary>
        /// Fixed module with two channels and two ports, one of type Connector and one of type IO;
        /// the value 7 after the uint array in its RapidProPosition is what the test reads back as
        /// DSNumber.
        /// </summary>
        private sealed class Module : Frame.IModuleConfiguration
        {
            public string Name => "DS1";
            public Frame.ModulePosition ModulePosition { get; } =
                new RapidProPosition(1, 2, 3, 4, 5, new uint[] { 6 }, 7, 8, 9, "DS1");
            public Frame.INode ConfigData => null;
            public Frame.INode Properties => null;
            public IList<Frame.IModuleChannel> Channels { get; } = new List<Frame.IModuleChannel> { new Channel(), new Channel() };
            public ICollection<Frame.IModulePort> AllModulePorts => ModulePorts;
            public ICollection<Frame.IModulePort> ModulePorts { get; } = new List<Frame.IModulePort> { new Port("Connector"), new Port("IO") };
        }

        [Fact]
        public void ModuleBlockWrapper_SplitsConnectorPortsAndWrapsChannels()
        {
            var wrapper = new ModuleBlockWrapper(new Module());

            Assert.Equal(2, wrapper.Channels.Count);
            // The Connector-typed port goes to ConnectorPorts and the IO port alone stays in
            // ModulePorts, so each list has exactly one entry.
            Assert.Single(wrapper.ConnectorPorts);
            Assert.Single(wrapper.ModulePorts);
            // every port of the module, the connector port too
            Assert.Equal(2, wrapper.AllModulePorts.Count);
            // Index 0 is expected to be the Connector port, the first port Module lists.
            Assert.Equal(torneTec.HostCoreServer.SystemConfiguration.PortType.Connector, wrapper.AllModulePorts[0].SignalPosition.PortType);
            Assert.Equal(7u, wrapper.ModulePosition.DSNumber);
        }

        [Fact]
        public void ModulePositionWrapper_RoundTripKeepsAllFields()
        {
            var original = new LegacyPosition(1, 2, 3, 4, 5, new uint[] { 6, 7 }, 8, 9, 10, "DS2");

            // Converting legacy to frame form and back means a field lost or swapped in either
            // direction shows up in the comparisons below.
            LegacyPosition back = ModulePositionWrapper.Convert(ModulePositionWrapper.Convert(original));

            Assert.Equal(new object[] { original.System, original.Rack, original.Layer, original.Board, original.Slot, original.DSNumber, original.Variant, original.BoardType, original.ModuleType },
                         new object[] { back.System, back.Rack, back.Layer, back.Board, back.Slot, back.DSNumber, back.Variant, back.BoardType, back.ModuleType });
            Assert.Equal(original.Address, back.Address);
        }

        [Fact]
        public void SignalPositionWrapper_UnknownPortTypeThrows()
        {
            var wrapper = new SignalPositionWrapper(new Frame.SignalPosition(1, 2, "NoSuchType"));

            // The conversion is implicit, so the assignment inside the lambda is what runs it; an
            // unknown port type string is expected to fail with ArgumentException.
            Assert.Throws<ArgumentException>(() => { LegacySignalPosition p = wrapper; });
        }

        [Fact]
        public void GetAbsolutePath_DropsLeadingDotAndBackslash()
        {
            var root = new ConsistentNode("root");
            var a = new ConsistentNode("a");
            root.Add(a);
            var b = new ReadOnlyValue("b", "", 1);
            a.Add(b);

            // The root's own name is not part of the result: with root above a and a above b, the
            // path of b is a\b.
            Assert.Equal("a\\b", DataModelHelpers.GetAbsolutePath(b));
        }
    }
}
