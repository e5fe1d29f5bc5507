namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a pin of a hw line and/or channel
  /// </summary>
  public interface IPin
  {
    /// <summary>Gets the id of the current pin.</summary>
    string Id { get; }

    /// <summary>Gets the pin short number within a line or channel given in <see cref="ChannelPinRelation" />.</summary>
    int LocalNumber { get; }

    /// <summary>Gets the name of the pin.</summary>
    /// <value>The name of the pin</value>
    string Name { get; }
  }
}
