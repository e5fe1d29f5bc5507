using System.Diagnostics.CodeAnalysis;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Delegate type that modifies a input value.
  /// </summary>
  /// <typeparam name="InputType">Type of the value before the conversion.</typeparam>
  /// <typeparam name="OutputType">Type of the value after the conversion.</typeparam>
  /// <param name="input">Input object.</param>
  /// <param name="output">Output object.</param>
  /// <param name="actualValue">Current consistent value.</param>
  [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference",
      Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
  public delegate void ModifyMethod<InputType, OutputType> (InputType input, ref OutputType output,
      IConsistentValue actualValue);
  /// <summary>
  /// Detailed values what owner corresponds with the core parameter.
  /// </summary>
  public enum ParameterOwner
  {
    /// <summary>
    /// The parameter is permitted to use in the whole module and in all channels.
    /// </summary>
    Module,
    /// <summary>
    /// The parameter is especially permitted to use in the indicated channel.
    /// </summary>
    Channels
  };

  /// <summary>
  /// Storage form of a core value: its user-side type and the byte or byte-array form it takes in
  /// hardware memory. The numeric codes are explicit, so existing entries must keep their values.
  /// </summary>
  public enum ConsistentCoreValueType
  {
    /// <summary>
    /// Unspecified/general value type
    /// </summary>
    None = 0,
    /// <summary>
    /// Integer object represented by a byte value.
    /// </summary>
    CoreValueInt32ToByte = 1,
    /// <summary>
    /// Integer object (as an one-dimensional array) represented by a byte array.
    /// </summary>
    CoreValueInt32ToByteArray = 2,
    /// <summary>
    /// Integer object (as an multi-dimensional array) represented by a byte array.
    /// </summary>
    CoreValueInt32ArrayToByteArray = 3,
    /// <summary>
    /// Double object represented by a byte value.
    /// </summary>
    CoreValueDoubleToByte = 4,
    /// <summary>
    /// Double object represented by a byte value.
    /// </summary>
    CoreValueDoubleToByteArray = 5,
    /// <summary>
    /// Double object (as an multi-dimensional array) represented by a byte value.
    /// </summary>
    CoreValueDoubleArrayToByteArray = 6,
    /// <summary>
    /// String object represented by a byte array.
    /// </summary>
    CoreValueStringToByte = 7,
    /// <summary>
    /// String object (as an one-dimensional array) represented by a byte array.
    /// </summary>
    CoreValueStringToByteArray = 8,
    /// <summary>
    /// String object (as an multi-dimensional array) represented by a byte array.
    /// </summary>
    CoreValueStringArrayToByteArray = 9,
    /// <summary>
    /// Object represented by a long value or an unsigned integer value.
    /// </summary>
    CoreValueUInt64ToByte = 10,
    /// <summary>
    /// Object represented by a long value or an unsigned integer value as an array.
    /// </summary>
    CoreValueUInt64ToByteArray = 11,
    /// <summary>
    /// Object represented by a multi-dimensional long array or a multi-
    /// dimensional unsigned integer value.
    /// </summary>
    CoreValueUInt64ArrayToByteArray = 12,
    /// <summary>
    /// Object represented by a simple Boolean value.
    /// </summary>
    CoreValueBoolToByte = 13,
    /// <summary>
    /// Object represented by a Boolean array or a multi-dimensional Boolean value.
    /// </summary>
    CoreValueBoolArrayToByteArray = 14
  }
  /// <summary>
  /// The interface <see cref="IConsistentCoreValue{UserType, HardwareType}"/> defines the
  /// special consistent core values which are needed for the communication with a rapid
  /// prototyping system.
  /// </summary>
  /// <typeparam name="UserType">The type of the source value. The source value has to 
  /// correspond with the meaning of the core type.</typeparam>
  /// <typeparam name="HardwareType">The type of the corresponding binary value. 
  /// <see cref="ModifyMethod{InputType, OutputType}"/>.
  /// The value is represented by a byte value or byte array value.</typeparam>
  public interface IConsistentCoreValue<UserType, HardwareType> : IConsistentValue, ICoreMemoryAllocation, ICoreParameterInformation
  {
    /// <summary>
    /// <see cref="ModifyMethod{InputType, OutputType}"/>.
    /// </summary>
    ModifyMethod<UserType, HardwareType> PackModifier { get; }
    /// <summary>
    /// <see cref="ModifyMethod{InputType, OutputType}"/>.
    /// </summary>
    ModifyMethod<HardwareType, UserType> TidyModifier { get; }
  }
  /// <summary>
  /// Specialized version of a soft parameter, specially designed for the use in the hardware system.
  /// </summary>
  public interface ICoreValue 
  {
    /// <summary>
    /// This method forces the internal consistent core value to the declared new value.
    /// </summary>
    /// <typeparam name="ValueType">Storage type.</typeparam>
    /// <param name="newValue">New overwrite value.</param>
    void ForceValue<ValueType>(ValueType newValue);
    /// <summary>
    /// This method forces the internal readonly flag of the core value.
    /// (If it is true the implementor should edit this value and rebuild the working data for updating purposes.)
    /// </summary>
    /// <param name="flag"></param>
    void ForceReadOnlyFlag(bool flag);
    /// <summary>
    /// This method forces the internal name of the core parameter to the declared value.
    /// </summary>
    /// <param name="name">New name overwrite value.</param>
    void ForceName(string name);
  }
  /// <summary>
  /// This interface is used to identify specific memory information about an IConsistentCoreValue object.
  /// </summary>
  public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
  {
    /// <summary>
    /// Information about the fixed position in the specific memory block. 
    /// </summary>
    RapidProMemoryBlockLocation Location { get; set; }
    /// <summary>
    /// Memory block index.
    /// </summary>
    uint CellBatch { get; set; }
    /// <summary>
    /// Duplicates the current instance. <b>Warning:</b> This is a overwritting of the IConsistentValue's
    /// Duplicates() method to return the specialized type of the IConsistentCoreValue instance.
    /// </summary>
    /// <returns>Duplicated IConsistentCoreValue instance.</returns>
    new ICoreMemoryAllocation Duplicate();
    /// <summary>
    /// This method creates a clone of the current object and adds it to its relative placed index in 
    /// the node list of its parent node.
    /// </summary>
    /// <param name="relativePlacement">The relative index is the position at the current actual index.</param>
    /// <returns>Returns a clone of the current object.</returns>
    new ICoreMemoryAllocation Duplicate(int relativePlacement);
    /// <summary>
    /// This method returns a copy of the current ConsistentCoreValue object besides the parent relation.
    /// </summary>
    /// <returns>A copy of the current ConsistentCoreValue besides the parent relation.</returns>
    new ICoreMemoryAllocation ShallowCopy();
  }
  /// <summary>
  /// Interface specifies value type information.
  /// </summary>
  public interface ICoreParameterInformation
  {
    /// <summary>
    /// Type of the soft parameter.
    /// </summary>
    ConsistentCoreValueType ValueType { get; }
  }
}
