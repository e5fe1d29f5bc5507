/*
 * Holds one pin position as eight values that stay fixed after construction, since every setter is
 * private: the numeric system, rack, layer, board, slot and pin number, plus type and slot-type
 * strings, exposed through IPinPosition.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>A pin position of the frame's topology, as the routing tasks look connector pins up.</summary>
    internal class PinInfo : Frame.IPinPosition
    {
        /// <summary>
        /// No argument is checked, so the strings may be null.
        /// </summary>
        internal PinInfo(uint system, uint rack, uint layer, uint board, uint slot, uint pinNumber, string type, string slotType)
        {
            System = system; Rack = rack; Layer = layer; Board = board; Slot = slot; PinNumber = pinNumber; Type = type; SlotType = slotType;
        }

        public uint System { get; private set; }
        public uint Rack { get; private set; }
        public uint Layer { get; private set; }
        public uint Board { get; private set; }
        public uint Slot { get; private set; }
        public uint PinNumber { get; private set; }
        public string Type { get; private set; }
        public string SlotType { get; private set; }
    }
}
