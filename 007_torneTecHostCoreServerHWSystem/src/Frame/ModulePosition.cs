using System;
using System.Globalization;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>
    /// Position of a module in the HW system (system, rack, layer, board, slot) with its DS number
    /// and module type. Kinds of positions (<see cref="Type"/>) add their own fields and are read
    /// back from their id by the <see cref="IPositionFactory"/> registered for the kind.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public class ModulePosition
    {
        private readonly uint system;
        private readonly uint rack;
        private readonly uint layer;
        private readonly uint board;
        private readonly uint slot;
        private readonly uint dsNumber;
        private readonly string moduleType;

        public ModulePosition(uint system, uint rack, uint layer, uint board, uint slot, uint dsNumber, string moduleType)
        {
            this.system = system;
            this.rack = rack;
            this.layer = layer;
            this.board = board;
            this.slot = slot;
            this.dsNumber = dsNumber;
            this.moduleType = moduleType;
        }

        public uint System
        {
            get { return system; }
        }

        public uint Rack
        {
            get { return rack; }
        }

        public uint Layer
        {
            get { return layer; }
        }

        public uint Board
        {
            get { return board; }
        }

        public uint Slot
        {
            get { return slot; }
        }

        /// <summary>
        /// Channel of the position; 0 unless a kind of position sets it.
        /// </summary>
        public uint Channel { get; protected set; }

        public uint DSNumber
        {
            get { return dsNumber; }
        }

        public string ModuleType
        {
            get { return moduleType; }
        }

        /// <summary>
        /// The kind of the position, the name its <see cref="PositionFactoryAttribute"/> is registered under.
        /// </summary>
        public virtual string Type
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Builds "system;rack;layer;board;slot;dsNumber;moduleType".
        /// </summary>
        public virtual string GetId()
        {
            return system.ToString(CultureInfo.InvariantCulture) + ";"
                + rack.ToString(CultureInfo.InvariantCulture) + ";"
                + layer.ToString(CultureInfo.InvariantCulture) + ";"
                + board.ToString(CultureInfo.InvariantCulture) + ";"
                + slot.ToString(CultureInfo.InvariantCulture) + ";"
                + dsNumber.ToString(CultureInfo.InvariantCulture) + ";"
                + moduleType;
        }
    }
}
