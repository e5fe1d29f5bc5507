using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem;
using Xunit;

namespace Security.Tests
{
    public class Part063Tests
    {
        // The inventory in 32 bit words, pointers are byte offsets: each node an entry (structID 0x100, pClass at 4,
        // PtrCnt at 5, pPtr at 6) with room for one child, its class structure (structID, pSpecial, NameSize and pName
        // at 4 to 6) and the special structure that names its kind.
        private readonly List<uint> words = new List<uint>();

        private int Put(int count)
        {
            int at = words.Count;
            words.AddRange(new uint[count]);
            return at;
        }

        /// <summary>Adds a node below the parent entry (none: the root) and returns its entry.</summary>
        private int Node(int parent, uint structId, int size, uint specialId, int specialSize, string name)
        {
            int entry = Put(8), pointer = Put(1), klass = Put(size), special = Put(specialSize), text = Put((name.Length + 3) / 4);
            words[entry] = 0x100;
            words[entry + 4] = (uint)klass * 4;
            words[entry + 6] = (uint)pointer * 4;
            words[klass] = structId;
            words[klass + 4] = (uint)special * 4;
            words[klass + 5] = (uint)name.Length;
            words[klass + 6] = (uint)text * 4;
            words[special] = specialId;
            for (int i = 0; i < name.Length; i++) words[text + i / 4] |= (uint)name[i] << (3 - i % 4) * 8;
            if (parent >= 0)
            {
                words[(int)words[parent + 6] / 4] = (uint)entry * 4;
                words[parent + 5] = 1;
            }
            return entry;
        }

        /// <summary>The first word of the entry's class structure.</summary>
        private int Class(int entry) { return (int)words[entry + 4] / 4; }

        [Fact]
        public void ATransceiverSubmoduleLiesOnTheLayerAndBoardOfItsProcessorModule()
        {
            int system = Node(-1, 0x200, 10, 0x200, 2, "RapidPro");
            int rack = Node(system, 0x300, 12, 0x300, 2, "Rack");
            int board = Node(rack, 0x500, 31, 0x502, 5, "IOBoard");
            words[Class(board) + 8] = 2;    // Layer
            words[Class(board) + 24] = 8;   // DigRoutPinCnt
            words[Class(board) + 27] = 4;   // AnaRoutPinCnt
            int mc = Node(board, 0x600, 17, 0x601, 18, "ProcessorModule");
            words[Class(mc) + 7] = 1603;    // DsNumber
            int trx = Node(mc, 0x700, 17, 0x701, 12, "Transceiver");
            words[Class(trx) + 7] = 1405;   // DsNumber
            words[Class(trx) + 8] = 1;      // Slot

            var topology = (torneTec.HostCoreServer.HWSystem.Frame.Builder.Topology)new InventoryReader(words.ToArray()).CreateTopology();

            var processor = Assert.Single(topology.GetElements("MC")).ModulePosition;
            var transceiver = Assert.Single(topology.GetElements("TRX")).ModulePosition;
            Assert.Equal(new uint[] { 2, 1, 0 }, new[] { processor.Layer, processor.Board, processor.Slot });
            Assert.Equal(new uint[] { 2, 1, 1 }, new[] { transceiver.Layer, transceiver.Board, transceiver.Slot });
        }
    }
}
