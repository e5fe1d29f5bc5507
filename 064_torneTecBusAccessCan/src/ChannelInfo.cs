using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Structure ChannelInfo identifies an available CAN channel; its four strings are the ones
    /// <see cref="Functions.RegisterChannel"/> takes.
    /// </summary>
    public struct ChannelInfo
    {
        public string VendorName;

        public string InterfaceName;

        public string InterfaceSerialNumber;

        public string ChannelIdentifier;

        [StructLayout(LayoutKind.Sequential)]
        internal unsafe struct __Native
        {
            public fixed byte VendorName[Constants.MaxNameLength];
            public fixed byte InterfaceName[Constants.MaxNameLength];
            public fixed byte InterfaceSerialNumber[Constants.MaxNameLength];
            public fixed byte ChannelIdentifier[Constants.MaxNameLength];
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            fixed (byte* vendorName = @ref.VendorName)
            fixed (byte* interfaceName = @ref.InterfaceName)
            fixed (byte* interfaceSerialNumber = @ref.InterfaceSerialNumber)
            fixed (byte* channelIdentifier = @ref.ChannelIdentifier)
            {
                this.VendorName = SharpDX.Utilities.PtrToStringAnsi((System.IntPtr)vendorName, Constants.MaxNameLength);
                this.InterfaceName = SharpDX.Utilities.PtrToStringAnsi((System.IntPtr)interfaceName, Constants.MaxNameLength);
                this.InterfaceSerialNumber = SharpDX.Utilities.PtrToStringAnsi((System.IntPtr)interfaceSerialNumber, Constants.MaxNameLength);
                this.ChannelIdentifier = SharpDX.Utilities.PtrToStringAnsi((System.IntPtr)channelIdentifier, Constants.MaxNameLength);
            }
        }
    }
}
