/*
 * Defines the data types shared with a native CAN access layer: a description of one available CAN
 * channel, a one-byte boolean, and the enumerations and structures for baud rates, bus status,
 * messages, errors, frame, identifier and interface types, message flags and time stamps.
 * AvailableChannel has a nested blittable mirror, __Native, whose two text fields are fixed inline
 * byte areas rather than pointers, so it can be copied to and from unmanaged memory as one block.
 * CanMsg ties several of these types together by holding a TimeStamp and a FrameType, with MsgFlag
 * bits in its ushort Flags and a BusStatus value in a byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.BusAccess.Can
{
    #region Struct AvailableChannel
    /// <summary>
    /// The structure represents an available can channel at any board type. 
    /// </summary>
    public struct AvailableChannel
    {
        /// <summary>
        /// Name of the CAN Channel e.g. "CL1"
        /// </summary>
        public String CanTypeName;

        /// <summary>
        /// Enumeration that specified the type of hardware interface
        /// </summary>
        public InterfaceType IfType;

        /// <summary>
        /// Index of the board hardware containing the CAN controller e.g. for ControlDesk the value is 0 because there is only one board
        /// </summary>
        public byte CardIndex;

        /// <summary>
        /// Index of the CAN controller on the board e.g. for Trace8 the value is 0 because there is only one connector
        /// </summary>
        public byte ControllerIndex;

        /// <summary>
        /// The firmware version number
        /// </summary>
        public UInt32 FwVersion;

        /// <summary>
        /// The hardware version number
        /// </summary>
        public UInt32 HwVersion;

        /// <summary>
        /// Serial number of the hardware hosting the CAN controller
        /// </summary>
        public UInt32 HwSerialNumber;

        /// <summary>
        /// User defined string of the channel
        /// </summary>
        public String UserString;

        /// <summary>
        /// Unsafe native structure for struct AvailableChannel to be able to marshal it to and from unmanaged memory
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
        internal unsafe struct __Native
        {
            /// <summary>
            /// Pointer to unmanaged chars for the field name of AvailableChannel
            /// </summary>
            public byte CanTypeName;
            /// <summary>
            /// Together with the public CanTypeName byte, these 255 private bytes reserve a
            /// 256-byte inline character area at the start of the native struct. Native code
            /// reaches the text through the address of the first byte, and the private bytes only
            /// hold space. Under C#'s default sequential layout the rest of the struct follows at
            /// these offsets: IfType at 256, CardIndex at 260, ControllerIndex at 261, two padding
            /// bytes, FwVersion at 264, HwVersion at 268, HwSerialNumber at 272, UserString at 276.
            /// </summary>
            private byte __CanTypeName1;
            private byte __CanTypeName2;
            private byte __CanTypeName3;
            private byte __CanTypeName4;
            private byte __CanTypeName5;
            private byte __CanTypeName6;
            private byte __CanTypeName7;
            private byte __CanTypeName8;
            private byte __CanTypeName9;
            private byte __CanTypeName10;
            private byte __CanTypeName11;
            private byte __CanTypeName12;
            private byte __CanTypeName13;
            private byte __CanTypeName14;
            private byte __CanTypeName15;
            private byte __CanTypeName16;
            private byte __CanTypeName17;
            private byte __CanTypeName18;
            private byte __CanTypeName19;
            private byte __CanTypeName20;
            private byte __CanTypeName21;
            private byte __CanTypeName22;
            private byte __CanTypeName23;
            private byte __CanTypeName24;
            private byte __CanTypeName25;
            private byte __CanTypeName26;
            private byte __CanTypeName27;
            private byte __CanTypeName28;
            private byte __CanTypeName29;
            private byte __CanTypeName30;
            private byte __CanTypeName31;
            private byte __CanTypeName32;
            private byte __CanTypeName33;
            private byte __CanTypeName34;
            private byte __CanTypeName35;
            private byte __CanTypeName36;
            private byte __CanTypeName37;
            private byte __CanTypeName38;
            private byte __CanTypeName39;
            private byte __CanTypeName40;
            private byte __CanTypeName41;
            private byte __CanTypeName42;
            private byte __CanTypeName43;
            private byte __CanTypeName44;
            private byte __CanTypeName45;
            private byte __CanTypeName46;
            private byte __CanTypeName47;
            private byte __CanTypeName48;
            private byte __CanTypeName49;
            private byte __CanTypeName50;
            private byte __CanTypeName51;
            private byte __CanTypeName52;
            private byte __CanTypeName53;
            private byte __CanTypeName54;
            private byte __CanTypeName55;
            private byte __CanTypeName56;
            private byte __CanTypeName57;
            private byte __CanTypeName58;
            private byte __CanTypeName59;
            private byte __CanTypeName60;
            private byte __CanTypeName61;
            private byte __CanTypeName62;
            private byte __CanTypeName63;
            private byte __CanTypeName64;
            private byte __CanTypeName65;
            private byte __CanTypeName66;
            private byte __CanTypeName67;
            private byte __CanTypeName68;
            private byte __CanTypeName69;
            private byte __CanTypeName70;
            private byte __CanTypeName71;
            private byte __CanTypeName72;
            private byte __CanTypeName73;
            private byte __CanTypeName74;
            private byte __CanTypeName75;
            private byte __CanTypeName76;
            private byte __CanTypeName77;
            private byte __CanTypeName78;
            private byte __CanTypeName79;
            private byte __CanTypeName80;
            private byte __CanTypeName81;
            private byte __CanTypeName82;
            private byte __CanTypeName83;
            private byte __CanTypeName84;
            private byte __CanTypeName85;
            private byte __CanTypeName86;
            private byte __CanTypeName87;
            private byte __CanTypeName88;
            private byte __CanTypeName89;
            private byte __CanTypeName90;
            private byte __CanTypeName91;
            private byte __CanTypeName92;
            private byte __CanTypeName93;
            private byte __CanTypeName94;
            private byte __CanTypeName95;
            private byte __CanTypeName96;
            private byte __CanTypeName97;
            private byte __CanTypeName98;
            private byte __CanTypeName99;
            private byte __CanTypeName100;
            private byte __CanTypeName101;
            private byte __CanTypeName102;
            private byte __CanTypeName103;
            private byte __CanTypeName104;
            private byte __CanTypeName105;
            private byte __CanTypeName106;
            private byte __CanTypeName107;
            private byte __CanTypeName108;
            private byte __CanTypeName109;
            private byte __CanTypeName110;
            private byte __CanTypeName111;
            private byte __CanTypeName112;
            private byte __CanTypeName113;
            private byte __CanTypeName114;
            private byte __CanTypeName115;
            private byte __CanTypeName116;
            private byte __CanTypeName117;
            private byte __CanTypeName118;
            private byte __CanTypeName119;
            private byte __CanTypeName120;
            private byte __CanTypeName121;
            private byte __CanTypeName122;
            private byte __CanTypeName123;
            private byte __CanTypeName124;
            private byte __CanTypeName125;
            private byte __CanTypeName126;
            private byte __CanTypeName127;
            private byte __CanTypeName128;
            private byte __CanTypeName129;
            private byte __CanTypeName130;
            private byte __CanTypeName131;
            private byte __CanTypeName132;
            private byte __CanTypeName133;
            private byte __CanTypeName134;
            private byte __CanTypeName135;
            private byte __CanTypeName136;
            private byte __CanTypeName137;
            private byte __CanTypeName138;
            private byte __CanTypeName139;
            private byte __CanTypeName140;
            private byte __CanTypeName141;
            private byte __CanTypeName142;
            private byte __CanTypeName143;
            private byte __CanTypeName144;
            private byte __CanTypeName145;
            private byte __CanTypeName146;
            private byte __CanTypeName147;
            private byte __CanTypeName148;
            private byte __CanTypeName149;
            private byte __CanTypeName150;
            private byte __CanTypeName151;
            private byte __CanTypeName152;
            private byte __CanTypeName153;
            private byte __CanTypeName154;
            private byte __CanTypeName155;
            private byte __CanTypeName156;
            private byte __CanTypeName157;
            private byte __CanTypeName158;
            private byte __CanTypeName159;
            private byte __CanTypeName160;
            private byte __CanTypeName161;
            private byte __CanTypeName162;
            private byte __CanTypeName163;
            private byte __CanTypeName164;
            private byte __CanTypeName165;
            private byte __CanTypeName166;
            private byte __CanTypeName167;
            private byte __CanTypeName168;
            private byte __CanTypeName169;
            private byte __CanTypeName170;
            private byte __CanTypeName171;
            private byte __CanTypeName172;
            private byte __CanTypeName173;
            private byte __CanTypeName174;
            private byte __CanTypeName175;
            private byte __CanTypeName176;
            private byte __CanTypeName177;
            private byte __CanTypeName178;
            private byte __CanTypeName179;
            private byte __CanTypeName180;
            private byte __CanTypeName181;
            private byte __CanTypeName182;
            private byte __CanTypeName183;
            private byte __CanTypeName184;
            private byte __CanTypeName185;
            private byte __CanTypeName186;
            private byte __CanTypeName187;
            private byte __CanTypeName188;
            private byte __CanTypeName189;
            private byte __CanTypeName190;
            private byte __CanTypeName191;
            private byte __CanTypeName192;
            private byte __CanTypeName193;
            private byte __CanTypeName194;
            private byte __CanTypeName195;
            private byte __CanTypeName196;
            private byte __CanTypeName197;
            private byte __CanTypeName198;
            private byte __CanTypeName199;
            private byte __CanTypeName200;
            private byte __CanTypeName201;
            private byte __CanTypeName202;
            private byte __CanTypeName203;
            private byte __CanTypeName204;
            private byte __CanTypeName205;
            private byte __CanTypeName206;
            private byte __CanTypeName207;
            private byte __CanTypeName208;
            private byte __CanTypeName209;
            private byte __CanTypeName210;
            private byte __CanTypeName211;
            private byte __CanTypeName212;
            private byte __CanTypeName213;
            private byte __CanTypeName214;
            private byte __CanTypeName215;
            private byte __CanTypeName216;
            private byte __CanTypeName217;
            private byte __CanTypeName218;
            private byte __CanTypeName219;
            private byte __CanTypeName220;
            private byte __CanTypeName221;
            private byte __CanTypeName222;
            private byte __CanTypeName223;
            private byte __CanTypeName224;
            private byte __CanTypeName225;
            private byte __CanTypeName226;
            private byte __CanTypeName227;
            private byte __CanTypeName228;
            private byte __CanTypeName229;
            private byte __CanTypeName230;
            private byte __CanTypeName231;
            private byte __CanTypeName232;
            private byte __CanTypeName233;
            private byte __CanTypeName234;
            private byte __CanTypeName235;
            private byte __CanTypeName236;
            private byte __CanTypeName237;
            private byte __CanTypeName238;
            private byte __CanTypeName239;
            private byte __CanTypeName240;
            private byte __CanTypeName241;
            private byte __CanTypeName242;
            private byte __CanTypeName243;
            private byte __CanTypeName244;
            private byte __CanTypeName245;
            private byte __CanTypeName246;
            private byte __CanTypeName247;
            private byte __CanTypeName248;
            private byte __CanTypeName249;
            private byte __CanTypeName250;
            private byte __CanTypeName251;
            private byte __CanTypeName252;
            private byte __CanTypeName253;
            private byte __CanTypeName254;
            /// <summary>
            /// Last byte of the CanTypeName area (offset 255). Removing or adding any of these
            /// bytes moves every field after it and breaks agreement with the native layout.
            /// </summary>
            private byte __CanTypeName255;
            /// <summary>
            /// <see cref="InterfaceType"/>
            /// </summary>
            public InterfaceType IfType;
            /// <summary>
            /// Index of the board hardware containing the CAN controller e.g. for ControlDesk the value is 0 because there is only one board
            /// </summary>
            public byte CardIndex;
            /// <summary>
            /// Index of the CAN controller on the board e.g. for Trace8 the value is 0 because there is only one connector
            /// </summary>
            public byte ControllerIndex;
            /// <summary>
            /// The firmware version number
            /// </summary>
            public UInt32 FwVersion;
            /// <summary>
            /// The hardware version number
            /// </summary>
            public UInt32 HwVersion;
            /// <summary>
            /// Serial number of the hardware hosting the CAN controller
            /// </summary>
            public UInt32 HwSerialNumber;
            /// <summary>
            /// Pointer to unmanaged chars for the field name of AvailableChannel
            /// </summary>
            public byte UserString;
            /// <summary>
            /// These 123 private bytes, together with the public UserString byte, reserve a
            /// 124-byte inline area for the user string, running from offset 276 to 399. As with
            /// CanTypeName, only the first byte is public, and its address marks the start of the
            /// text.
            /// </summary>
            private byte __UserString1;
            private byte __UserString2;
            private byte __UserString3;
            private byte __UserString4;
            private byte __UserString5;
            private byte __UserString6;
            private byte __UserString7;
            private byte __UserString8;
            private byte __UserString9;
            private byte __UserString10;
            private byte __UserString11;
            private byte __UserString12;
            private byte __UserString13;
            private byte __UserString14;
            private byte __UserString15;
            private byte __UserString16;
            private byte __UserString17;
            private byte __UserString18;
            private byte __UserString19;
            private byte __UserString20;
            private byte __UserString21;
            private byte __UserString22;
            private byte __UserString23;
            private byte __UserString24;
            private byte __UserString25;
            private byte __UserString26;
            private byte __UserString27;
            private byte __UserString28;
            private byte __UserString29;
            private byte __UserString30;
            private byte __UserString31;
            private byte __UserString32;
            private byte __UserString33;
            private byte __UserString34;
            private byte __UserString35;
            private byte __UserString36;
            private byte __UserString37;
            private byte __UserString38;
            private byte __UserString39;
            private byte __UserString40;
            private byte __UserString41;
            private byte __UserString42;
            private byte __UserString43;
            private byte __UserString44;
            private byte __UserString45;
            private byte __UserString46;
            private byte __UserString47;
            private byte __UserString48;
            private byte __UserString49;
            private byte __UserString50;
            private byte __UserString51;
            private byte __UserString52;
            private byte __UserString53;
            private byte __UserString54;
            private byte __UserString55;
            private byte __UserString56;
            private byte __UserString57;
            private byte __UserString58;
            private byte __UserString59;
            private byte __UserString60;
            private byte __UserString61;
            private byte __UserString62;
            private byte __UserString63;
            private byte __UserString64;
            private byte __UserString65;
            private byte __UserString66;
            private byte __UserString67;
            private byte __UserString68;
            private byte __UserString69;
            private byte __UserString70;
            private byte __UserString71;
            private byte __UserString72;
            private byte __UserString73;
            private byte __UserString74;
            private byte __UserString75;
            private byte __UserString76;
            private byte __UserString77;
            private byte __UserString78;
            private byte __UserString79;
            private byte __UserString80;
            private byte __UserString81;
            private byte __UserString82;
            private byte __UserString83;
            private byte __UserString84;
            private byte __UserString85;
            private byte __UserString86;
            private byte __UserString87;
            private byte __UserString88;
            private byte __UserString89;
            private byte __UserString90;
            private byte __UserString91;
            private byte __UserString92;
            private byte __UserString93;
            private byte __UserString94;
            private byte __UserString95;
            private byte __UserString96;
            private byte __UserString97;
            private byte __UserString98;
            private byte __UserString99;
            private byte __UserString100;
            private byte __UserString101;
            private byte __UserString102;
            private byte __UserString103;
            private byte __UserString104;
            private byte __UserString105;
            private byte __UserString106;
            private byte __UserString107;
            private byte __UserString108;
            private byte __UserString109;
            private byte __UserString110;
            private byte __UserString111;
            private byte __UserString112;
            private byte __UserString113;
            private byte __UserString114;
            private byte __UserString115;
            private byte __UserString116;
            private byte __UserString117;
            private byte __UserString118;
            private byte __UserString119;
            private byte __UserString120;
            private byte __UserString121;
            private byte __UserString122;
            /// <summary>
            /// Last byte of the UserString area. The native struct ends here at 400 bytes, a
            /// multiple of 4, so no trailing padding is added.
            /// </summary>
            private byte __UserString123;
            /// <summary>
            /// Frees the unmanaged resources of the native structure
            /// </summary>
            internal unsafe void __MarshalFree()
            {
            }
        }

        /// <summary>
        /// Frees the unmanaged resources of the native structure
        /// </summary>
        /// <param name="ref">A reference to the structure <see cref="torneTec.BusAccess.Can.AvailableChannel.__Native"/></param>
        internal unsafe void __MarshalFree(ref __Native @ref)
        {
            // Forwards to the native struct's own method, whose body is empty. Every field of
            // __Native, the two text areas included, is stored inline by value, so the struct
            // holds no separately allocated unmanaged memory that needs releasing.
            @ref.__MarshalFree();
        }
    }
    #endregion
}
namespace SharpDX
{
    #region Bool1
    /// <summary>
    /// Size = 1 fixes the struct to exactly one byte. Inside interop structures the .NET marshaler
    /// maps a plain bool to a 4-byte Win32 BOOL by default, so this type is used where a single
    /// byte is needed instead.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [Serializable]
    public struct Bool1 : IEquatable<Bool1>
    {
        /// <summary>
        /// Sole field, holding the raw byte. Values built from a bool are always 0 or 1, but a
        /// value copied in from native memory may hold any byte.
        /// </summary>
        private byte boolValue;

        public Bool1(bool boolValue)
        {
            // Convert.ToByte maps true to 1 and false to 0.
            this.boolValue = Convert.ToByte(boolValue);
        }

        public bool Equals(Bool1 other)
        {
            // Compares the stored bytes directly rather than their truth values, so the result
            // depends on the exact byte held.
            return this.boolValue == other.boolValue;
        }

        public override bool Equals(object obj)
        {
            // A null reference cannot be a boxed Bool1, so equality with null is false before any
            // type test runs.
            if (ReferenceEquals(null, obj))
                return false;
            // The type test comes first so that the unboxing cast never runs on an object of
            // another type. Such objects, a boxed plain bool among them, give false.
            return obj is Bool1 && this.Equals((Bool1)obj);
        }

        public override int GetHashCode()
        {
            // Uses the stored byte as the hash. This matches Equals, which also compares that
            // byte, so equal values always give equal hashes: 0 for false and 1 for true when
            // built from a bool.
            return (int)this.boolValue;
        }

        public static bool operator ==(Bool1 left, Bool1 right)
        {
            // Defers to Equals(Bool1), so == compares the same raw bytes.
            return left.Equals(right);
        }

        public static bool operator !=(Bool1 left, Bool1 right)
        {
            // Defined as the exact negation of Equals so that == and != can never both be true.
            return !left.Equals(right);
        }

        public static implicit operator bool(Bool1 booleanValue)
        {
            // Any nonzero byte counts as true. For example, 0 gives false, while 1 and 255 both
            // give true.
            return booleanValue.boolValue != (byte)0;
        }

        public static implicit operator Bool1(bool boolValue)
        {
            // Lets a plain bool be assigned wherever a Bool1 is expected, storing 1 or 0 through
            // the constructor.
            return new Bool1(boolValue);
        }

        public override string ToString()
        {
            // Formats the truth value rather than the byte, so the result is the bool text "True"
            // or "False" even when the stored byte is, for example, 5.
            return string.Format("{0}", (object)(this.boolValue != (byte)0));
        }
    }
    #endregion
}
namespace torneTec.BusAccess.Can
{
    #region AccessMode Enum
    /// <summary>
    /// Two-valued permission result. The unnamed default value 0 equals NoAccessPermission.
    /// </summary>
    public enum AccessMode
    {
        NoAccessPermission = 0,
        AccessPermission = 1,
    }
    #endregion

    #region Baudrate Enum
    /// <summary>
    /// Enumeration of baudrates
    /// </summary>
    public enum Baudrate
    {
        /// <summary>
        /// Each member's numeric value is the rate itself in bits per second, so, for example,
        /// (uint)Baudrate.Baudrate500KBaud gives 500000. That is the same unit
        /// BaudrateInfo.BaudrateValue uses.
        /// </summary>
        Baudrate1000KBaud = 1000000,
        Baudrate500KBaud = 500000,
        Baudrate250KBaud = 250000,
        Baudrate125KBaud = 125000,
        Baudrate100KBaud = 100000,
        Baudrate50KBaud = 50000,
        Baudrate20KBaud = 20000,
        Baudrate10KBaud = 10000,
        /// <summary>
        /// Zero is also default(Baudrate), so a field or variable never set reads as
        /// UndefinedBaudrate rather than as a real rate.
        /// </summary>
        UndefinedBaudrate = 0,
    }
    #endregion

    #region Struct BaudrateInfo
    /// <summary>
    /// The structure represents the baudrate parameters and the resulting baudrate
    /// </summary>
    public struct BaudrateInfo
    {
        /// <summary>
        /// Baudrate value in baud (Bits per second)
        /// </summary>
        public UInt32 BaudrateValue;
        /// <summary>
        /// Bit Tseg1
        /// </summary>
        public byte Btr0;
        /// <summary>
        /// Bit Tseg2
        /// </summary>
        public byte Btr1;
        /// <summary>
        /// Specifies the scaling factor for the length of a time quantum
        /// </summary>
        public byte Prescaler;
        /// <summary>
        /// Synchronization Jump Width
        /// </summary>
        public byte SyncJumpWidth;
        /// <summary>
        /// Number of time quanta for time segment 1 29
        /// </summary>
        public byte TimeSeg1;
        /// <summary>
        /// Number of time quanta for time segment 2 29
        /// </summary>
        public byte TimeSeg2;
        /// <summary>
        /// Defines how often the CAN bits must be sampled « from 1 to 3 «
        /// </summary>
        public byte Samples;
    }
    #endregion

    #region BusStatus Enum
    /// <summary>
    /// Enumeration that specifies the possible bus status 
    /// </summary>
    public enum BusStatus
    {
        /// <summary>
        /// The values are distinct powers of two (1, 2, 4, 8), so each occupies its own bit and all
        /// fit in the byte-sized CanMsg.BusStatus field. The enum has no [Flags] attribute and no
        /// member for 0, so default(BusStatus) matches no named state.
        /// </summary>
        BusOff = 1,
        BusPassive = 2,
        BusActive = 4,
        BusWarning = 8,
    }
    #endregion

    #region Struct CanMsg
    /// <summary>
    /// The structure represents the CAN message
    /// </summary>
    public partial struct CanMsg
    {
        /// <summary>
        /// Time stamp of the message
        /// </summary>
        public TimeStamp TimeStamp;
        /// <summary>
        /// Type of frame <see cref="FrameType"/>
        /// </summary>
        public FrameType FrameType;
        /// <summary>
        /// Additional message properties as flags <see cref="MsgFlag"/>
        /// </summary>
        public ushort Flags;
        /// <summary>
        /// Message identifier
        /// </summary>
        public UInt32 MsgId;
        /// <summary>
        /// Data length code
        /// </summary>
        public byte Dlc;
        /// <summary>
        /// Fixed array of constant size 8
        /// </summary>
        internal unsafe fixed byte _Data[8];
        /// <summary>
        /// Bus status <see cref="BusStatus"/>
        /// </summary>
        public byte BusStatus;
    }
    #endregion

    #region ChannelOutputMode Enum
    /// <summary>
    /// Enumeration of channel output modes
    /// </summary>
    public enum ChannelOutputMode
    {
        /// <summary>
        /// Silent is 0 and is therefore the default when nothing is assigned.
        /// </summary>
        Silent = 0,
        Ack = 1,
    }
    #endregion

    #region ErrorCode Enum
    /// <summary>
    /// Enumeration that specifies the error codes 
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Zero means success. Every other named code from 1 to 32 is positive and consecutive, and
        /// NotGeneric is the only exception.
        /// </summary>
        NoError = 0,
        OutOfMem = 1,
        ApiHandleNotValid = 2,
        InvalidPointer = 3,
        UnknownCardType = 4,
        SetApiHandle = 5,
        LoadLibrary = 6,
        MapFunc = 7,
        Driver = 8,
        CardIndexRange = 9,
        ConIndexRange = 10,
        InvalidBaudrate = 11,
        ConType = 12,
        NotVirtual = 13,
        SetUserStr = 14,
        IdType = 15,
        CardType = 16,
        HwNotFound = 17,
        MaxNetHandle = 18,
        NetInUse = 19,
        NoPermission = 20,
        IfActive = 21,
        IfNotInit = 22,
        WrongNet = 23,
        NotSupported = 24,
        FrameType = 25,
        DataLength = 26,
        TxQueueFull = 27,
        RxMsgSkipped = 28,
        GetConig = 29,
        InitBusOff = 30,
        InvalidParameter = 31,
        IfNotActive = 32,
        /// <summary>
        /// NotGeneric is the only negative value. A check such as code &gt; ErrorCode.NoError
        /// therefore does not catch it, while code != ErrorCode.NoError does.
        /// </summary>
        NotGeneric = -1,
    }
    #endregion

    #region FrameType Enum
    /// <summary>
    /// Enumeration that specifies the frame type 
    /// </summary>
    public enum FrameType
    {
        /// <summary>
        /// Zero is UnknownFrame, so a CanMsg whose FrameType was never set reads as an unknown
        /// frame rather than a data frame.
        /// </summary>
        UnknownFrame = 0,
        DataFrame = 1,
        RemoteFrame = 2,
        ErrorFrame = 3,
        BusStatusFrame = 4,
    }
    #endregion

    #region IdentifierType Enum
    /// <summary>
    /// Enumeration that specifies the type of the identifier 
    /// </summary>
    public enum IdentifierType
    {
        /// <summary>
        /// NoIdentifier is 0, StdIdentifier is 1 and XtdIdentifier is 2, each on its own bit.
        /// </summary>
        NoIdentifier = 0,
        StdIdentifier = 1,
        XtdIdentifier = 2,
        /// <summary>
        /// Three is the bitwise OR of StdIdentifier (1) and XtdIdentifier (2), so this value
        /// carries both bits. The enum has no [Flags] attribute, so any test of the individual bits
        /// is done numerically.
        /// </summary>
        StdXtdIdentifier = 3,
    }
    #endregion

    #region InterfaceType Enum
    /// <summary>
    /// Enumeration that specifies the interface type of a torneTec board connected to the CAN bus
    /// </summary>
    public enum InterfaceType
    {
        /// <summary>
        /// Stored in AvailableChannel.IfType and in the native mirror as an int-sized enum, which
        /// takes 4 bytes at offset 256 of __Native.
        /// </summary>
        Undefined = 0,
        PsCanUsb = 1,
        PsCalHub = 2,
        PsCanVirtual = 3,
        /// <summary>
        /// The numbering skips 4: no member has that value, so a 4 coming from native code converts
        /// to an unnamed InterfaceType.
        /// </summary>
        ViVirtual = 5,
        ViCanCardXl = 6,
        KvUsbCanIi = 7,
        KvCanLeaf = 8,
        KvCanVirtual = 9,
        KvLapCan = 10,
        KvCanMemoratorPro = 11,
        KvUsbCanPro = 12,
        ViCanCaseXl = 13,
        ViVn7600 = 14,
        ViCanCardXle = 15,
        ViVn8900 = 16,
        ViUnknown = 17,
        ViVn1610 = 18,
        ViVn1611 = 19,
        ViVn1630 = 20,
        ViVn1640 = 21,
        EbFlexCardUsb = 22,
        EbFlexCardCycloneIi = 23,
        EbFlexCardCycloneIiSe = 24,
        ViVn5610 = 25,
        PsCanUsb2 = 26,
        /// <summary>
        /// Highest defined value. Any number above 27 coming from native code is not a named
        /// member.
        /// </summary>
        PsCanlinUsb = 27,
    }
    #endregion

    #region MsgFlag Enum
    /// <summary>
    /// Enumeration of message flags
    /// </summary>
    [Flags]
    public enum MsgFlag
    {
        /// <summary>
        /// Marked [Flags], and each member except None is a separate bit, so members combine with
        /// |. For example, Xtd | Ack gives 0x06. CanMsg.Flags is a ushort, and the highest bit used
        /// here, 0x20, fits in it.
        /// </summary>
        Std = 0x00000001,
        Xtd = 0x00000002,
        Ack = 0x00000004,
        Overrun = 0x00000008,
        HwOverrun = 0x00000010,
        DlcError = 0x00000020,
        /// <summary>
        /// None is 0 and sets no bit, so testing (flags &amp; MsgFlag.None) != 0 is never true. An
        /// empty flag set is detected by comparing the whole value with None.
        /// </summary>
        None = 0x00000000,
    }
    #endregion

    #region TimeStamp
    /// <summary>
    /// The structure represents the time stamp of a CAN message
    /// </summary>
    public struct TimeStamp
    {
        /// <summary>
        /// m_ulMillis [ms] *2^16 + m_usMillisOverflow
        /// </summary>
        public UInt32 Millis;
        /// <summary>
        /// m_ulMillis [ms] *2^16 + m_usMillisOverflow
        /// </summary>
        public ushort MillisOverflow;
        /// <summary>
        /// m_usMicros[µs]
        /// </summary>
        public ushort Micros;
    }
    #endregion
}
