namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using System;
    using torneTec.HostCoreServer.SystemConfiguration;

    /// <summary>A pin position as the legacy objects and the plugins (041's IPinPosition) see it.</summary>
    internal class OldPinInfo : HWSystem.Plugin.IPinPosition
    {
        internal OldPinInfo(uint system, uint rack, uint layer, uint board, uint slot, uint pinNumber, string type, HWSystem.IHardwareObject parent, string slotType, bool finished = false)
        {
            System = system; Rack = rack; Layer = layer; Board = board; Slot = slot; PinNumber = pinNumber;
            Type = (PortType)Enum.Parse(typeof(PortType), type);
            Parent = parent; SlotType = slotType; Finished = finished;
        }

        internal OldPinInfo(Frame.IPinPosition pin, HWSystem.IHardwareObject parent)
            : this(pin.System, pin.Rack, pin.Layer, pin.Board, pin.Slot, pin.PinNumber, pin.Type, parent, pin.SlotType)
        {
        }

        public uint System { get; private set; }
        public uint Rack { get; private set; }
        public uint Layer { get; private set; }
        public uint Board { get; private set; }
        public uint Slot { get; private set; }
        public uint PinNumber { get; private set; }
        public PortType Type { get; private set; }
        public HWSystem.IHardwareObject Parent { get; set; }
        public string SlotType { get; private set; }
        public bool Finished { get; private set; }
    }
}
