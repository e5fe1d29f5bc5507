/*
 * Extends ModulePosition with a RapidPro address path, a board type and a variant, and turns the
 * whole position into a semicolon-separated ID string and back. GetId writes ten fields: system,
 * rack, layer, board, slot, the comma-joined address, DS number, variant, board type and module
 * type. Create splits such a string and rebuilds the position, turning any parse failure into
 * ArgumentException; RapidProPositionFactory calls it to resolve IDs.
 */
using System;
using System.Globalization;
using System.Text;
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin {
    using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
    public partial class RapidProPosition : ModulePosition {
        private readonly uint[] address;
        private readonly int boardType;
        private readonly uint variant;
        /// <summary>
        /// Board type value that IsSingleUnit treats as not a single unit, even on layer 1.
        /// </summary>
        private const int DSIM_RPCU_BOARD_STRUCT_ID = 0x501;

        public RapidProPosition(uint system, uint rack, uint layer, uint board,
                uint slot, uint[] address, uint dsNumber, uint variant, int boardType, string moduleType)
            : base(system, rack, layer, board, slot, dsNumber, moduleType) {
            this.boardType = boardType;
            this.variant = variant;
            // Stored by reference, so Address returns this same array and changes to it alter
            // later GetId output.
            this.address = address;
        }

        [CLSCompliant(false)]
        public uint[] Address {
            get { return address; }
        }

        public int BoardType {
            get { return boardType; }
        }

        public bool IsSingleUnit {
            // True only for layer 1 with a board type other than 0x501; e.g. layer 1 with board
            // type 0x501 gives false, and any other layer gives false.
            get { return (Layer == 1 && boardType != DSIM_RPCU_BOARD_STRUCT_ID); }
        }

        public override String Type {
            get { return "RapidPro"; }
        }

        [CLSCompliant(false)]
        public uint Variant {
            get { return variant; }
        }
        /// <summary>
        /// Example: system 0, rack 1, layer 1, board 2, slot 4, address {3, 7}, DS number 100,
        /// variant 0, board type 5 and module type X give "0;1;1;2;4;3,7;100;0;5;X".
        /// </summary>
        public override string GetId() {
            // Invariant culture keeps the numbers free of locale formatting, so Create can parse
            // the ID on any machine.
            StringBuilder id = new StringBuilder(System.ToString(CultureInfo.InvariantCulture) + ";"
                + Rack.ToString(CultureInfo.InvariantCulture) + ";"
                + Layer.ToString(CultureInfo.InvariantCulture) + ";"
                + Board.ToString(CultureInfo.InvariantCulture) + ";"
                + Slot.ToString(CultureInfo.InvariantCulture) + ";");
            // A null address leaves field 5 empty, which Create reads back as a null address.
            if (address != null) 
            {
                foreach (uint element in address) 
                {
                    id.Append(element);
                    id.Append(",");
                }
                // Drops the comma after the last element; e.g. address {3, 7} becomes "3,7".
                id.Remove(id.Length - 1, 1);
            }
            id.Append(";");
            id.Append(DSNumber.ToString(CultureInfo.InvariantCulture) + ";");
            id.Append(variant.ToString(CultureInfo.InvariantCulture) + ";");
            id.Append(boardType.ToString(CultureInfo.InvariantCulture) + ";");
            // Appended without a trailing separator; ModuleType needs to contain no semicolon,
            // since Create accepts exactly ten fields.
            id.Append(ModuleType);
            return id.ToString();
        }

        #region Private Methods
        /// <summary>
        /// Inverse of GetId; a null id throws ArgumentNullException before any parsing.
        /// </summary>
        internal static RapidProPosition Create(string id) {
            if (id == null) 
            {
                throw new ArgumentNullException("id", "ID was null");
            }
            string[] idParts = id.Split(new char[] { ';' });
            // Ten parts means nine semicolons, which is what GetId produces since its last field
            // has no separator after it.
            if (idParts.Length != 10) 
            {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            RapidProPosition position = null;
            try 
            {
                uint system = global::System.Convert.ToUInt32(idParts[0]);
                uint rack = global::System.Convert.ToUInt32(idParts[1]);
                uint layer = global::System.Convert.ToUInt32(idParts[2]);
                // Field 3 is passed on as the board argument of the constructor.
                uint meander = global::System.Convert.ToUInt32(idParts[3]);
                uint slotNumber = global::System.Convert.ToUInt32(idParts[4]);
                // Field 5, the address, is skipped here and parsed below.
                uint dsNumber = global::System.Convert.ToUInt32(idParts[6]);
                uint variant = global::System.Convert.ToUInt32(idParts[7]);
                int boardType = global::System.Convert.ToInt32(idParts[8]);
                string moduleName = idParts[9];

                uint[] address;
                // An empty field 5 maps back to a null address, matching what GetId writes for
                // null.
                if (idParts[5].Length == 0) 
                {
                    address = null;
                }
                else {
                    string[] splittedAddress = idParts[5].Split(new char[] { ',' });
                    address = new uint[splittedAddress.Length];
                    for (int i = 0; i < address.Length; i++)
                    {
                        // Convert.ToUInt32 throws FormatException for non-numeric or empty text
                        // and OverflowException for negatives or values above uint.MaxValue; both
                        // are caught below.
                        address[i] = global::System.Convert.ToUInt32(splittedAddress[i]);
                    }
                }

                position = new RapidProPosition(system, rack, layer, meander, slotNumber, address, dsNumber,
                    variant, boardType, moduleName);
            }
            catch (InvalidCastException) {
                // Each parse failure becomes the same ArgumentException naming id, so callers
                // handle a single exception type for any malformed string.
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            catch (FormatException) {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            catch (OverflowException) {
                throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
            }
            return position;
        }
        #endregion

    }
}
