/*
 * Tests RapidProPosition's id string and its factory, the single-unit rule, conversion between the
 * two memory block types, plugin message numbers and severity, and MessageHelper's submissions.
 * The static constructor installs one RecordingMessageManager as MessageFactory.MessageManager for
 * the whole class. That manager is shared, so the helper test locks it and clears it before
 * submitting. The aliases separate the HWSystem memory types from the RapidProPlugin types of the
 * same name.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Messages;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using Xunit;
using HWSystemMemoryBlock = torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock;
using HWSystemMemoryRegion = torneTec.HostCoreServer.HWSystem.RapidProMemoryRegion;
using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;

namespace Security.Tests
{
    public class Part007Tests
    {
        /// <summary>
        /// Stores every submitted message in order so tests can inspect them.
        /// </summary>
        private sealed class RecordingMessageManager : IMessageManager
        {
            internal readonly List<BaseMessage> Submitted = new List<BaseMessage>();

            public void Submit(BaseMessage message)
            {
                Submitted.Add(message);
            }
        }

        /// <summary>
        /// Provides only a position; the name is fixed and the data nodes are null.
        /// </summary>
        private sealed class Configuration : IHWObjectConfiguration
        {
            public string Name { get { return "Board"; } }
            public ModulePosition ModulePosition { get; set; }
            public INode ConfigData { get { return null; } }
            public INode Properties { get { return null; } }
        }

        private static readonly RecordingMessageManager Manager = new RecordingMessageManager();

        static Part007Tests()
        {
            MessageFactory.MessageManager = Manager;
        }

        [Fact]
        public void RapidProPositionRoundTripsThroughItsFactory()
        {
            // The id joins the fields with ';' and the address elements with ','.
            var position = new RapidProPosition(1, 2, 1, 3, 4, new uint[] { 5, 6 }, 7, 8, 9, "Type");
            Assert.Equal("1;2;1;3;4;5,6;7;8;9;Type", position.GetId());

            var read = (RapidProPosition)new RapidProPositionFactory().Get(position.GetId());
            Assert.Equal(new uint[] { 5, 6 }, read.Address);
            Assert.Equal(9, read.BoardType);
            Assert.Equal(8u, read.Variant);
            Assert.Equal(3u, read.Board);
            Assert.Equal("Type", read.ModuleType);
            // An empty address field is read back as a null Address.
            Assert.Null(((RapidProPosition)new RapidProPositionFactory().Get("1;2;1;3;4;;7;8;9;Type")).Address);
            // Too few fields, a non-numeric address and a null id are each rejected.
            Assert.Throws<ArgumentException>(() => new RapidProPositionFactory().Get("1;2"));
            Assert.Throws<ArgumentException>(() => new RapidProPositionFactory().Get("1;2;1;3;4;a;7;8;9;Type"));
            Assert.Throws<ArgumentNullException>(() => new RapidProPositionFactory().Get(null));
        }

        [Fact]
        public void FactoryIsRegisteredUnderThePositionType()
        {
            var attribute = (PositionFactoryAttribute)Attribute.GetCustomAttribute(typeof(RapidProPositionFactory), typeof(PositionFactoryAttribute));
            // The attribute's Type must equal a position's Type for the factory to be found by
            // type.
            Assert.Equal(new RapidProPosition(1, 1, 1, 1, 1, null, 0, 0, 0, "").Type, attribute.Type);
        }

        [Fact]
        public void OnlyLayerOneOutsideTheStructuredBoardIsASingleUnit()
        {
            // With board type 256 on layer 1 the position is a single unit; board type 0x501 or
            // layer 2 is not.
            Assert.True(new RapidProPosition(1, 1, 1, 1, 0, null, 0, 0, 256, "").IsSingleUnit);
            Assert.False(new RapidProPosition(1, 1, 1, 1, 0, null, 0, 0, 0x501, "").IsSingleUnit);
            Assert.False(new RapidProPosition(1, 1, 2, 1, 0, null, 0, 0, 256, "").IsSingleUnit);
        }

        [Fact]
        public void MemoryBlocksConvertBothWays()
        {
            // Null converts to null in both directions.
            Assert.Null(RapidProMemoryWrapper.Convert((HWSystemMemoryBlock[])null));
            Assert.Null(RapidProMemoryWrapper.Convert((RapidProMemory)null));

            byte[] content = { 1, 2, 3 };
            // Arguments are slot 3, region User, start 0x100 and the content.
            RapidProMemory memory = RapidProMemoryWrapper.Convert(new[] { new HWSystemMemoryBlock(3, HWSystemMemoryRegion.User, 0x100, content) });
            Assert.Equal(1, memory.Length);
            Assert.Equal(0x100u, memory[0].Start);
            Assert.Equal(3, memory[0].Slot);
            Assert.Equal(torneTec.HostCoreServer.HWSystem.RapidProPlugin.RapidProMemoryRegion.User, memory[0].Region);
            // The content array is shared, not copied, in both directions.
            Assert.Same(content, memory[0].Content);

            HWSystemMemoryBlock[] back = RapidProMemoryWrapper.Convert(memory);
            Assert.Equal(HWSystemMemoryRegion.User, back[0].Region);
            Assert.Equal(0x100u, back[0].Start);
            Assert.Same(content, back[0].Content);
        }

        [Fact]
        public void PluginMessagesCarryTheirModuleAndCode()
        {
            var notOnline = new NotOnline();
            Assert.Equal(211, notOnline.MainModuleNumber);
            Assert.Equal(11, notOnline.SubModuleNumber);
            Assert.Equal(9, notOnline.MessageCode);
            Assert.Equal(Severity.Error, notOnline.Severity);

            var tooLong = new NameByteCountTooLong("name");
            Assert.Equal(2, tooLong.MessageCode);
            Assert.Equal(DialogFormat.ErrorCodeDescriptionAdditional, tooLong.DialogFormat);
            Assert.Equal(new object[] { "name" }, tooLong.Parameters);
        }

        [Fact]
        public void MessageHelperSubmitsPositionMessagesToTheMessageManager()
        {
            // The manager is static and shared, so it is locked and cleared so that only these two
            // messages are counted.
            lock (Manager)
            {
                Manager.Submitted.Clear();
                MessageHelper.WritingConfigurationFailed(new ModulePosition(1, 1, 2, 1, 5, 1601, "Board"));
                // Here the position comes through a configuration object, and a RapidProPosition
                // serves as its ModulePosition.
                MessageHelper.ReadConfigurationFailed(new Configuration { ModulePosition = new RapidProPosition(1, 1, 3, 1, 6, null, 1621, 0, 0, "Board") });

                Assert.Equal(2, Manager.Submitted.Count);
                Assert.IsType<WriteConfigurationFailed>(Manager.Submitted[0]);
                // The parameters are the board type and the third and fifth position arguments, as
                // strings: for (1,1,2,1,5,1601) they are "1601", "2" and "5".
                Assert.Equal(new object[] { "1601", "2", "5" }, Manager.Submitted[0].Parameters);
                Assert.IsType<ReadConfigurationFailed>(Manager.Submitted[1]);
                Assert.Equal(new object[] { "1621", "3", "6" }, Manager.Submitted[1].Parameters);
            }
        }
    }
}
