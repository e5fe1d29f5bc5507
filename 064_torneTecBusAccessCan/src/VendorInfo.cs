using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Structure VendorInfo describes a supported vendor API
    /// </summary>
    public struct VendorInfo
    {
        /// <summary>
        /// Name of the vendor, see <see cref="VendorNames"/>
        /// </summary>
        public string VendorName;

        /// <summary>
        /// Version of the vendor API. Please refer to <see cref="Functions.ConvertApiVersionToString"/>.
        /// </summary>
        public uint VendorApiVersion;

        /// <summary>
        /// State of the vendor API
        /// </summary>
        public ErrorCode VendorApiState;

        [StructLayout(LayoutKind.Sequential)]
        internal unsafe struct __Native
        {
            public fixed byte VendorName[Constants.MaxNameLength];
            public uint VendorApiVersion;
            public ErrorCode VendorApiState;
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            fixed (byte* vendorName = @ref.VendorName)
                this.VendorName = SharpDX.Utilities.PtrToStringAnsi((System.IntPtr)vendorName, Constants.MaxNameLength);
            this.VendorApiVersion = @ref.VendorApiVersion;
            this.VendorApiState = @ref.VendorApiState;
        }
    }
}
