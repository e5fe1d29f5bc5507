/*
 * Tests several small hardware-system types in isolation: the plugin attribute and its default
 * priority, ModulePosition parsing, id round trip and equality, version ordering, memory block
 * cell access, class name strings, and data model event settings. Each test builds its own values,
 * so none depends on another.
 */
using System;
using torneTec.HostCoreServer.HWSystem;
using Xunit;

namespace Security.Tests
{
    public class Part041Tests
    {
        /// <summary>
        /// These private classes exist only to carry attribute variants for AttributeOf to read.
        /// </summary>
        [HWSystemPlugin("Board plugin", "Description", 2)]
        private class PrioritizedPlugin { }

        [HWSystemPlugin("Module block plugin", "Description")]
        private class TwoArgumentPlugin { }

        /// <summary>
        /// The third argument here is an internal-use flag rather than a priority, and the priority
        /// is expected to stay 0, as with two arguments.
        /// </summary>
        [HWSystemPlugin("Board plugin", "Description", HWSystemPluginInternalUse.None)]
        private class InternalUsePlugin { }

        private static HWSystemPluginAttribute AttributeOf(Type type)
        {
            return (HWSystemPluginAttribute)Attribute.GetCustomAttribute(type, typeof(HWSystemPluginAttribute));
        }

        [Fact]
        public void PluginAttributeCarriesTypeDescriptionAndPriority()
        {
            HWSystemPluginAttribute attribute = AttributeOf(typeof(PrioritizedPlugin));
            Assert.Equal("Board plugin", attribute.PluginType);
            Assert.Equal("Description", attribute.Description);
            Assert.Equal(2, attribute.Priority);
            Assert.Equal(0, AttributeOf(typeof(TwoArgumentPlugin)).Priority);
            Assert.Equal(0, AttributeOf(typeof(InternalUsePlugin)).Priority);
            Assert.Equal("Module block plugin", AttributeOf(typeof(TwoArgumentPlugin)).PluginType);
        }

        [Fact]
        public void ModulePositionRoundTripsThroughItsId()
        {
            // The id has ten ';'-separated fields in the same order as the ten-argument
            // constructor, and the sixth holds the address as a ',' list, here 4 and 5.
            const string id = "1;2;1;0;3;4,5;2202;0;256;DS2202";
            var position = new ModulePosition(id);
            Assert.Equal(id, position.GetId());
            Assert.Equal(new uint[] { 4, 5 }, position.Address);
            Assert.Equal(2202u, position.DSNumber);
            // An empty sixth field yields a null Address rather than an empty array.
            Assert.Null(new ModulePosition("1;2;1;0;3;;2202;0;256;DS2202").Address);
            // Too few fields and a non-numeric field both throw ArgumentException, while a null
            // string throws ArgumentNullException.
            Assert.Throws<ArgumentException>(() => new ModulePosition("1;2"));
            Assert.Throws<ArgumentException>(() => new ModulePosition("1;2;x;0;3;;2202;0;256;DS2202"));
            Assert.Throws<ArgumentNullException>(() => new ModulePosition((string)null));
        }

        [Fact]
        public void ModulePositionsCompareWithoutTypeAndWithSingleUnitBoardTypes()
        {
            var singleUnit = new ModulePosition(1, 2, 1, 0, 3, null, 2202, 0, 256, "DS2202");
            // Equality ignores the address and the type string, so an address of 9 and the type
            // "other" still compare equal.
            Assert.True(singleUnit == new ModulePosition(1, 2, 1, 0, 3, new uint[] { 9 }, 2202, 0, 256, "other"));
            // A ninth argument of 7 is expected to compare equal to 256 while 1281 is not, and a
            // fifth argument of 4 instead of 3 makes the positions differ.
            Assert.True(singleUnit == new ModulePosition(1, 2, 1, 0, 3, null, 2202, 0, 7, "DS2202"));
            Assert.False(singleUnit == new ModulePosition(1, 2, 1, 0, 3, null, 2202, 0, 1281, "DS2202"));
            Assert.True(singleUnit != new ModulePosition(1, 2, 1, 0, 4, null, 2202, 0, 256, "DS2202"));
            Assert.False(singleUnit.Equals(null));
            Assert.True(new ModulePosition(1, 1, 1, 0, 1, null, 0, 0, 256, "").IsSingleUnit);
        }

