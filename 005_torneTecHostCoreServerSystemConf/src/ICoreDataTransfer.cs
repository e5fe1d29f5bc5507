namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes a data transfer request between different entities, which remembers the participants, the type and the data itself.
  /// </summary>
  public interface ICoreDataTransfer
  {
    /// <summary>
    /// Fills a <see cref="IConsistentNode"/> to describe the sending part of a data transfer
    /// </summary>
    /// <param name="data">The data object</param>
    void FillDataSet(IConsistentNode data);

    /// <summary>
    /// Applies a <see cref="IConsistentNode"/> from a sending part to the core data.
    /// </summary>
    /// <param name="data"></param>
    void ApplyDataSet(IConsistentNode data);
  }
}
