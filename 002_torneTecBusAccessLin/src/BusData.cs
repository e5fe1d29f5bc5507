/*
 * Mirrors a LIN bus data entry in two forms: a managed struct with public header fields and a
 * lazily allocated data buffer, and a nested __Native struct that holds the same header fields, an
 * inline 160-byte data field and a checksum in a fixed sequential layout for native interop. The
 * managed side reports the frame's effective payload size through ByteCount, which resolves the
 * special DLC markers into a concrete length. The free hooks release nothing, because the native
 * struct holds only inline value fields.
 */
using System.Runtime.InteropServices;
namespace torneTec.BusAccess.Lin
{
    public partial struct BusData
    {
        /// <summary>
        /// Identifies the type of the received bus data entry.
        /// </summary>
        public BusDataType BusDataType;
        /// <summary>
        /// Timestamp of the data reception.
        /// </summary>
        public ulong Timestamp;
        /// <summary>
        /// LIN frame identifier.
        /// </summary>
        public byte FrameID;
        /// <summary>
        /// Used for some additional information about the current state of the frame.
        /// </summary>
        public uint FrameFlags;
        /// <summary>
        /// Data length code of the frame.
        /// </summary>
        public byte DLC;

        /// <summary>
        /// Sequential layout with Pack = 8 makes field order and alignment part of the native
        /// contract: each field sits at its natural alignment, capped at 8 bytes. Reordering,
        /// adding or resizing any field shifts the offsets of every field after it, Checksum
        /// included.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        /// <summary>
        /// Used to define the rx and tx data field.
        /// </summary>
        internal struct __Native
        {
            /// <summary>
            /// Identifies the type of the received bus data entry.
            /// </summary>
            public BusDataType BusDataType; // BusDataType BusDataType;
            /// <summary>
            /// Timestamp of the data reception.
            /// </summary>
            public ulong Timestamp; // UInt64 Timestamp;
            /// <summary>
            /// LIN frame identifier.
            /// </summary>
            public byte FrameID; // UChar8 FrameID;
            /// <summary>
            /// Used for some additional information about the current state of the frame.
            /// </summary>
            public uint FrameFlags; // UInt32 FrameFlags;
            /// <summary>
            /// Data length code of the frame.
            /// </summary>
            public byte DLC; // UChar8 DLC;
            /// <summary>
            /// Received or transmitted LIN data field.
            /// </summary>
            public byte _Data;
            /// <summary>
            /// _Data and ___Data1 through ___Data159 form one contiguous 160-byte data field stored
            /// inline in the struct rather than behind an array reference. Adding or removing one
            /// of these bytes moves Checksum and changes the struct size.
            /// </summary>
            private byte ___Data1;
            private byte ___Data2;
            private byte ___Data3;
            private byte ___Data4;
            private byte ___Data5;
            private byte ___Data6;
            private byte ___Data7;
            private byte ___Data8;
            private byte ___Data9;
            private byte ___Data10;
            private byte ___Data11;
            private byte ___Data12;
            private byte ___Data13;
            private byte ___Data14;
            private byte ___Data15;
            private byte ___Data16;
            private byte ___Data17;
            private byte ___Data18;
            private byte ___Data19;
            private byte ___Data20;
            private byte ___Data21;
            private byte ___Data22;
            private byte ___Data23;
            private byte ___Data24;
            private byte ___Data25;
            private byte ___Data26;
            private byte ___Data27;
            private byte ___Data28;
            private byte ___Data29;
            private byte ___Data30;
            private byte ___Data31;
            private byte ___Data32;
            private byte ___Data33;
            private byte ___Data34;
            private byte ___Data35;
            private byte ___Data36;
            private byte ___Data37;
            private byte ___Data38;
            private byte ___Data39;
            private byte ___Data40;
            private byte ___Data41;
            private byte ___Data42;
            private byte ___Data43;
            private byte ___Data44;
            private byte ___Data45;
            private byte ___Data46;
            private byte ___Data47;
            private byte ___Data48;
            private byte ___Data49;
            private byte ___Data50;
            private byte ___Data51;
            private byte ___Data52;
            private byte ___Data53;
            private byte ___Data54;
            private byte ___Data55;
            private byte ___Data56;
            private byte ___Data57;
            private byte ___Data58;
            private byte ___Data59;
            private byte ___Data60;
            private byte ___Data61;
            private byte ___Data62;
            private byte ___Data63;
            private byte ___Data64;
            private byte ___Data65;
            private byte ___Data66;
            private byte ___Data67;
            private byte ___Data68;
            private byte ___Data69;
            private byte ___Data70;
            private byte ___Data71;
            private byte ___Data72;
            private byte ___Data73;
            private byte ___Data74;
            private byte ___Data75;
            private byte ___Data76;
            private byte ___Data77;
            private byte ___Data78;
            private byte ___Data79;
            private byte ___Data80;
            private byte ___Data81;
            private byte ___Data82;
            private byte ___Data83;
            private byte ___Data84;
            private byte ___Data85;
            private byte ___Data86;
            private byte ___Data87;
            private byte ___Data88;
            private byte ___Data89;
            private byte ___Data90;
            private byte ___Data91;
            private byte ___Data92;
            private byte ___Data93;
            private byte ___Data94;
            private byte ___Data95;
            private byte ___Data96;
            private byte ___Data97;
            private byte ___Data98;
            private byte ___Data99;
            private byte ___Data100;
            private byte ___Data101;
            private byte ___Data102;
            private byte ___Data103;
            private byte ___Data104;
            private byte ___Data105;
            private byte ___Data106;
            private byte ___Data107;
            private byte ___Data108;
            private byte ___Data109;
            private byte ___Data110;
            private byte ___Data111;
            private byte ___Data112;
            private byte ___Data113;
            private byte ___Data114;
            private byte ___Data115;
            private byte ___Data116;
            private byte ___Data117;
            private byte ___Data118;
            private byte ___Data119;
            private byte ___Data120;
            private byte ___Data121;
            private byte ___Data122;
            private byte ___Data123;
            private byte ___Data124;
            private byte ___Data125;
            private byte ___Data126;
            private byte ___Data127;
            private byte ___Data128;
            private byte ___Data129;
            private byte ___Data130;
            private byte ___Data131;
            private byte ___Data132;
            private byte ___Data133;
            private byte ___Data134;
            private byte ___Data135;
            private byte ___Data136;
            private byte ___Data137;
            private byte ___Data138;
            private byte ___Data139;
            private byte ___Data140;
            private byte ___Data141;
            private byte ___Data142;
            private byte ___Data143;
            private byte ___Data144;
            private byte ___Data145;
            private byte ___Data146;
            private byte ___Data147;
            private byte ___Data148;
            private byte ___Data149;
            private byte ___Data150;
            private byte ___Data151;
            private byte ___Data152;
            private byte ___Data153;
            private byte ___Data154;
            private byte ___Data155;
            private byte ___Data156;
            private byte ___Data157;
            private byte ___Data158;
            /// <summary>
            /// This is the last of the 160 inline bytes. Checksum follows it directly with no
            /// padding, because both are single bytes with an alignment of 1.
            /// </summary>
            private byte ___Data159;
            /// <summary>
            /// Additional checksum of the received frame data field.
            /// </summary>
            public byte Checksum; // UChar8 Checksum;
            /// <summary>
            /// The empty body means freeing does nothing, since every field is a value stored
            /// inline. The outer __MarshalFree forwards here.
            /// </summary>
            internal void __MarshalFree()
            {
            }
        }
        /// <summary>
        /// Backing store for _Data, which stays null in a default BusData until _Data is first
        /// read. Because it is an array reference, copies of a BusData made after allocation share
        /// one buffer, and a write through either copy is seen by both.
        /// </summary>
        internal byte[] __Data;

