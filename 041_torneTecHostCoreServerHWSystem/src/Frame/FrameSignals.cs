using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>Where a signal sits on a module: its slot and its pin number on that slot.</summary>
    public class SignalPosition
    {
        public SignalPosition(uint slot, uint slotPinNumber)
        {
            this.Slot = slot;
            this.SlotPinNumber = slotPinNumber;
        }

        public uint Slot { get; private set; }

        public SignalPosition(uint slot, uint slotPinNumber, string portType)
            : this(slot, slotPinNumber)
        {
            this.PortType = portType;
        }

        public uint SlotPinNumber { get; private set; }

        /// <summary>The name of the port type, e.g. "Connector", "Analog", "Digital".</summary>
        public string PortType { get; private set; }
    }
    /// <summary>Where a pin sits in the hardware: its module position, pin number, port type (e.g. "Connector",
    /// "Analog") and the type of the module that holds it (e.g. "CON").</summary>
    [System.CLSCompliant(false)]
    public interface IPinPosition
    {
        uint System { get; }

        uint Rack { get; }

        uint Layer { get; }

        uint Board { get; }

        uint Slot { get; }

        uint PinNumber { get; }

        string Type { get; }

        string SlotType { get; }
    }

    /// <summary>A signal of the frame's topology; signals routed to each other are added to each other.</summary>
    public interface ISignal
    {
        /// <summary>Routes the signal to this one and this one back to it.</summary>
        void Add(ISignal signal);

        /// <summary>Routes the signal to this one; routeBack: this one to it too.</summary>
        void Add(ISignal signal, bool routeBack);
    }

    /// <summary>A signal of a hardware module as the frame holds it: its pin and its position on the module.</summary>
    [System.CLSCompliant(false)]
    public interface IHWSignal : HWSystem.IHWSignal, ISignal
    {
        IPinPosition Pin { get; }

        new SignalPosition SignalPosition { get; }

        uint ChannelNo { get; }

        new string Type { get; }
    }

    /// <summary>A hardware object whose inventory values are updated by name (e.g. a pin's "SignalName").</summary>
    public interface IUpdateInventory
    {
        void Update(string key, object value);
    }
}
