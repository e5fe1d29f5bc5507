/*
 * Describes one backplane signal of a computation node: its name, description, backplane pin
 * number and signal type string. The constructor also builds a pin position from the node's module
 * coordinates (system, rack, layer, board, slot and module type) together with this pin number and
 * type. The signal type is exposed in two forms. The public SigType returns the raw string, and
 * the explicit ICNSignal.SigType parses that string into PortType.
 */
using System;
using System.Diagnostics;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IPinPosition = torneTec.HostCoreServer.HWSystem.Plugin.IPinPosition;
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;

    [DebuggerDisplay("{Pin.Type}, {Pin.PinNumber}")]
    [Serializable()]
    public class CNSignal : ICNSignal
    {
        #region Member variables

        readonly int backplanePinNumber;
        readonly string description;
        readonly string name;
        readonly IPinPosition position;
        readonly string sigtype;
        readonly object syncRoot = new object();

        #endregion //Member variables

        #region Constructor

        internal CNSignal(
            IComputationNode cnNode,
            string name,
            string desc,
            int backplanePinNumber,
            string sigtype)
        {
            this.name = name;
            description = desc;
            this.backplanePinNumber = backplanePinNumber;
            this.sigtype = sigtype;
            // Every coordinate is read from cnNode.ModulePosition, so the node's position must
            // already be set. ComputationNode meets this because its HardwareObject base
            // constructor assigns the position before any component is created.
            position = new OldPinInfo(
                           cnNode.ModulePosition.System,
                           cnNode.ModulePosition.Rack,
                           cnNode.ModulePosition.Layer,
                           cnNode.ModulePosition.Board,
                           cnNode.ModulePosition.Slot,
                           (uint) backplanePinNumber,
                           sigtype, null,
                           cnNode.ModulePosition.ModuleType,
                           false);
        }

        #endregion //Constructor

        #region IHWSignal Properties

        public int BackplanePinNumber
        {
            get { return backplanePinNumber; }
        }

        public string Desc
        {
            get { return description; }
        }

        public string Name
        {
            get { return name; }
        }

        public IConsistentNode Properties
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// This returns the stored string unchanged; ICNSignal callers get the parsed enum below
        /// instead.
        /// </summary>
        public string SigType
        {
            get { return sigtype; }
        }

        #endregion

        #region ICNSignal Properties

        PortType ICNSignal.SigType
        {
            get
            {
                // Enum.IsDefined with a string matches only an exact, case-sensitive member name.
                // A numeric string such as "3", or a name that differs only in case, therefore
                // returns PortType.Unknown rather than being parsed.
                if (Enum.IsDefined(typeof (PortType), sigtype))
                {
                    return (PortType) Enum.Parse(typeof (PortType), sigtype);
                }
                return PortType.Unknown;
            }
        }
        #endregion
    }
}
