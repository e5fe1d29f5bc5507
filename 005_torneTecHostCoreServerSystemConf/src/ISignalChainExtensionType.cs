namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// A kind of extension that a signal chain builder offers for a signal chain element; callers
  /// show it by its translated name and hand it back to the builder.
  /// </summary>
  public interface ISignalChainExtensionType
  {
  }
}

// Namespaces that files of this assembly import but take no type from.
namespace torneTec.HostCoreServer.FunctionDefinition
{
}

namespace torneTec.HostCoreServer.Translation.Inspection
{
}
