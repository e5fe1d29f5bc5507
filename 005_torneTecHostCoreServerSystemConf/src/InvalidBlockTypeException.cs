namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;

  /// <summary>
  /// The exception that is thrown when a block has an invalid type.
  /// </summary>
  [Serializable]
  public class InvalidBlockTypeException : SystemException
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">A message .</param>
    public InvalidBlockTypeException(string message) : base(message) { }
    /// <summary>
    /// The constructor.
    /// </summary>
    public InvalidBlockTypeException() {}
  }
}
