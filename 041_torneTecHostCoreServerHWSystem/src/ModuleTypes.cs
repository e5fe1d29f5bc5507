using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Class providing constant strings for module type information. Module types are
  /// retrieved from the information blocks of the modules. Module types are used to
  /// differ between System modules (Computation nodes, Racks, Boards) and I/O-modules.
  /// In contrast to <see cref="ModulePosition.ModuleType"/> the constants defined in this class
  /// are typed strings.
  /// </summary>
  public static class ModuleTypes
  {
    /// <summary>
    /// Indicates a system module (Computation node, slot carrier board, external i/o board, rack)
    /// </summary>
    public const String System = "System";
    /// <summary>
    /// Indicates a rack (SCALEXIO boardbox or PHS-Bus rack)
    /// </summary>
    public const string Rack = "Rack";

    /// <summary>
    /// Indicates a board (slot carrier board or external I/O board).
    /// </summary>
    public const string Board = "Board";

    /// <summary>
    /// Indicates a connector (connector 96 or connector 144 module).
    /// </summary>
    public const string Connector = "CON";

    /// <summary>
    /// Indicates a computation node.
    /// </summary>
    public const string ComputationNode = "MC";

    /// <summary>
    /// Indicates a host computation module.
    /// </summary>
    public const string SCModule = "SC";

    /// <summary>
    /// Indicates a processor module
    /// </summary>
    public const string PSModule = "PS";

    /// <summary>
    /// Indicates a communcation module.
    /// </summary>
    public const string TRXModule = "TRX";

    /// <summary>
    /// Common module type for supply and computation modules
    /// </summary>
    public const string COMModule = "COM";

    /// <summary>
    /// Indicates a supply module
    /// </summary>
    public const string SUPModule = "SUP";

    /// <summary>
    /// Indicates a channel
    /// </summary>
    public const string Channel = "Channel";
  }
}
