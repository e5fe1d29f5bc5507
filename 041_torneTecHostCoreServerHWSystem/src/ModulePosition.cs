namespace torneTec.HostCoreServer.HWSystem
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Represents the position of a module in the network (module types, slot layers, etc...)
    /// Also used to uniquely identify modules, as a hash function
    /// </summary>
    [Serializable, DebuggerDisplay("{GetId()}")]
    public struct ModulePosition
    {
        #region Fields

        /// <summary>
        /// Board number of the module, 1-based
        /// </summary>
        private readonly uint board;

        /// <summary>
        /// Rack number of the module, 1-based
        /// </summary>
        private readonly uint rack;

        /// <summary>
        /// Layer/board number of the module. 1 for SBoards and DS2211
        /// </summary>
        private readonly uint layer;

        /// <summary>
        /// Slot number of the module, 1-based (maybe 0 on DS2211)
        /// </summary>
        private readonly uint slot;

        /// <summary>
        /// Jump addresses to reach the module, in the order of their global calling. Only not null if the module isn't in one of the first two rungs of the modular system
        /// </summary>
        private readonly uint[] address;

        /// <summary>
        /// DS number of the module
        /// </summary>
        private readonly uint dsNumber;

        /// <summary>
        /// Variant of the basic module type in the form Type-Variant
        /// </summary>
        private readonly uint variant;

        /// <summary>
        /// The system.
        /// </summary>
        private readonly uint system;

        /// <summary>
        /// BoardType of the module, single unit (SU) or structured board (PMB)
        /// </summary>
        private readonly int boardType;

        /// <summary>
        /// The DSIM_UNIT_ID_STRUCTURED_BOARD
        /// </summary>
        private const int DSIM_RPCU_BOARD_STRUCT_ID = 1281;

        /// <summary>
        /// The DSIM_UNIT_ID_SINGLE_UNIT
        /// </summary>
        private const int SingleUnitID = 256;

        /// <summary>
        /// Type of the module, like DS210x
        /// </summary>
        private readonly string moduleType;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the type of the module.
        /// </summary>
        /// <value>The type of the module.</value>
        public string ModuleType
        {
            get { return this.moduleType; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModulePosition"/> class.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <param name="rack">rack position in network, 1-based, from left to right. 1st rack is 3rd real rack in RT sytstem</param>
        /// <param name="layer">Layer (board) of module on rack (1st layer of rack = 1). For SBoards and DS220x =1, for single module slots=0.</param>
        /// <param name="board">Board number of the module, so far always 0.</param>
        /// <param name="slot">Slot number of the module, 1-based (maybe 0 on DS2211).</param>
        /// <param name="address">Jump addresses to reach the module, in the order of their global calling. Only not null if the module isn't in one of the first two rungs of the modular system.</param>
        /// <param name="dsNumber">DS number of the module.</param>
        /// <param name="variant">Variant of the basic module type in the form Type-Variant.</param>
        /// <param name="boardType">Type of the module (SU/SBoard) as in <see cref="HWSystemClassStrings"/>.</param>
        /// <param name="moduleType">Type of the module, like DS210x.</param>
        [CLSCompliant(false)]
        public ModulePosition(uint system, uint rack, uint layer, uint board, uint slot, uint[] address, uint dsNumber,
                                uint variant, int boardType, string moduleType)
        {
            this.system = system;
            this.layer = layer;
            this.slot = slot;
            this.rack = rack;
            this.board = board;
            this.address = address;
            this.dsNumber = dsNumber;
            this.variant = variant;
            this.boardType = boardType;
            this.moduleType = moduleType;
        }

        /// <summary>
        /// Builds a ModulePosition from the given string representation. Only works on correct input (i.e. the string is one produced eariler byb the GetId() method).
        /// </summary>
        /// <param name="id">The id.</param>
        /// <exception cref="ArgumentNullException">ID was null</exception>
        /// <exception cref="ArgumentException">The string does not represent a valid ModulePosition</exception>
        public ModulePosition(string id)
        {
            if (id == null) { throw new ArgumentNullException("id", "ID was null"); }
            // A valid id has exactly ten ';'-separated cells, in the order GetId writes them:
            // system, rack, layer, board, slot, address, dsNumber, variant, boardType, moduleType.
            string[] cells = id.Split(new[] { ';' });
            if (cells.Length != 10)
            {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            try
            {
                // Convert.ToUInt32 parses with the current culture, while GetId writes the
                // invariant culture.
                system = Convert.ToUInt32(cells[0]);
                rack = Convert.ToUInt32(cells[1]);
                layer = Convert.ToUInt32(cells[2]);
                board = Convert.ToUInt32(cells[3]);
                slot = Convert.ToUInt32(cells[4]);
                dsNumber = Convert.ToUInt32(cells[6]);
                variant = Convert.ToUInt32(cells[7]);
                boardType = Convert.ToInt32(cells[8]);
                // The type name is the last cell, so a type name containing ';' changes the cell
                // count and is rejected.
                moduleType = cells[9];
                // An empty address cell means no jump addresses and gives null, as GetId writes
                // for both null and empty arrays.
                if (cells[5].Length == 0)
                {
                    this.address = null;
                }
                else
                {
                    string[] addStrings = cells[5].Split(new[] { ',' });
                    this.address = new uint[addStrings.Length];
                    for (int i = 0; i < this.address.Length; i++)
                    {
                        this.address[i] = Convert.ToUInt32(addStrings[i]);
                    }
                }
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            catch (FormatException)
            {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            catch (OverflowException)
            {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
        }
        #endregion

        /// <summary>
        /// Gets System.
        /// </summary>
        /// <value>The system.</value>
        [CLSCompliant(false)]
        public uint System
        {
            get { return this.system; }
        }

        /// <summary>
        /// Gets DSNumber.
        /// </summary>
        /// <value>The DS number.</value>
        [CLSCompliant(false)]
        public uint DSNumber
        {
            get { return this.dsNumber; }
        }

        /// <summary>
        /// Gets Variant.
        /// </summary>
        /// <value>The variant.</value>
        [CLSCompliant(false)]
        public uint Variant
        {
            get { return this.variant; }
        }

        /// <summary>
        /// Gets Layer.
        /// </summary>
        /// <value>The layer.</value>
        [CLSCompliant(false)]
        public uint Layer
        {
            get { return this.layer; }
        }

        /// <summary>
        /// Gets Slot.
        /// </summary>
        /// <value>The slot.</value>
        [CLSCompliant(false)]
        public uint Slot
        {
            get { return this.slot; }
        }

        /// <summary>
        /// Gets Type.
        /// </summary>
        /// <value>The type of the board.</value>
        public int BoardType
        {
            get { return this.boardType; }
        }

        /// <summary>
        /// Creates a textual readable representation of the position in format {layer,slot}
        /// </summary>
        /// <returns>A String that represents this instance.</returns>
        public override string ToString()
        {
            // Only layer and slot are shown, so different modules can print identically; use GetId
            // for a unique key.
            return "{" + this.Layer + "," + this.Slot + "}";
        }

        /// <summary>
        /// Implements the operator ==.
        /// The comparison tests for all members except moduleType
        /// </summary>
        /// <param name="pos1">The pos1.</param>
        /// <param name="pos2">The pos2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(ModulePosition pos1, ModulePosition pos2)
        {
            // moduleType and address are not compared, so positions differing only in those are
            // equal.
            return ((pos1.slot == pos2.slot) &&
                            (pos1.layer == pos2.layer) &&
                            (pos1.rack == pos2.rack) &&
                            (pos1.board == pos2.board) &&
                            (pos1.variant == pos2.variant) &&
                            (pos1.dsNumber == pos2.dsNumber) &&
                            (pos1.system == pos2.system) &&
                            (CompareBoardTypes(pos1, pos2)));
        }

        /// <summary>
        /// Compares the BoardTypes as ints 
        /// </summary>
        /// <param name="pos1">ModulePosition1</param>
        /// <param name="pos2">ModulePosition2</param>
        private static bool CompareBoardTypes(ModulePosition pos1, ModulePosition pos2)
        {
            // Board types are equal if identical, or if one side is the single unit id and the
            // other is not the structured board id. Example: 256 matches 7, but 256 does not match
            // 1281. This relation is not transitive.
            return pos1.boardType == pos2.boardType || (pos1.boardType == SingleUnitID && pos2.boardType != DSIM_RPCU_BOARD_STRUCT_ID) ||
                   (pos2.boardType == SingleUnitID && pos1.boardType != DSIM_RPCU_BOARD_STRUCT_ID);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="pos1">The pos1.</param>
        /// <param name="pos2">The pos2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(ModulePosition pos1, ModulePosition pos2)
        {
            // Operands are swapped, but the comparison is symmetric so the result is the same.
            return !(pos2 == pos1);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(Object obj)
        {
            if (obj == null) { return false; }
            if (!(obj is ModulePosition)) { return false; }
            return this == (ModulePosition)obj;
        }

        /// <summary>
        /// Creates a unique id string representing this position
        /// </summary>
        /// <returns>
        /// An id string.
        /// </returns>
        public string GetId()
        {
            // Invariant culture keeps numbers free of group separators so the id parses back.
            // Example: system 1, rack 2, layer 1, board 0, slot 3, address {4,5}, DS 2202, variant
            // 0, board type 256, type "DS2202" gives "1;2;1;0;3;4,5;2202;0;256;DS2202".
            StringBuilder rtn = new StringBuilder(this.system.ToString(CultureInfo.InvariantCulture) + ";" +
                                                this.rack.ToString(CultureInfo.InvariantCulture) + ";" +
                                                this.layer.ToString(CultureInfo.InvariantCulture) + ";" +
                                                this.board.ToString(CultureInfo.InvariantCulture) + ";" +
                                                this.slot.ToString(CultureInfo.InvariantCulture) + ";"
                                                );
            if (this.address != null && this.address.Length > 0)
            {
                foreach (uint a in this.address)
                {
                    rtn.Append(a);
                    rtn.Append(",");
                }
                // Drops the trailing comma left by the loop.
                rtn.Remove(rtn.Length - 1, 1);
            }
            rtn.Append(";");
            rtn.Append(this.dsNumber.ToString(CultureInfo.InvariantCulture) + ";");
            rtn.Append(this.variant.ToString(CultureInfo.InvariantCulture) + ";");
            rtn.Append(this.boardType.ToString(CultureInfo.InvariantCulture) + ";");
            rtn.Append(this.moduleType);
            return rtn.ToString();
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the default value-type hash. Because equality ignores moduleType and address
            // and matches board types loosely, equal positions can hash differently, which affects
            // lookups in hashed collections.
            return base.GetHashCode();
        }
        #region Properties

        /// <summary>
        /// Gets Rack.
        /// </summary>
        /// <value>The rack.</value>
        [CLSCompliant(false)]
        public uint Rack
        {
            get { return this.rack; }
        }

        /// <summary>
        /// Gets Address.
        /// </summary>
        /// <value>The address.</value>
        [CLSCompliant(false)]
        public uint[] Address
        {
            // Returns the stored array itself, so callers can change the contents despite the
            // readonly field.
            get { return this.address; }
        }

        /// <summary>
        /// Gets Board.
        /// </summary>
        /// <value>The board.</value>
        [CLSCompliant(false)]
        public uint Board
        {
            get { return this.board; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is single unit.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is single unit; otherwise, <c>false</c>.
        /// </value>
        public bool IsSingleUnit
        {
            get
            {
                // Layer 1 with any board type other than the structured board id counts as a
                // single unit.
                return this.layer == 1 && this.boardType != DSIM_RPCU_BOARD_STRUCT_ID;
            }
        }
    }
    #endregion
}
