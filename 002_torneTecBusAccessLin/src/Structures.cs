using System;
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Lin
{
    /// <summary>
    /// Describes a vendor whose LIN API is supported.
    /// </summary>
    public struct VendorInfo
    {
        /// <summary>
        /// Name of the vendor, see VendorNames.
        /// </summary>
        public string VendorName;
        /// <summary>
        /// Version of the vendor's API, see Functions.ConvertApiVersionToString.
        /// </summary>
        public uint ApiVersion;

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal unsafe struct __Native
        {
            public fixed sbyte VendorName[Constants.MaxNameLength];
            public uint ApiVersion;
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            fixed (sbyte* name = @ref.VendorName)
                VendorName = new string(name);
            ApiVersion = @ref.ApiVersion;
        }
    }

    /// <summary>
    /// Describes an available LIN channel by the names that register it.
    /// </summary>
    public struct ChannelInfo
    {
        public string VendorName;
        public string InterfaceName;
        public string InterfaceSerialNumber;
        public string ChannelIdentifier;

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal unsafe struct __Native
        {
            public fixed sbyte VendorName[Constants.MaxNameLength];
            public fixed sbyte InterfaceName[Constants.MaxNameLength];
            public fixed sbyte InterfaceSerialNumber[Constants.MaxNameLength];
            public fixed sbyte ChannelIdentifier[Constants.MaxNameLength];
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            fixed (sbyte* v = @ref.VendorName, i = @ref.InterfaceName, s = @ref.InterfaceSerialNumber, c = @ref.ChannelIdentifier)
            {
                VendorName = new string(v);
                InterfaceName = new string(i);
                InterfaceSerialNumber = new string(s);
                ChannelIdentifier = new string(c);
            }
        }
    }

    /// <summary>
    /// An additional search attribute for channels, e.g. the IPv4 address of an Ethernet interface.
    /// </summary>
    public struct ChannelsSearchAttribute
    {
        public ChannelsSearchAttributeType AttributeType;
        public string AttributeValue;

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal unsafe struct __Native
        {
            public ChannelsSearchAttributeType AttributeType;
            public fixed sbyte AttributeValue[Constants.MaxNameLength];
        }

        internal unsafe void __MarshalTo(ref __Native @ref)
        {
            @ref.AttributeType = AttributeType;
            byte[] value = System.Text.Encoding.Default.GetBytes(AttributeValue ?? string.Empty);
            fixed (sbyte* v = @ref.AttributeValue)
                Marshal.Copy(value, 0, (IntPtr)v, Math.Min(value.Length, Constants.MaxNameLength - 1));
        }
    }

    /// <summary>
    /// A received LIN frame.
    /// </summary>
    public struct LinFrame
    {
        /// <summary>
        /// Timestamp of the data reception.
        /// </summary>
        public ulong Timestamp;
        /// <summary>
        /// LIN frame identifier.
        /// </summary>
        public byte FrameID;
        /// <summary>
        /// Additional information about the state of the frame, see FrameFlag.
        /// </summary>
        public uint FrameFlags;
        /// <summary>
        /// Data length code of the frame.
        /// </summary>
        public byte DLC;
        /// <summary>
        /// Received LIN data field, Constants.MaxDataLength bytes.
        /// </summary>
        public byte[] Data;
        /// <summary>
        /// Checksum of the received frame data field.
        /// </summary>
        public byte Checksum;

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal unsafe struct __Native
        {
            public ulong Timestamp;
            public byte FrameID;
            public uint FrameFlags;
            public byte DLC;
            public fixed byte Data[Constants.MaxDataLength];
            public byte Checksum;
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            Timestamp = @ref.Timestamp;
            FrameID = @ref.FrameID;
            FrameFlags = @ref.FrameFlags;
            DLC = @ref.DLC;
            Data = new byte[Math.Min((int)DLC, Constants.MaxDataLength)];
            fixed (byte* data = @ref.Data)
                Marshal.Copy((IntPtr)data, Data, 0, Data.Length);
            Checksum = @ref.Checksum;
        }
    }

    public partial struct BusData
    {
        /// <summary>
        /// The data bytes of the entry, as many as ByteCount gives.
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] data = new byte[Math.Min((int)ByteCount, Constants.MaxBusDataLength)];
                Array.Copy(_Data, data, data.Length);
                return data;
            }
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            BusDataType = @ref.BusDataType;
            Timestamp = @ref.Timestamp;
            FrameID = @ref.FrameID;
            FrameFlags = @ref.FrameFlags;
            DLC = @ref.DLC;
            fixed (byte* data = &@ref._Data)
                Marshal.Copy((IntPtr)data, _Data, 0, Constants.MaxBusDataLength);
            Checksum = @ref.Checksum;
        }

        internal unsafe void __MarshalTo(ref __Native @ref)
        {
            @ref.BusDataType = BusDataType;
            @ref.Timestamp = Timestamp;
            @ref.FrameID = FrameID;
            @ref.FrameFlags = FrameFlags;
            @ref.DLC = DLC;
            fixed (byte* data = &@ref._Data)
                Marshal.Copy(_Data, 0, (IntPtr)data, Constants.MaxBusDataLength);
            @ref.Checksum = Checksum;
        }
    }
}
