namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Represents the semantics of a certain action between mutliple <see cref="ISignalChainElement"/>s, which allows to store results about this action and to influence the execution
  /// </summary>
  /// <remarks>This class provides some basic operations, which help to exchange arbitrary data between different signal chain elements.
  /// Source and target element can be sets of different size. See the class description of <see cref="IDataTransferManager"/></remarks>
  public interface IDataTransferType
  {
    /// <summary>
    /// Indicates in which direction the interaction shall take place.
    /// </summary>
    /// <remarks>
    /// Application SDA is using it to allow filtering general reports of multiple <see cref="IDataTransferType"/>s according to type.
    /// </remarks>
    DataTransferAction Action {get; }
  }
}
