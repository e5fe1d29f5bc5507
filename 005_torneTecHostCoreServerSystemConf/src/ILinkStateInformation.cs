using System.Collections.Generic;


namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// This interface provides the state of a link and the corresponding link information
  /// </summary>
  /// <example>Preparing the status bar message</example>
  public interface ILinkStateInformation
  {
    /// <summary>
    /// Gets the <see cref="LinkState">state</see>
    /// </summary>
    LinkState State { get; }
    /// <summary>
    /// Gets a Text which describes the current link status and possibly also the state of the selected ports
    /// </summary>
    IEnumerable<string> LinkInformation { get; }
  }
}
