/*
 * An immutable record of one block of bytes for a layer and slot, starting at an address. Its
 * length is Data.Length, and Data returns the stored array itself, so changing its contents
 * changes what gets written.
 */
namespace torneTec.HostCoreServer.HWSystem
{
    internal class RapidProMemoryClass
    {
        private readonly byte[] data;
        private readonly uint layer;
        private readonly uint slot;
        private readonly uint startAddress;

        internal RapidProMemoryClass(uint layer, uint slot, uint startAddress, byte[] data)
        {
            this.data = data;
            this.slot = slot;
            this.layer = layer;
            this.startAddress = startAddress;
        }

        public uint Layer => layer;

        internal byte[] Data => data;

        internal uint Slot => slot;

        internal uint StartAddress => startAddress;
    }
}
