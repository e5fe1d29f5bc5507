using System;
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Ethernet
{
	/// <summary>
	/// Error codes returned by the methods of the Ethernet bus access API library.
	/// </summary>
	public enum ErrorCode : int
	{
		NoError = 0,
		InvalidPointer = 1,
		InvalidParameter = 2,
		InterfaceNotFound = 3,
		InterfaceNotAccessible = 4,
		InvalidInterfaceHandle = 5,
		InterfaceNotInitialized = 6,
		InterfaceActivated = 7,
		InterfaceNotActivated = 8,
		BufferTooSmall = 9,
		/// <summary>
		/// Details are given by <see cref="torneTec.BusAccess.Ethernet.Functions.GetLastAccessProviderSpecificError"/>.
		/// </summary>
		AccessProviderSpecificError = -1
	}

	/// <summary>
	/// Frame types an interface can transmit and receive.
	/// </summary>
	public enum FrameType : int
	{
		/// <summary>
		/// Raw Ethernet frames, see <see cref="torneTec.BusAccess.Ethernet.EthRawFrame"/>.
		/// </summary>
		Raw = 1
	}

	/// <summary>
	/// Describes a supported access provider.
	/// </summary>
	public struct AccessProviderInfo
	{
		public string AccessProviderName;

		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		internal unsafe struct __Native
		{
			public fixed sbyte AccessProviderName[Constants.MaxNameLength];
		}

		internal unsafe void __MarshalFrom(ref __Native @ref)
		{
			fixed (sbyte* name = @ref.AccessProviderName)
				AccessProviderName = new string(name);
		}
	}

	/// <summary>
	/// Describes an available network interface by the names that register it.
	/// </summary>
	public struct InterfaceInfo
	{
		public string AccessProviderName;
		public string InterfaceName;
		public string InterfaceSerialNumber;
		public string InterfaceIdentifier;
		/// <summary>
		/// The interface's MAC address, <see cref="torneTec.BusAccess.Ethernet.Constants.MaxMacAddressLength"/> bytes.
		/// </summary>
		public byte[] MacAddress;

		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		internal unsafe struct __Native
		{
			public fixed sbyte AccessProviderName[Constants.MaxNameLength];
			public fixed sbyte InterfaceName[Constants.MaxNameLength];
			public fixed sbyte InterfaceSerialNumber[Constants.MaxNameLength];
			public fixed sbyte InterfaceIdentifier[Constants.MaxNameLength];
			public fixed byte MacAddress[Constants.MaxMacAddressLength];
		}

		internal unsafe void __MarshalFrom(ref __Native @ref)
		{
			fixed (sbyte* p = @ref.AccessProviderName, i = @ref.InterfaceName, s = @ref.InterfaceSerialNumber, c = @ref.InterfaceIdentifier)
			{
				AccessProviderName = new string(p);
				InterfaceName = new string(i);
				InterfaceSerialNumber = new string(s);
				InterfaceIdentifier = new string(c);
			}
			MacAddress = new byte[Constants.MaxMacAddressLength];
			fixed (byte* mac = @ref.MacAddress)
				Marshal.Copy((IntPtr)mac, MacAddress, 0, Constants.MaxMacAddressLength);
		}
	}

	/// <summary>
	/// An additional, access provider defined search key and its desired value, e.g. ("MacAddress", "02:00:00:00:00:01").
	/// </summary>
	public struct InterfacesSearchAttribute
	{
		public string AttributeKey;
		public string AttributeValue;

		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		internal unsafe struct __Native
		{
			public fixed sbyte AttributeKey[Constants.MaxNameLength];
			public fixed sbyte AttributeValue[Constants.MaxNameLength];
		}

		internal unsafe void __MarshalTo(ref __Native @ref)
		{
			byte[] key = System.Text.Encoding.Default.GetBytes(AttributeKey ?? string.Empty);
			byte[] value = System.Text.Encoding.Default.GetBytes(AttributeValue ?? string.Empty);
			fixed (sbyte* k = @ref.AttributeKey, v = @ref.AttributeValue)
			{
				Marshal.Copy(key, 0, (IntPtr)k, Math.Min(key.Length, Constants.MaxNameLength - 1));
				Marshal.Copy(value, 0, (IntPtr)v, Math.Min(value.Length, Constants.MaxNameLength - 1));
			}
		}
	}

	/// <summary>
	/// A raw Ethernet frame as it stands in a transmit or receive buffer: a header of
	/// <see cref="HeaderLength"/> bytes (record length, interface handle, timestamp) followed by the frame bytes.
	/// </summary>
	public struct EthRawFrame
	{
		/// <summary>
		/// Size in bytes of the header in front of each frame in a buffer.
		/// </summary>
		public const int HeaderLength = 16;

		/// <summary>
		/// The interface that received the frame.
		/// </summary>
		public int InterfaceHandle;
		/// <summary>
		/// Time of reception, see <see cref="torneTec.BusAccess.Ethernet.Functions.GetTimeResolution"/>.
		/// </summary>
		public long Timestamp;
		/// <summary>
		/// The frame bytes from the destination MAC address on.
		/// </summary>
		public byte[] Data;

		/// <summary>
		/// The size in bytes the frame takes in a buffer, header included.
		/// </summary>
		public int Length
		{
			get { return HeaderLength + (Data != null ? Data.Length : 0); }
		}

		public void ReadFromBuffer(byte[] buffer, int position)
		{
			int length = BitConverter.ToInt32(buffer, position);
			InterfaceHandle = BitConverter.ToInt32(buffer, position + 4);
			Timestamp = BitConverter.ToInt64(buffer, position + 8);
			Data = new byte[length - HeaderLength];
			Array.Copy(buffer, position + HeaderLength, Data, 0, Data.Length);
		}

		public void WriteToBuffer(byte[] buffer, int position)
		{
			BitConverter.GetBytes(Length).CopyTo(buffer, position);
			BitConverter.GetBytes(InterfaceHandle).CopyTo(buffer, position + 4);
			BitConverter.GetBytes(Timestamp).CopyTo(buffer, position + 8);
			Data.CopyTo(buffer, position + HeaderLength);
		}
	}
}
