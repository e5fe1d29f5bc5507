namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The exception that is thrown when a name is duplicated.
  /// </summary>
  [
  Serializable,
  ComVisible(true),
  Guid("FEE2E3E1-5B44-4ca3-A38A-A27C4573D90E"),
  ]
  public class DuplicatedNameException : SystemException
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="message">A message .</param>
    public DuplicatedNameException(string message) : base(message) { }

    /// <summary>
    /// The constructor.
    /// </summary>
    public DuplicatedNameException() {}
    
  }
}
