/*
 * Declares the data shapes used to talk to a FlexRay controller: a flat record of cluster and node
 * timing parameters, enums for message-buffer kind and channel assignment, and records describing
 * a controller and a vendor API. Each of the two description records comes in a managed form that
 * holds strings and a nested native form with a fixed byte layout. In the native form each string
 * becomes an inline byte buffer and each number keeps its width. Because the native forms hold
 * only inline values, their free step is empty, and each managed free method just forwards to it.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace torneTec.BusAccess.FlexRay
{
    /// <summary>
    /// Plain value record with no layout attribute, so as a C# struct it is laid out sequentially.
    /// When marshaled, each field is aligned to its own size: bytes and Bool1 fields pack tightly,
    /// shorts start on even offsets, and ints, floats and the two int-sized enums start on
    /// multiples of four. Traced through the fields this way, the struct is 116 bytes, so
    /// inserting, removing, reordering or retyping a field shifts every later offset.
    /// </summary>
    public struct ControllerConfiguration
    {
        public byte GColdStartAttempts;
        public byte GdActionPointOffset;
        public byte GdCASRxLowMax;
        public byte GdDynamicSlotIdlePhase;
        public byte GdMinislot;
        public byte GdMiniSlotActionPointOffset;
        /// <summary>
        /// The six bytes before this field fill offsets 0 to 5, so this short lands on 6 and the
        /// float after it on 8.
        /// </summary>
        public short GdNIT;
        public float GdSampleClockPeriod;
        public short GdStaticSlot;
        public byte GdSymbolWindow;
        public byte GdTSSTransmitter;

        public short GdWakeupSymbolRxIdle;
        public short GdWakeupSymbolRxLow;
        public short GdWakeupSymbolRxWindow;
        public short GdWakeupSymbolTxIdle;
        public short GdWakeupSymbolTxLow;
        /// <summary>
        /// Sits at offset 26, after five shorts at 16 to 25. Offset 27 is padding, so the short
        /// that follows starts on 28.
        /// </summary>
        public byte GListenNoise;
        public short GMacroPerCycle;
        public byte GMaxWithoutClockCorrectionFatal;
        public byte GMaxWithoutClockCorrectionPassive;
        public byte GNetworkManagementVectorLength;
        /// <summary>
        /// Offset 33 is padding here: the byte before ends at 32, so this short starts on 34.
        /// </summary>
        public short GNumberOfMinislots;
        public short GNumberOfStaticSlots;
        public short GOffsetCorrectionStart;
        public byte GPayloadLengthStatic;
        public byte GSyncNodeMax;

        /// <summary>
        /// Bool1 is one byte, so these flags take no more room than the byte fields around them.
        /// This one sits at 42 and reads as true for any nonzero byte.
        /// </summary>
        public SharpDX.Bool1 PAllowHaltDueToClock;
        public byte PAllowPassiveToActive;
        public byte PClusterDriftDamping;
        public short PdAcceptedStartupRange;
        public byte PDecodingCorrection;
        public byte PDelayCompensationA;
        public byte PDelayCompensationB;
        /// <summary>
        /// After three bytes at 48 to 50, one byte of padding puts this int on 52.
        /// </summary>
        public int PdListenTimeout;
        public short PdMaxDrift;
        public byte PExternOffsetCorrection;
        public byte PExternRateCorrection;
        /// <summary>
        /// The two key-slot flags take offsets 60 and 61 with no padding, followed by the short
        /// PLatestTx at 62.
        /// </summary>
        public SharpDX.Bool1 PKeySlotUsedForStartup;
        public SharpDX.Bool1 PKeySlotUsedForSync;
        public short PLatestTx;
        public byte PMacroInitialOffsetA;
        public byte PMacroInitialOffsetB;
        public byte PMaxPayloadLengthDynamic;
        public byte PMicroInitialOffsetA;
        public byte PMicroInitialOffsetB;
        /// <summary>
        /// Lands on 72 after the byte at 68, which leaves three padding bytes at 69 to 71.
        /// </summary>
        public int PMicroPerCycle;
        public short PMicroPerMacroNom;
        public short POffsetCorrectionOut;
        public short PRateCorrectionOut;
        public byte PSamplesPerMicrotick;
        /// <summary>
        /// Sits at 83, between PSamplesPerMicrotick at 82 and PWakeupPattern at 84, after three
        /// shorts at 76 to 81.
        /// </summary>
        public SharpDX.Bool1 PSingleSlotEnabled;
        public byte PWakeupPattern;

        /// <summary>
        /// This short sits at 86, after the byte at 84 and one pad byte. The floats that follow
        /// start at 88, 92 and 96, GdCycle takes 100, and GdBit is pushed to 104.
        /// </summary>
        public short PKeySlotID;
        public float GdMacrotick;
        public float GdMicrotick;
        public float GdMaxInitializationError;
        public short GdCycle;
        public float GdBit;

        /// <summary>
        /// Enum fields are int-sized, so the two channel settings take 108 to 115 and close the
        /// 116-byte layout. ChannelBoth is 3, the bitwise OR of ChannelA (1) and ChannelB (2).
        /// </summary>
        public Channel WakeupChannel;
        public Channel Channel;

    }

    /// <summary>
    /// Gives the kind of a message buffer. With no explicit values the members number 0 to 3 in
    /// declaration order, so a field of this type defaults to MsgBufferNone.
    /// </summary>
    public enum BufferType
    {
        MsgBufferNone, MsgBufferRx, MsgBufferTx, MsgBufferFifo
    }

    /// <summary>
    /// Channel to which a FlexRay message buffer is connected.
    /// </summary>
    public enum Channel
    {
        /// <summary>
        /// FlexRay - message buffer is not connected to any channel.
        /// </summary>
        ChannelNone = 0,
        /// <summary>
        /// FlexRay - message buffer is connected to channel A.
        /// </summary>
        ChannelA = 1,
        /// <summary>
        /// FlexRay - message buffer is connected to channel B.
        /// </summary>
        ChannelB = 2,
        /// <summary>
        /// FlexRay - message buffer is connected to channels A and B.
        /// </summary>
        ChannelBoth = 3,
    }

    /// <summary>
    /// Controller information.
    /// </summary>
    public struct ControllerInformation
    {
        /// <summary>
        /// Name of the vendor that provides the controller.
        /// </summary>
        public string VendorName;
        /// <summary>
        /// Interface type (e.g. CAN, LIN or FlexRay) of the controller.
        /// </summary>
        public string InterfaceType;
        /// <summary>
        /// Zero-based instance index of the controller.
        /// </summary>
        public int ControllerIndex;
        /// <summary>
        /// Identifies the connection that is assigned to the controller.
        /// </summary>
        public string Connection;
        /// <summary>
        /// Vendor-dependent string. (optional)
        /// </summary>
        public string UserDefinedString;
        /// <summary>
        /// Serial number of the hardware in binary-coded decimal format (left to right). (optional)
        /// </summary>
        public string HwSerialNumber;

        /// <summary>
        /// Forwards to the native form's free step. The ref parameter lets the call act on the
        /// caller's native struct rather than on a 516-byte copy. The managed record itself holds
        /// only strings and an int, so it has nothing of its own to release.
        /// </summary>
        internal void __MarshalFree(ref __Native @ref)
        {
            @ref.__MarshalFree();
        }

        /// <summary>
        /// Fixed native image of the record: four 64-byte text buffers, the int index and a
        /// 256-byte serial buffer, all inline. In sequential order VendorName takes 0 to 63,
        /// InterfaceType 64 to 127, ControllerIndex 128 to 131, Connection 132 to 195,
        /// UserDefinedString 196 to 259 and HwSerialNumber 260 to 515. That makes 516 bytes with no
        /// padding, and changing any buffer length shifts every later offset.
        /// </summary>
        internal struct __Native
        {
            /// <summary>
            /// Each buffer is one public byte followed by 63 private ones, so 1 plus 63 gives 64
            /// bytes. The public field names the buffer's first byte, and the private fields only
            /// reserve the remaining space.
            /// </summary>
            public byte VendorName;
            private byte __VendorName1, __VendorName2, __VendorName3, __VendorName4, __VendorName5, __VendorName6, __VendorName7,
                __VendorName8, __VendorName9, __VendorName10, __VendorName11, __VendorName12, __VendorName13, __VendorName14, __VendorName15,
                __VendorName16, __VendorName17, __VendorName18, __VendorName19, __VendorName20, __VendorName21, __VendorName22, __VendorName23,
                __VendorName24, __VendorName25, __VendorName26, __VendorName27, __VendorName28, __VendorName29, __VendorName30, __VendorName31,
                __VendorName32, __VendorName33, __VendorName34, __VendorName35, __VendorName36, __VendorName37, __VendorName38, __VendorName39,
                __VendorName40, __VendorName41, __VendorName42, __VendorName43, __VendorName44, __VendorName45, __VendorName46, __VendorName47,
                __VendorName48, __VendorName49, __VendorName50, __VendorName51, __VendorName52, __VendorName53, __VendorName54, __VendorName55,
                __VendorName56, __VendorName57, __VendorName58, __VendorName59, __VendorName60, __VendorName61, __VendorName62, __VendorName63;
            public byte InterfaceType;
            private byte __InterfaceType1, __InterfaceType2, __InterfaceType3, __InterfaceType4, __InterfaceType5, __InterfaceType6, __InterfaceType7,
                __InterfaceType8, __InterfaceType9, __InterfaceType10, __InterfaceType11, __InterfaceType12, __InterfaceType13, __InterfaceType14, __InterfaceType15,
                __InterfaceType16, __InterfaceType17, __InterfaceType18, __InterfaceType19, __InterfaceType20, __InterfaceType21, __InterfaceType22, __InterfaceType23,
                __InterfaceType24, __InterfaceType25, __InterfaceType26, __InterfaceType27, __InterfaceType28, __InterfaceType29, __InterfaceType30, __InterfaceType31,
                __InterfaceType32, __InterfaceType33, __InterfaceType34, __InterfaceType35, __InterfaceType36, __InterfaceType37, __InterfaceType38, __InterfaceType39,
                __InterfaceType40, __InterfaceType41, __InterfaceType42, __InterfaceType43, __InterfaceType44, __InterfaceType45, __InterfaceType46, __InterfaceType47,
                __InterfaceType48, __InterfaceType49, __InterfaceType50, __InterfaceType51, __InterfaceType52, __InterfaceType53, __InterfaceType54, __InterfaceType55,
                __InterfaceType56, __InterfaceType57, __InterfaceType58, __InterfaceType59, __InterfaceType60, __InterfaceType61, __InterfaceType62, __InterfaceType63;
            /// <summary>
            /// Already on a multiple of four at offset 128, since the two buffers before it total
            /// 128 bytes, so no padding comes before it.
            /// </summary>
            public int ControllerIndex;
            /// <summary>
            /// Starts right after the int at 132, and the next buffer follows at 196 with no gap.
            /// </summary>
            public byte Connection;
            private byte __Connection1, __Connection2, __Connection3, __Connection4, __Connection5, __Connection6, __Connection7,
                __Connection8, __Connection9, __Connection10, __Connection11, __Connection12, __Connection13, __Connection14, __Connection15,
                __Connection16, __Connection17, __Connection18, __Connection19, __Connection20, __Connection21, __Connection22, __Connection23,
                __Connection24, __Connection25, __Connection26, __Connection27, __Connection28, __Connection29, __Connection30, __Connection31,
                __Connection32, __Connection33, __Connection34, __Connection35, __Connection36, __Connection37, __Connection38, __Connection39,
                __Connection40, __Connection41, __Connection42, __Connection43, __Connection44, __Connection45, __Connection46, __Connection47,
                __Connection48, __Connection49, __Connection50, __Connection51, __Connection52, __Connection53, __Connection54, __Connection55,
                __Connection56, __Connection57, __Connection58, __Connection59, __Connection60, __Connection61, __Connection62, __Connection63;
            public byte UserDefinedString;
            private byte __UserDefinedString1, __UserDefinedString2, __UserDefinedString3, __UserDefinedString4, __UserDefinedString5, __UserDefinedString6, __UserDefinedString7,
                __UserDefinedString8, __UserDefinedString9, __UserDefinedString10, __UserDefinedString11, __UserDefinedString12, __UserDefinedString13, __UserDefinedString14, __UserDefinedString15,
                __UserDefinedString16, __UserDefinedString17, __UserDefinedString18, __UserDefinedString19, __UserDefinedString20, __UserDefinedString21, __UserDefinedString22, __UserDefinedString23,
                __UserDefinedString24, __UserDefinedString25, __UserDefinedString26, __UserDefinedString27, __UserDefinedString28, __UserDefinedString29, __UserDefinedString30, __UserDefinedString31,
                __UserDefinedString32, __UserDefinedString33, __UserDefinedString34, __UserDefinedString35, __UserDefinedString36, __UserDefinedString37, __UserDefinedString38, __UserDefinedString39,
                __UserDefinedString40, __UserDefinedString41, __UserDefinedString42, __UserDefinedString43, __UserDefinedString44, __UserDefinedString45, __UserDefinedString46, __UserDefinedString47,
                __UserDefinedString48, __UserDefinedString49, __UserDefinedString50, __UserDefinedString51, __UserDefinedString52, __UserDefinedString53, __UserDefinedString54, __UserDefinedString55,
                __UserDefinedString56, __UserDefinedString57, __UserDefinedString58, __UserDefinedString59, __UserDefinedString60, __UserDefinedString61, __UserDefinedString62, __UserDefinedString63;
            /// <summary>
            /// This buffer is 256 bytes, one public byte plus 255 private ones, four times the size
            /// of the other text buffers.
            /// </summary>
            public byte HwSerialNumber;
            private byte __HwSerialNumber1, __HwSerialNumber2, __HwSerialNumber3, __HwSerialNumber4, __HwSerialNumber5, __HwSerialNumber6, __HwSerialNumber7,
                __HwSerialNumber8, __HwSerialNumber9, __HwSerialNumber10, __HwSerialNumber11, __HwSerialNumber12, __HwSerialNumber13, __HwSerialNumber14, __HwSerialNumber15,
                __HwSerialNumber16, __HwSerialNumber17, __HwSerialNumber18, __HwSerialNumber19, __HwSerialNumber20, __HwSerialNumber21, __HwSerialNumber22, __HwSerialNumber23,
                __HwSerialNumber24, __HwSerialNumber25, __HwSerialNumber26, __HwSerialNumber27, __HwSerialNumber28, __HwSerialNumber29, __HwSerialNumber30, __HwSerialNumber31,
                __HwSerialNumber32, __HwSerialNumber33, __HwSerialNumber34, __HwSerialNumber35, __HwSerialNumber36, __HwSerialNumber37, __HwSerialNumber38, __HwSerialNumber39,
                __HwSerialNumber40, __HwSerialNumber41, __HwSerialNumber42, __HwSerialNumber43, __HwSerialNumber44, __HwSerialNumber45, __HwSerialNumber46, __HwSerialNumber47,
                __HwSerialNumber48, __HwSerialNumber49, __HwSerialNumber50, __HwSerialNumber51, __HwSerialNumber52, __HwSerialNumber53, __HwSerialNumber54, __HwSerialNumber55,
                __HwSerialNumber56, __HwSerialNumber57, __HwSerialNumber58, __HwSerialNumber59, __HwSerialNumber60, __HwSerialNumber61, __HwSerialNumber62, __HwSerialNumber63,
                __HwSerialNumber64, __HwSerialNumber65, __HwSerialNumber66, __HwSerialNumber67, __HwSerialNumber68, __HwSerialNumber69, __HwSerialNumber70, __HwSerialNumber71,
                __HwSerialNumber72, __HwSerialNumber73, __HwSerialNumber74, __HwSerialNumber75, __HwSerialNumber76, __HwSerialNumber77, __HwSerialNumber78, __HwSerialNumber79,
                __HwSerialNumber80, __HwSerialNumber81, __HwSerialNumber82, __HwSerialNumber83, __HwSerialNumber84, __HwSerialNumber85, __HwSerialNumber86, __HwSerialNumber87,
                __HwSerialNumber88, __HwSerialNumber89, __HwSerialNumber90, __HwSerialNumber91, __HwSerialNumber92, __HwSerialNumber93, __HwSerialNumber94, __HwSerialNumber95,
                __HwSerialNumber96, __HwSerialNumber97, __HwSerialNumber98, __HwSerialNumber99, __HwSerialNumber100, __HwSerialNumber101, __HwSerialNumber102, __HwSerialNumber103,
                __HwSerialNumber104, __HwSerialNumber105, __HwSerialNumber106, __HwSerialNumber107, __HwSerialNumber108, __HwSerialNumber109, __HwSerialNumber110, __HwSerialNumber111,
                __HwSerialNumber112, __HwSerialNumber113, __HwSerialNumber114, __HwSerialNumber115, __HwSerialNumber116, __HwSerialNumber117, __HwSerialNumber118, __HwSerialNumber119,
                __HwSerialNumber120, __HwSerialNumber121, __HwSerialNumber122, __HwSerialNumber123, __HwSerialNumber124, __HwSerialNumber125, __HwSerialNumber126, __HwSerialNumber127,
                __HwSerialNumber128, __HwSerialNumber129, __HwSerialNumber130, __HwSerialNumber131, __HwSerialNumber132, __HwSerialNumber133, __HwSerialNumber134, __HwSerialNumber135,
                __HwSerialNumber136, __HwSerialNumber137, __HwSerialNumber138, __HwSerialNumber139, __HwSerialNumber140, __HwSerialNumber141, __HwSerialNumber142, __HwSerialNumber143,
                __HwSerialNumber144, __HwSerialNumber145, __HwSerialNumber146, __HwSerialNumber147, __HwSerialNumber148, __HwSerialNumber149, __HwSerialNumber150, __HwSerialNumber151,
                __HwSerialNumber152, __HwSerialNumber153, __HwSerialNumber154, __HwSerialNumber155, __HwSerialNumber156, __HwSerialNumber157, __HwSerialNumber158, __HwSerialNumber159,
                __HwSerialNumber160, __HwSerialNumber161, __HwSerialNumber162, __HwSerialNumber163, __HwSerialNumber164, __HwSerialNumber165, __HwSerialNumber166, __HwSerialNumber167,
                __HwSerialNumber168, __HwSerialNumber169, __HwSerialNumber170, __HwSerialNumber171, __HwSerialNumber172, __HwSerialNumber173, __HwSerialNumber174, __HwSerialNumber175,
                __HwSerialNumber176, __HwSerialNumber177, __HwSerialNumber178, __HwSerialNumber179, __HwSerialNumber180, __HwSerialNumber181, __HwSerialNumber182, __HwSerialNumber183,
                __HwSerialNumber184, __HwSerialNumber185, __HwSerialNumber186, __HwSerialNumber187, __HwSerialNumber188, __HwSerialNumber189, __HwSerialNumber190, __HwSerialNumber191,
                __HwSerialNumber192, __HwSerialNumber193, __HwSerialNumber194, __HwSerialNumber195, __HwSerialNumber196, __HwSerialNumber197, __HwSerialNumber198, __HwSerialNumber199,
                __HwSerialNumber200, __HwSerialNumber201, __HwSerialNumber202, __HwSerialNumber203, __HwSerialNumber204, __HwSerialNumber205, __HwSerialNumber206, __HwSerialNumber207,
                __HwSerialNumber208, __HwSerialNumber209, __HwSerialNumber210, __HwSerialNumber211, __HwSerialNumber212, __HwSerialNumber213, __HwSerialNumber214, __HwSerialNumber215,
                __HwSerialNumber216, __HwSerialNumber217, __HwSerialNumber218, __HwSerialNumber219, __HwSerialNumber220, __HwSerialNumber221, __HwSerialNumber222, __HwSerialNumber223,
                __HwSerialNumber224, __HwSerialNumber225, __HwSerialNumber226, __HwSerialNumber227, __HwSerialNumber228, __HwSerialNumber229, __HwSerialNumber230, __HwSerialNumber231,
                __HwSerialNumber232, __HwSerialNumber233, __HwSerialNumber234, __HwSerialNumber235, __HwSerialNumber236, __HwSerialNumber237, __HwSerialNumber238, __HwSerialNumber239,
                __HwSerialNumber240, __HwSerialNumber241, __HwSerialNumber242, __HwSerialNumber243, __HwSerialNumber244, __HwSerialNumber245, __HwSerialNumber246, __HwSerialNumber247,
                __HwSerialNumber248, __HwSerialNumber249, __HwSerialNumber250, __HwSerialNumber251, __HwSerialNumber252, __HwSerialNumber253, __HwSerialNumber254, __HwSerialNumber255;

            /// <summary>
            /// Empty because the native record owns no pointers or handles: every field is an
            /// inline value, so there is nothing to release.
            /// </summary>
            internal void __MarshalFree()
            {
            }
        }
    }
    /// <summary>
    /// Vendor API information.
    /// </summary>
    public struct VendorInformation
    {
        /// <summary>
        /// Name of the vendor that provides the vendor API.
        /// </summary>
        public string VendorName;
        /// <summary>
        /// File name (without path and extension) of the vendor API.
        /// </summary>
        public string VendorApiDllName;
        /// <summary>
        /// API version of the vendor API.
        /// </summary>
        public int VendorApiVersion;
        /// <summary>
        /// API version of the vendor API which the calling application requires, passed to ZenriBex_Init().
        /// </summary>
        public int RequiredVendorApiVersion;
        /// <summary>
        /// State of the last call to functions of the vendor API.
        /// </summary>
        public ErrorCode VendorApiState;

        /// <summary>
        /// Same forwarding as in the controller record, passing the native struct by reference.
        /// </summary>
        internal void __MarshalFree(ref __Native @ref)
        {
            @ref.__MarshalFree();
        }

        /// <summary>
        /// Native image with two 64-byte buffers and then three 32-bit values. VendorName takes 0
        /// to 63, VendorApiDllName 64 to 127, VendorApiVersion sits at 128,
        /// RequiredVendorApiVersion at 132 and VendorApiState at 136, for 140 bytes with no
        /// padding.
        /// </summary>
        internal struct __Native
        {
            public byte VendorName;
            private byte __VendorName1, __VendorName2, __VendorName3, __VendorName4, __VendorName5, __VendorName6, __VendorName7,
                __VendorName8, __VendorName9, __VendorName10, __VendorName11, __VendorName12, __VendorName13, __VendorName14, __VendorName15,
                __VendorName16, __VendorName17, __VendorName18, __VendorName19, __VendorName20, __VendorName21, __VendorName22, __VendorName23,
                __VendorName24, __VendorName25, __VendorName26, __VendorName27, __VendorName28, __VendorName29, __VendorName30, __VendorName31,
                __VendorName32, __VendorName33, __VendorName34, __VendorName35, __VendorName36, __VendorName37, __VendorName38, __VendorName39,
                __VendorName40, __VendorName41, __VendorName42, __VendorName43, __VendorName44, __VendorName45, __VendorName46, __VendorName47,
                __VendorName48, __VendorName49, __VendorName50, __VendorName51, __VendorName52, __VendorName53, __VendorName54, __VendorName55,
                __VendorName56, __VendorName57, __VendorName58, __VendorName59, __VendorName60, __VendorName61, __VendorName62, __VendorName63;
            public byte VendorApiDllName;
            private byte __VendorApiDllName1, __VendorApiDllName2, __VendorApiDllName3, __VendorApiDllName4, __VendorApiDllName5, __VendorApiDllName6, __VendorApiDllName7,
                __VendorApiDllName8, __VendorApiDllName9, __VendorApiDllName10, __VendorApiDllName11, __VendorApiDllName12, __VendorApiDllName13, __VendorApiDllName14, __VendorApiDllName15,
                __VendorApiDllName16, __VendorApiDllName17, __VendorApiDllName18, __VendorApiDllName19, __VendorApiDllName20, __VendorApiDllName21, __VendorApiDllName22, __VendorApiDllName23,
                __VendorApiDllName24, __VendorApiDllName25, __VendorApiDllName26, __VendorApiDllName27, __VendorApiDllName28, __VendorApiDllName29, __VendorApiDllName30, __VendorApiDllName31,
                __VendorApiDllName32, __VendorApiDllName33, __VendorApiDllName34, __VendorApiDllName35, __VendorApiDllName36, __VendorApiDllName37, __VendorApiDllName38, __VendorApiDllName39,
                __VendorApiDllName40, __VendorApiDllName41, __VendorApiDllName42, __VendorApiDllName43, __VendorApiDllName44, __VendorApiDllName45, __VendorApiDllName46, __VendorApiDllName47,
                __VendorApiDllName48, __VendorApiDllName49, __VendorApiDllName50, __VendorApiDllName51, __VendorApiDllName52, __VendorApiDllName53, __VendorApiDllName54, __VendorApiDllName55,
                __VendorApiDllName56, __VendorApiDllName57, __VendorApiDllName58, __VendorApiDllName59, __VendorApiDllName60, __VendorApiDllName61, __VendorApiDllName62, __VendorApiDllName63;
            /// <summary>
            /// Both version numbers are stored as plain ints, with the same type as in the managed
            /// record.
            /// </summary>
            public int VendorApiVersion;
            public int RequiredVendorApiVersion;
            /// <summary>
            /// Stored as an unsigned 32-bit integer where the managed record declares ErrorCode, so
            /// the two forms give this field different types.
            /// </summary>
            public uint VendorApiState;

            /// <summary>
            /// Empty for the same reason as in the controller record: every field is inline, so
            /// freeing leaves nothing behind.
            /// </summary>
            internal void __MarshalFree()
            {
            }
        }
    }
}