        /// <summary>
        /// Additional checksum of the received frame data field.
        /// </summary>
        public byte Checksum;

        /// <summary>
        /// Allocates a buffer of Constants.MaxBusDataLength bytes on first access and returns the
        /// same array on later reads. Its length is fixed and independent of DLC, so ByteCount
        /// gives how many of its bytes the frame actually uses.
        /// </summary>
        internal byte[] _Data
        {
            get
            {
                // The null check runs on every read. A default-initialized struct, or a copy taken
                // before allocation, gets its own separate new array at this point.
                if (__Data == null)
                    __Data = new byte[Constants.MaxBusDataLength];
                return __Data;
            }
        }

        /// <summary>
        /// Passes the native struct by ref, so the large value is not copied just to call its free
        /// routine.
        /// </summary>
        internal void __MarshalFree(ref __Native @ref)
        {
            @ref.__MarshalFree();
        }

        /// <summary>
        /// Returns the effective number of payload bytes. This is the raw DLC unless DLC holds one
        /// of the SpecialDLC markers. For IdDependent, the length is derived from FrameID. For
        /// Autodetect, or when that derivation fails, the full Constants.MaxBusDataLength is used.
        /// </summary>
        internal byte ByteCount
        {
            get
            {
                // Start from the raw DLC so that any value matching neither special marker passes
                // through unchanged.
                byte result = DLC;

                if (DLC == SpecialDLC.IdDependent)
                {
                    // A non-zero return counts as failure. Whatever the call wrote into result is
                    // discarded and replaced by MaxBusDataLength. For example, a lookup that
                    // returns 1 yields the full buffer length rather than the out value.
                    if (Functions.CalculateDLCFromLinFrameID(FrameID, out result) != 0)
                        result = Constants.MaxBusDataLength;
                }
                else if (DLC == SpecialDLC.Autodetect)
                    result = Constants.MaxBusDataLength;

                // The result is a byte, so every path, including MaxBusDataLength, produces a
                // value between 0 and 255.
                return result;
            }
        }
    }
}
