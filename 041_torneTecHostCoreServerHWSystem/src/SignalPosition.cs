using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// MIDAS serial bus position of a single IO signal or a part of a multi channel IO signal.
  /// </summary>
  [Serializable]
  public struct SignalPosition
  {
    /// <summary>
    /// The three fields together make up the identity used by operator == and by GetId; Equals
    /// compares only slot and pin.
    /// </summary>
    private UInt32 mSlotPinNo;
    private UInt32 mSlot;
    private SystemConfiguration.PortType portType;

    /// <summary>
    /// Creates a signal position for the given hardware slot, pin number and port type.
    /// </summary>
    /// <param name="slot">Hardware slot number.</param>
    /// <param name="slotPinNo">Slot pin number.</param>
    /// <param name="portType">Input, output or unidirectional type.</param>
    [CLSCompliant(false)]
    public SignalPosition(UInt32 slot, UInt32 slotPinNo, SystemConfiguration.PortType portType)
    {
      mSlotPinNo = slotPinNo;
      mSlot = slot;
      this.portType = portType;
    }

    /// <summary>
    /// Creates a signal position for the given id (result of <see cref="GetId"/>).
    /// </summary>
    /// <param name="id">The string representing the signal position.</param>
    /// <exception cref="ArgumentException">string parameter does not represent a valid id</exception>
    public SignalPosition(string id)
    {
      // Expects the format produced by GetId, "slot;pin;portType", for example "3;17;Input". Any
      // other number of parts is rejected before parsing.
      string[] parts = id.Split(';');
      if (parts.Length != 3)
        throw new ArgumentException("The string does not represent a valid ModulePosition","id");
      try
      {
        // Parse errors of each part are rethrown as ArgumentException so callers only have to
        // handle one exception type.
        mSlotPinNo = Convert.ToUInt32(parts[1]);
        mSlot = Convert.ToUInt32(parts[0]);
        // Enum.Parse also accepts a numeric string or a comma list of names, and it throws
        // ArgumentException itself for an unknown name, so that case never reaches the catch
        // blocks below.
        portType = (SystemConfiguration.PortType)Enum.Parse(typeof(SystemConfiguration.PortType), parts[2]);
      }
      catch (InvalidCastException)
      {
        throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
      }
      catch (FormatException)
      {
        throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
      }
      catch (OverflowException)
      {
        throw new ArgumentException("The string does not represent a valid ModulePosition", "id");
      }
    }

    /// <summary>
    /// Returns the slot pin number.
    /// </summary>
    [CLSCompliant(false)]
    public UInt32 SlotPinNumber { get { return mSlotPinNo; } }

    /// <summary>
    /// Returns the slot. Only valid for signals on modules.
    /// </summary>
    [CLSCompliant(false)]
    public UInt32 Slot {get {return mSlot;}}

    /// <summary>
    /// Returns the type of the IO port.
    /// </summary>
    public SystemConfiguration.PortType PortType {get {return portType;}}

    /// <summary>
    /// Returns a string representation of the position.
    /// </summary>
    public override string ToString()
    {
      // Omits the port type, so two positions that differ only in port type print the same; use
      // GetId for a round-trippable key.
      return "{" + mSlot.ToString() + "," + mSlotPinNo.ToString() + "}";
    }

    /// <summary>
    /// Tests equality between two instances.
    /// </summary>
    /// <param name="pos1">First ModulePosition instance for compare</param>
    /// <param name="pos2">Second ModulePosition instance for compare</param>
    /// <returns>True if Slot, ModuleType and SlotPinNumber are equal.</returns>
    public static bool operator == (SignalPosition pos1, SignalPosition pos2)
    {
      return (pos1.mSlot == pos2.mSlot) &&
        (pos1.mSlotPinNo == pos2.mSlotPinNo) &&
        (pos1.portType == pos2.portType);
    }

    /// <summary>
    /// Tests inequality between two instances.
    /// </summary>
    /// <param name="pos1">First ModulePosition instance for compare</param>
    /// <param name="pos2">Second ModulePosition instance for compare</param>
    /// <returns>True if Slot, ModuleType and SlotPinNumber are equal.</returns>
    public static bool operator != (SignalPosition pos1, SignalPosition pos2)
    {
      // Defined through == and therefore also treats a differing port type as inequality.
      return !(pos2 == pos1);
    }

    /// <summary>
    /// Tests equality between the current instance and another instance.
    /// </summary>
    /// <param name="obj">Another ModulePosition instance for compare</param>
    /// <returns>True if Slot and SlotPinNumber are equal.</returns>
    public override bool Equals(object obj)
    {
      if (obj != null && obj is SignalPosition)
      {
        SignalPosition position = (SignalPosition)obj;
        // Port type is not compared here, so Equals can return true where operator == returns
        // false.
        return (mSlot == position.mSlot) && (mSlotPinNo == position.mSlotPinNo);
      }
      else
        return false;
    }
    /// <summary>
    /// Calculates the hash code.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
      return unchecked((int)(mSlot * 397u) ^ (int)mSlotPinNo);
    }

    /// <summary>
    /// Returns a string that uniquely identifies the position.
    /// </summary>
    /// <returns>Unique identifier.</returns>
    public string GetId()
    {
      // Invariant of the format: the string constructor splits on ';' and expects exactly these
      // three parts in this order.
      return mSlot.ToString() + ";" + mSlotPinNo.ToString() + ";" + portType.ToString();
    }
  }
}
