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

        /// <summary>A pin of the frame's topology as the routing plugin of the board <paramref name="parent"/> sees it:
        /// a module's IO pin (frame type "Connector") takes the port type under which that board routes it.</summary>
        internal OldPinInfo(Frame.IPinPosition pin, HWSystem.IHardwareObject parent)
            : this(pin.System, pin.Rack, pin.Layer, pin.Board, pin.Slot, pin.PinNumber, pin.Type, parent, pin.SlotType)
        {
            if (Type == PortType.Connector)
            {
                Type = IOPinType(parent.ModulePosition.BoardType);
            }
        }

        /// <summary>The port type of a module's IO pin on a board of the kind (the inventory's board structure): a
        /// consistency control output on a control board, a backplane connector pin on a signal conditioning board,
        /// a power pin on a power board.</summary>
        private static PortType IOPinType(int boardType)
        {
            switch (boardType)
            {
                case 0x501: return PortType.ConsistencyControlOut;
                case 0x502: return PortType.BackplaneConnectorPin;
                case 0x503: return PortType.Power;
                default: return PortType.Connector;
            }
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
