namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Describes the roles which are possible for a channel pin.
  /// </summary>
  public static class PinRoles
  {
    /// <summary>Used for max one pin per channel.</summary>
    public const string Signal = "Signal"; // maximum number of pins = 1

    /// <summary>Used for max one pin per channel.</summary>
    public const string Reference = "Reference"; // maximum number of pins = 1

    /// <summary>Used for max one pin per channel.</summary>
    public const string PosLoad = "PosLoad"; // maximum number of pins = 1

    /// <summary>Used for max one pin per channel.</summary>
    public const string NegLoad = "NegLoad"; // maximum number of pins = 1

    /// <summary>Defines the PinA role, used for up to 4 pins per channel (used by the CAN and FlexRay channel).</summary>
    public const string PinA = "PinA"; // maximum number of pins = 4 (used by CAN and FlexRay channel)

    /// <summary>Defines the PinB role, used for up to 4 pins per channel (used by the CAN and FlexRay channel).</summary>
    public const string PinB = "PinB"; // maximum number of pins = 4 (used by CAN and FlexRay channel)

    /// <summary>Defines the PinC role, used for up to 4 pins per channel (used by the CAN and FlexRay channel).</summary>
    public const string PinC = "PinC"; // maximum number of pins = 4 (used by CAN and FlexRay channel)

    /// <summary>Defines the PinD role, used for up to 4 pins per channel (used by the CAN and FlexRay channel).</summary>
    public const string PinD = "PinD"; // maximum number of pins = 4 (used by CAN and FlexRay channel)
  }
}
