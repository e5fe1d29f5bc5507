using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a connection board ( slot carrier board, external I/O board).
  /// The IBoard interface merges all slot carrier boards and extenal I/O boards.
  /// It is implemented by the ISlotCarrierBoard and the IExternalIOBoard interface.
  /// Host computation modules can be inserted into the slots of a slot carrier board.
  /// Micro computation modules or external I/O boards are connected to the connectors of such a board.
  /// Board can be plugged into the rack.
  /// </summary>
  [CLSCompliant(false)]
  public interface IBoard : IHardwareObject, ITreeItem
  {
    /// <summary>
    /// Returns the category of the board e.g. PC2POWERLINK
    /// </summary>
    string BoardType { get; }

    /// <summary>
    /// Returns the host computation modules that are present on the board.
    /// The HW modules are sorted by ascending slot number.
    /// </summary>
    ICollection<IHWModule> SCModules { get; }

    /// <summary>
    /// Returns the connectors of the board.
    /// </summary>
    ICollection<IConnector> Connectors { get; }


    /// <summary>
    /// Array of arrays containing the backplane pin numbers per connector pad name for digital outputs. The system ID given in the plain text name has already removed from the pad name. Each array has a length of 144 and all entries are set to uint.MaxValue per default. Entries are set only for connectors which are used and physically present on the board.
    /// </summary>
    uint[][] DigitalRouting { get; }

    /// <summary>
    /// Array of arrays containing the backplane pin numbers per connector pad name for analog outputs. The system ID given in the plain text name has already removed from the pad name. Each array has a length of 144 and all entries are set to uint.MaxValue per default. Entries are set only for connectors which are used and physically present on the board.
    /// </summary>
    uint[][] AnalogRouting { get; }
  }
}
