namespace torneTec.BusAccess.Lin
{
    /// <summary>
    /// DLC values above the real LIN maximum of 8, given special meanings for SetRxDLC.
    /// </summary>
    public class SpecialDLC
    {
        /// <summary>
        /// 251 and 250 are far above MaxDataLength, so they can never be mistaken for real lengths.
        /// </summary>
        public const int IdDependent = 251;  // The DLC of the available LIN frame specifies the DLC of the frame in the schedule table. 

        public const int Autodetect = 250;  // Frames with an unknown ID may be received and forwarded to the receive queue.
                                            // XL Driver Library: With Tx DLC 250, the slave automatically detects the DLC depending on the bits in Tx frame ID.
    }
}
