using System;
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Structure CanMessage represents a CAN message
    /// </summary>
    public unsafe partial struct CanMessage
    {
        /// <summary>
        /// Type of message
        /// </summary>
        public MessageType MessageType;

        /// <summary>
        /// Timestamp. The value 0xFFFFFFFFFFFFFFFFul is reserved and can not be used.
        /// </summary>
        public ulong Timestamp;

        /// <summary>
        /// CAN identifier of message
        /// </summary>
        public uint CanIdentifier;

        /// <summary>
        /// Type of CAN message
        /// </summary>
        public IdentifierType CanIdentifierType;

        /// <summary>
        /// Message flags. Some CAN interfaces may provide additional information. Please refer to the data sheet of the CAN interface respectively interface device.
        /// </summary>
        public uint Flags;

        /// <summary>
        /// DLC. Please refer to <see cref="Functions.ConvertDlcToByteCount"/> and <see cref="Functions.ConvertByteCountToDlc"/> in order to convert a DLC value to a data byte count value and vice versa.
        /// </summary>
        public ushort DLC;

        /// <summary>
        /// CAN message data
        /// </summary>
        internal byte[] __Data;

        /// <summary>
        /// Allocated on first read, so a default CanMessage never returns null here. The array is
        /// always 64 bytes to match the inline data area of __Native, whatever the DLC.
        /// </summary>
        internal byte[] _Data { get
{
return __Data ?? (__Data = new byte[Constants.MaxDataLength]);
}
 }

        /// <summary>
        /// Delegates to the native struct. Its data is held inline as value fields, so there is no
        /// unmanaged memory for it to release.
        /// </summary>
        internal void __MarshalFree(ref __Native @ref)
        {
   @ref.__MarshalFree();
}

        /// <summary>
        /// Gets the data byte count from the DLC value
        /// </summary>
        internal ushort ByteCount { get
{
// Bus-statistics messages carry their data byte count in DLC directly, so it is returned
// unchanged. Every other message type holds a length code that must go through
// ConvertDlcToByteCount.
if (MessageType.BusStatistics == this.MessageType)
 return DLC;
 return Functions.ConvertDlcToByteCount(DLC);
}
 }

        /// <summary>
        /// Returns target specific structure of type <see cref="BusInfo"/>. Depending on the CAN interface identification value of property BusTypeGuid this structure contains additional information.
        /// </summary>
        public BusInfo BusInfo;
        /// <summary>
        /// Field order, types and Pack = 8 must match the driver's native message struct byte for
        /// byte, so reordering, retyping or inserting a field breaks the native memory layout. Pack
        /// = 8 lets Timestamp sit on an 8-byte boundary after MessageType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal struct __Native
        {
            /// <summary>
            /// Type of message
            /// </summary>
            public MessageType MessageType;
            /// <summary>
            /// Timestamp. The value 0xFFFFFFFFFFFFFFFFul is reserved and can not be used.
            /// </summary>
            public ulong Timestamp;
            /// <summary>
            /// CAN identifier of message
            /// </summary>
            public uint CanIdentifier;
            /// <summary>
            /// Type of CAN message
            /// </summary>
            public IdentifierType CanIdentifierType;
            /// <summary>
            /// Message flags. Some CAN interfaces may provide additional information. Please refer to the data sheet of the CAN interface respectively interface device.
            /// </summary>
            public uint Flags;
            /// <summary>
            /// DLC. Please refer to <see cref="Functions.ConvertDlcToByteCount"/> and <see cref="Functions.ConvertByteCountToDlc"/> in order to convert a DLC value to a data byte count value and vice versa.
            /// </summary>
            public ushort DLC;
            /// <summary>
            /// CAN message data
            /// </summary>
            public byte _Data;
            /// <summary>
            /// These 63 bytes and _Data above form one inline 64-byte data area. Inline fields keep
            /// the data inside the struct, so no pointer is passed to the driver. The count must
            /// stay 64 to match the 64-byte managed array in CanMessage and the size the driver
            /// expects.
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
            /// <summary>
            /// Returns target specific structure of type <see cref="BusInfo"/>. Depending on the CAN interface identification value of property BusTypeGuid this structure contains additional information.
            /// </summary>
            public BusInfo BusInfo;

            /// <summary>
            /// Empty because every field is an inline value, so nothing is allocated that would
            /// need freeing.
            /// </summary>
            internal void __MarshalFree() { }
        };
    }
}
