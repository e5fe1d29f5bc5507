using System;
using System.Diagnostics.CodeAnalysis;
using torneTec.HostCoreServer.Helpers;

namespace torneTec.HostCoreServer.HWSystem.Plugin
    {
    /// <summary>
    /// Signature of a method to convert values.
    /// One method to convert the consistent value to the corresponding value (e.g. of a communication API) and one method to convert in the other direction.
    /// Method to convert user values to hardware memory (binary values).
    /// </summary>
    /// <typeparam name="InputType">Type of the input value.</typeparam>
    /// <typeparam name="OutputType">Type of the output value.</typeparam>
    /// <param name="input">Input value that has to be converted.</param>
    /// <param name="output">Ouput parameter that will hold the converted value.</param>
    /// <param name="actualValue">Actual value object that will be modified.</param>
    [SuppressMessage("Microsoft.Design", 
        "CA1045:DoNotPassTypesByReference", 
        Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
    public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output, IConsistentValue actualValue);

    /// <summary>
    /// The types of consistent parameters.
    /// </summary>
    public enum ConsistentCoreValueType
    {
        /// <summary>
        /// This is not a defined value.
        /// </summary>
        None,
        /// <summary>
        /// 32 bit integer to byte conversion.
        /// </summary>
        CoreValueInt32ToByte,
        /// <summary>
        /// 32 bit integer to byte array conversion.
        /// </summary>
        CoreValueInt32ToByteArray,
        /// <summary>
        /// 32 bit integer array to byte array conversion.
        /// </summary>
        CoreValueInt32ArrayToByteArray,
        /// <summary>
        /// 64 bit float to byte conversion.
        /// </summary>
        CoreValueDoubleToByte,
        /// <summary>
        /// 64 bit float to byte array conversion.
        /// </summary>
        CoreValueDoubleToByteArray,
        /// <summary>
        /// 64 bit float array to byte array conversion.
        /// </summary>
        CoreValueDoubleArrayToByteArray,
        /// <summary>
        /// String to byte conversion.
        /// </summary>
        CoreValueStringToByte,
        /// <summary>
        /// String to byte array conversion.
        /// </summary>
        CoreValueStringToByteArray,
        /// <summary>
        /// String array to byte array conversion.
        /// </summary>
        CoreValueStringArrayToByteArray,
        /// <summary>
        /// 64 bit unsigned integer parameter to byte array.
        /// </summary>
        CoreValueUInt64ToByte,
        /// <summary>
        /// 64 bit unsigned integer parameter to byte array.
        /// </summary>
        CoreValueUInt64ToByteArray,
        /// <summary>
        /// 64 bit unsigned integer array parameter to byte array.
        /// </summary>
        CoreValueUInt64ArrayToByteArray,
        /// <summary>
        /// Boolean parameter to byte array.
        /// </summary>
        CoreValueBoolToByte,
        /// <summary>
        /// Boolean array parameter to byte array.
        /// </summary>
        CoreValueBoolArrayToByteArray
    }

    /// <summary>
    /// Everything that is required to define all interfaces for handling core information and conversion.
    /// Or: Data and behavior define a consistent core value. (pure virtual class)
    /// </summary>
    /// <typeparam name="UserType">Type of the corresponding user values.</typeparam>
    /// <typeparam name="HardwareType">Type of the corresponding hardware values.</typeparam>
    public interface IConsistentCoreValue<UserType, HardwareType> : IConsistentValue, ICoreMemoryAllocation, ICoreParameterInformation
    {
        /// <summary>
        /// Gets the method that will be used to convert a value of the assigned consistent value into a corresponding hardware value.
        /// </summary>
        ModifyMethod<UserType, HardwareType> PackModifier { get; }

        /// <summary>
        /// Gets the method that will be used to convert a value of the hardware into a corresponding value of the consistent value.
        /// </summary>
        ModifyMethod<HardwareType, UserType> TidyModifier { get; }
    }

    /// <summary>
    /// Provides the interface that is required for consistent values that are stored in a map instead of directly in the memory.
    /// This is required since additional information is needed in the torneTec.HostCoreServer.WSys.Dynamic.Module.PluginComOps class.
    /// </summary>
    /// <remarks>
	  /// Style: Boolean that defines if Style or Channel is true if the value is relevant for all style values.<br/>
	  /// Channel: Boolean that defines if the value is channel specific.<br/>
    /// </remarks>
    public interface IConsistentMapEntry : IConsistentValue
    {
        /// <summary>
        /// Gets the channel parameter.
        /// </summary>
        string Channel { get; }

        /// <summary>
        /// Gets the style parameter value.
        /// </summary>
        string Style { get; }

        /// <summary>
        /// Gets a value indicating wether the value can be generated (and hence accessed through the Dynamic.Module API) without a target connection.
        /// </summary>
        bool AutoGenerate { get; }
    }

    /// <summary>
    /// Provides the interface required by the torneTec.HostCoreServer.WSys.Dynamic.Module.PluginComOps class to access the hardware memory
    /// addresses of a single consistent core value.
    /// </summary>
    /// <remarks>
	  /// A ConsistentCoreValue can have up to six physical hardware parameter (i.e. memory locations):
	  ///							Reading						  Writing
	  ///	----------------------------------------------------------------------------------
	  /// The main memory				Location.Offset				WriteLocation.Offset
	  /// The direct I/O memory	(FixedLocation.Offset)		FixedWriteLocation.Offset
	  ///	The queued I/O memory	(QueuedLocation.Offset)		QueuedWriteLocation.Offset
	  ///	----------------------------------------------------------------------------------
    ///
	  /// The interface additonally has the counterparts *BufferSize and *CellBatch that define how many bytes are consumed for
    /// a location. Hence *BufferSize = 8 for a conistent int32 value that may support reading and writing but will be cut to
    /// a byte value on the target could have the following values:
	  /// Location.BufferSize = 4 and WriteLocation.BufferSize = 1
	  /// QueuedLocation and QueuedWriteLocation could be nullptrs while FixedLocation and FixedWriteLocation are set correspondingly.
  	/// </remarks>
    public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
    {
        /// <summary>
        /// Gets or sets the main memory location for this value.
        /// </summary>
        RapidProMemoryBlockLocation Location { get; set; }

        /// <summary>
        /// Gets or sets impact of the consistent value on cell batch for CurrentValues or config parameters block. 
        /// </summary>
        /// 1:1 mapping between the consistent value and the corresponding hardware memory value has the value one. 8 Consistent (boolean) values can be converted to one hardware byte by packing/tidying them -> cell batch = 8
        uint CellBatch { get; set; }

        /// <summary>
        /// Duplicates the object with same memory location.
        /// </summary>
        /// <returns>A duplicated object with same memory location.</returns>
        ICoreMemoryAllocation Duplicate();

        /// <summary>
        /// Duplicates the object with different memory location.
        /// </summary>
        /// <param name="relativePlacement">The relative placement.</param>
        /// <returns>A duplicated object with different memory location</returns>
        ICoreMemoryAllocation Duplicate(int relativePlacement);

        /// <summary>
        /// Duplicates the object for new memory placement.
        /// </summary>
        /// <returns>A duplicated object with new memory placement.</returns>
        ICoreMemoryAllocation ShallowCopy();
    }

    /// <summary>
    /// Provide access to the type of the underlying core value. This is required since we can not cast back into genercis.
    /// </summary>
    public interface ICoreParameterInformation
    {
        /// <summary>
        /// Gets the type of the underlying core value.
        /// </summary>
        ConsistentCoreValueType ValueType { get; }
    }

    #region Interfaces used in the implementation but not defined by torneTec DS3312 Plugin Implementation Guide 2.0
    /// <summary>
    /// This is not a defined interface in LLD DS3312 Plugin Implementation Guide 2.0
    /// </summary>
    public interface ICoreValue
    {
        /// <summary>
        /// These members set the value, read-only flag, or name directly. "Force" suggests they
        /// bypass the normal change path.
        /// </summary>
        void ForceValue<ValueType>(ValueType newValue);

        void ForceReadOnlyFlag(bool flag);

        void ForceName(string name);
    }
    #endregion

}
