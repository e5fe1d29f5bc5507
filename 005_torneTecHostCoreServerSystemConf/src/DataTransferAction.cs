namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// List of possible transfer actions between different elements (or sequences thereof)
  /// </summary>
  public enum DataTransferAction
  {
    /// <summary>
    /// The <see cref="IDataTransferType.Action"/> sends data to a different element
    /// </summary>
    Send,
    /// <summary>
    /// The <see cref="IDataTransferType.Action"/> receives data from a different element
    /// </summary>
    Receive,
    // The names the data transfer manager uses.
    OutwardDataTransfer = Send,
    InwardDataTransfer = Receive
  }
}
