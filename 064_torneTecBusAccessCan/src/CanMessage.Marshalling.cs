namespace torneTec.BusAccess.Can
{
    public partial struct CanMessage
    {
        /// <summary>
        /// CAN message data (<see cref="Constants.MaxDataLength"/> bytes; the DLC tells how many count)
        /// </summary>
        public byte[] Data
        {
            get { return _Data; }
            set { __Data = value; }
        }

        internal unsafe void __MarshalFrom(ref __Native @ref)
        {
            this.MessageType = @ref.MessageType;
            this.Timestamp = @ref.Timestamp;
            this.CanIdentifier = @ref.CanIdentifier;
            this.CanIdentifierType = @ref.CanIdentifierType;
            this.Flags = @ref.Flags;
            this.DLC = @ref.DLC;
            fixed (byte* data = &@ref._Data)
                System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)data, this._Data, 0, Constants.MaxDataLength);
            this.BusInfo = @ref.BusInfo;
        }

        internal unsafe void __MarshalTo(ref __Native @ref)
        {
            @ref.MessageType = this.MessageType;
            @ref.Timestamp = this.Timestamp;
            @ref.CanIdentifier = this.CanIdentifier;
            @ref.CanIdentifierType = this.CanIdentifierType;
            @ref.Flags = this.Flags;
            @ref.DLC = this.DLC;
            fixed (byte* data = &@ref._Data)
                System.Runtime.InteropServices.Marshal.Copy(this._Data, 0, (System.IntPtr)data, System.Math.Min(this._Data.Length, Constants.MaxDataLength));
            @ref.BusInfo = this.BusInfo;
        }
    }
}
