/*
 * Locates pins and carries signal values. PinPosition adds a signal's relative slot to its
 * object's position to give an absolute pin place. Signal wraps a value dictionary read through
 * typed getters that fall back to defaults. Signal also keeps a routing list that Add fills in
 * both directions. RearConnectorPin searches that list for a signal owned by a connector.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>Where a pin of the topology sits: the position of its object, the board slot (the object's slot and
    /// the signal's slot counted from it) and pin of its signal.</summary>
    public class PinPosition : IPinPosition
    {
        public PinPosition(HWSystem.ModulePosition position, SignalPosition signal)
        {
            System = position.System; Rack = position.Rack; Layer = position.Layer; Board = position.Board;
            // The slot is the object's slot plus the signal's slot offset: an object at slot 4
            // with a signal at relative slot 1 gives pin slot 5.
            Slot = position.Slot + signal.Slot; PinNumber = signal.SlotPinNumber; Type = signal.PortType; SlotType = position.ModuleType;
        }

        public uint System { get; private set; }
        public uint Rack { get; private set; }
        public uint Layer { get; private set; }
        public uint Board { get; private set; }
        public uint Slot { get; private set; }
        public uint PinNumber { get; private set; }
        public string Type { get; private set; }
        public string SlotType { get; private set; }

        /// <summary>
        /// Reads as slot type, System/Rack/Layer/Board/Slot, pin and port type, such as "X
        /// 0/1/0/2/5 pin 3 (Analog)".
        /// </summary>
        public override string ToString() { return SlotType + " " + System + "/" + Rack + "/" + Layer + "/" + Board + "/" + Slot + " pin " + PinNumber + " (" + Type + ")"; }
    }

    /// <summary>A signal (or connector pin, or a computation node's signal at its backplane pin) of a hardware object
    /// with the values its creator gave; signals routed to each other are added to each other.</summary>
    public class Signal : IHWSignal, IConnectorPin, ICNSignal, IUpdateInventory
    {
        private readonly HardwareObject owner;
        private readonly IDictionary<string, object> values;
        /// <summary>
        /// Filled only through Add, which skips duplicates.
        /// </summary>
        private readonly List<ISignal> routed = new List<ISignal>();

        public Signal(HardwareObject owner, SignalPosition position, IDictionary<string, object> values)
        {
            this.owner = owner;
            this.SignalPosition = position;
            // A null dictionary becomes an empty one, so lookups give null instead of failing;
            // Update writes into whichever dictionary is held.
            this.values = values ?? new Dictionary<string, object>();
            // The pin position is fixed here from the owner's module position at construction.
            this.Pin = new PinPosition(owner.ModulePosition, position);
        }

        public SignalPosition SignalPosition { get; private set; }

        HWSystem.SignalPosition HWSystem.IHWSignal.SignalPosition { get { return new HWSystem.SignalPosition(SignalPosition.Slot, SignalPosition.SlotPinNumber, Type); } }

        public IPinPosition Pin { get; private set; }

        public IHardwareObject Owner { get { return owner; } }

        /// <summary>The signals routed to this one.</summary>
        public IList<ISignal> RoutedSignals { get { return routed; } }

        public PortType Type
        {
            // A port type string that is null or names no PortType member counts as Connector.
            get { PortType type; return Enum.TryParse(SignalPosition.PortType, out type) ? type : PortType.Connector; }
        }

        /// <summary>
        /// A missing value gives 0, and so does a boxed int, because the type check in Get needs an
        /// exact uint.
        /// </summary>
        public uint ChannelNo { get { return Get<uint>("ChannelNo"); } }

        string IHWSignal.Type { get { return SignalPosition.PortType; } }

        public HWSystem.IHWModule Parent { get { return owner as HWSystem.IHWModule; } }

        /// <summary>The connector pin this signal is routed to; null when none is.</summary>
        public IConnectorPin RearConnectorPin
        {
            // The first routed signal whose owner is a connector; the cast holds because Signal
            // implements IConnectorPin. Null when none matches.
            get { return (IConnectorPin)routed.Find(s => s is Signal && ((Signal)s).owner is HWSystem.IConnector); }
        }

        public string Name { get { return Get<string>("Name"); } }

        public string SignalName { get { return Get<string>("SignalName"); } }

        public string SignalDescription { get { return Get<string>("SignalDescription"); } }

        public string Desc { get { return Get<string>("Desc"); } }

        public int BackplanePinNumber { get { return (int)SignalPosition.SlotPinNumber; } }

        public PortType SigType { get { return Type; } }

        public ConnectorPinType ConnectorPinType { get { return Get<ConnectorPinType>("ConnectorPinType"); } }

        /// <summary>
        /// A missing key gives null rather than throwing.
        /// </summary>
        public object this[string key] { get { object value; return values.TryGetValue(key, out value) ? value : null; } }

        private T Get<T>(string key)
        {
            object value = this[key];
            // A null value or one of another type gives T's default: null for strings, zero for
            // numbers and enums.
            return value is T ? (T)value : default(T);
        }

        public void Add(ISignal signal) { Add(signal, true); }

        public void Add(ISignal signal, bool routeBack)
        {
            // Null and already routed signals are ignored, which also stops the back-routing from
            // repeating.
            if (signal == null || routed.Contains(signal)) { return; }
            routed.Add(signal);
            // Routing back with routeBack false keeps the other side from calling again: a.Add(b)
            // puts b in a's list and a in b's.
            if (routeBack) { signal.Add(this, false); }
        }

        public void Update(string key, object value) { values[key] = value; }

        /// <summary>
        /// Without a Name, the port type is shown instead.
        /// </summary>
        public override string ToString() { return (Name ?? SignalPosition.PortType) + " @ " + Pin; }
    }
}
