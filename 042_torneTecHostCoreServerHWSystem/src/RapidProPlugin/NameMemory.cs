/*
 * An immutable description of a name location, given by layer, slot and address;
 * HardwareSlave.DataEvent looks for it and writes a value's text as name bytes at that place.
 */
namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    using torneTec.HostCoreServer.HWSystem.Frame;

    public class NameMemory : IHardwareDescription
    {
        private readonly uint address;
        private readonly uint layer;

        private readonly uint slot;

        public NameMemory(uint layer, uint address)
        {
            this.layer = layer;
            this.address = address;
        }

        public uint Address
        {
            get
            {
                return this.address;
            }
        }

        public uint Layer
        {
            get
            {
                return this.layer;
            }
        }

        public uint Slot
        {
            get
            {
                return this.slot;
            }
        }
    }
}