        [Fact]
        public void VersionsOrderAlphaBeforeBetaBeforeRelease()
        {
            // Ordering puts a1 before b1 and b1 before the plain release 2.3, and within one stage
            // the trailing number orders them, so b1 comes before b2.
            var alpha = new torneTecVersion("2.3a1");
            var beta = new torneTecVersion("2.3b1");
            var release = new torneTecVersion("2.3");
            Assert.True(alpha < beta);
            Assert.True(beta < release);
            Assert.True(release > alpha);
            Assert.True(new torneTecVersion("2.3b1") < new torneTecVersion("2.3b2"));
            Assert.Equal("2.3b4", new torneTecVersion("2.3b4").ToString());
            // A stage letter without its number is rejected with FormatException.
            Assert.Throws<FormatException>(() => new torneTecVersion("2.3a"));
        }

        [Fact]
        public void MemoryBlockCellsAreReadAndWrittenInTheMatchingBlock()
        {
            // Both blocks share the region and the start address 0x10 and differ only in their
            // first argument, so each lookup must pick by that value: 1 selects the second block,
            // whose content is 7, 8.
            var blocks = new[]
            {
                new RapidProMemoryBlock(2, RapidProMemoryRegion.User, 0x10, new byte[] { 1, 2 }),
                new RapidProMemoryBlock(1, RapidProMemoryRegion.User, 0x10, new byte[] { 7, 8 }),
            };
            byte content;
            Assert.True(RapidProMemoryBlock.ReadMemoryBlockCell(blocks, 1, RapidProMemoryRegion.User, 0x10, 1, out content));
            Assert.Equal(8, content);
            // Offset 2 lies past the two-byte content and the Virtual region has no block, so both
            // reads fail.
            Assert.False(RapidProMemoryBlock.ReadMemoryBlockCell(blocks, 1, RapidProMemoryRegion.User, 0x10, 2, out content));
            Assert.False(RapidProMemoryBlock.ReadMemoryBlockCell(blocks, 1, RapidProMemoryRegion.Virtual, 0x10, 0, out content));

            // The write changes offset 0 of the block selected by 1 from 7 to 5 and leaves the
            // other block's bytes as they were.
            Assert.True(RapidProMemoryBlock.WriteMemoryBlockCell(ref blocks, new RapidProMemoryBlockLocation(1, RapidProMemoryRegion.User, 0x10), 0, 5));
            Assert.Equal(new byte[] { 5, 8 }, blocks[1].Content);
            Assert.Equal(new byte[] { 1, 2 }, blocks[0].Content);
            Assert.False(RapidProMemoryBlock.FindMemoryBlock(blocks, 3, RapidProMemoryRegion.User, 0x10));
            Assert.Throws<ArgumentNullException>(() => RapidProMemoryBlock.FindMemoryBlock(null, 1, RapidProMemoryRegion.User, 0x10));
        }

        [Fact]
        public void ClassStringsNameTypesAndPluginFiles()
        {
            // Both builders give the same file name for "1601".
            Assert.Equal("torneTec.Hcs.HWSystem.Plugin.DS1601.dll", HWSystemClassStrings.BuildPluginFileName("1601"));
            Assert.Equal("torneTec.Hcs.HWSystem.Plugin.DS1601.dll", HWSystemClassStrings.BuildPluginString("1601"));
            Assert.Equal("Topology", HWSystemClassStrings.Topology.Type);
            Assert.Equal("torneTec.Hcs.HWSystem.dll", HWSystemClassStrings.Topology.FileName);
            Assert.Equal("torneTec.Hcs.HWSystem.InventoryReader.dll", HWSystemClassStrings.InventoryReader.FileName);
        }

        [Fact]
        public void DataModelEventsNameTheirTypeAndRequiredProcessorState()
        {
            var monitoring = new HWSystemEnableDataModelEvents();
            Assert.True(monitoring.Restart);
            Assert.Equal("System Monitoring", monitoring.ToString());
            Assert.Equal(ProcessorState.AllStates, monitoring.RequiredProcessorState);

            var selfTest = new HWSystemEnableDataModelEvents("SelfTest1", ProcessorState.Initialized);
            Assert.False(selfTest.Restart);
            Assert.Equal("SelfTest1", selfTest.ToString());
            // Passing Initialized is expected to give IdleState as the required state, and this
            // constructor leaves Restart false.
            Assert.Equal(ProcessorState.IdleState, selfTest.RequiredProcessorState);
            Assert.Equal("System Monitoring", new HWSystemDisableDataModelEvents().ToString());
        }
    }
}
