namespace torneTec.HostCoreServer.HWSystem.Plugin
{
	#region using directives

	using System; 
	using System.ComponentModel;
	using System.Resources;

	using System.Diagnostics.CodeAnalysis;

	using torneTec.Common.MessageHandler;
	using torneTec.HostCoreServer;
	using torneTec.HostCoreServer.SystemConfiguration;
	
	using torneTec.HostCoreServer.HWSystem;

	#endregion using directives

	#region enum datatype definition

	/// <summary>
	/// Targetted parameter type, to describe how each parameter is
	/// belong to
	/// </summary>
	public enum ParameterOwner : int
	{
		/// <summary>
		/// the parameter is belongs to module
		/// </summary>
		Module = 0,
		/// <summary>
		/// the parameter is belongs to channels
		/// </summary>
		Channels = 1,
	}
	/// <summary>
	/// Signal sense definition of a HW board
	/// </summary>
	public enum PluginSignalSense : int
	{
		/// <summary>
		/// Digital input
		/// </summary>
		DigIn = 0,
		/// <summary>
		/// Digital output
		/// </summary>
		DigOut = 1,
		/// <summary>
		/// Analog signal
		/// </summary>
		Analog = 2
	}

	/// <summary>
	/// Plugin string label type
	/// </summary>
	public enum PluginStringLabel : int
	{
		/// <summary>
		/// HWT "HardWare Text"
		/// </summary>
		HWT = 0,
		/// <summary>
		/// Name of parameter
		/// </summary>
		Name = 1,
		/// <summary>
		/// User defined decription
		/// </summary>
		Desc = 2,
	}
	/// <summary>
	/// Members come in groups of three per source type: to a single byte, to a byte array, and from
	/// an array to a byte array. Bool has no plain byte-array form. The numeric values identify the
	/// packing type, so do not renumber them.
	/// </summary>
	public enum ConsistentCoreValueType : int
	{
		/// <summary>
		/// Traget value only
		/// </summary>
		None = 0,
		/// <summary>
		/// 32bits Integer
		/// </summary>
		CoreValueInt32ToByte = 1,
		/// <summary>
		/// The scalar is packed into several bytes.
		/// </summary>
		CoreValueInt32ToByteArray = 2,
		/// <summary>
		/// Each element of the array is packed in turn into one byte array.
		/// </summary>
		CoreValueInt32ArrayToByteArray = 3,

		/// <summary>
		/// 64bits Float
		/// </summary>
		CoreValueDoubleToByte = 4,
		/// <summary>
		/// Same pattern as the Int32 group, applied to doubles.
		/// </summary>
		CoreValueDoubleToByteArray = 5,
		CoreValueDoubleArrayToByteArray = 6,

		/// <summary>
		/// 8 bits string
		/// </summary>
		CoreValueStringToByte = 7,
		/// <summary>
		/// Same pattern as the Int32 group, applied to strings.
		/// </summary>
		CoreValueStringToByteArray = 8,
		CoreValueStringArrayToByteArray = 9,

		/// <summary>
		/// unsigned 64bits integer
		/// </summary>
		CoreValueUInt64ToByte = 10,
		/// <summary>
		/// Same pattern as the Int32 group, applied to unsigned 64-bit values.
		/// </summary>
		CoreValueUInt64ToByteArray = 11,
		CoreValueUInt64ArrayToByteArray = 12,

		/// <summary>
		/// Bool
		/// </summary>
		CoreValueBoolToByte = 13,
		/// <summary>
		/// Bool goes straight from an array to a byte array; there is no single-value byte-array
		/// member.
		/// </summary>
		CoreValueBoolArrayToByteArray = 14,
	}
	/// <summary>
	/// Accessibility of parameter control
	/// </summary>
	public enum ParameterAccessibility : int
	{
		/// <summary>
		/// Read-Only : Non settable
		/// </summary>
		Readable = 0,
		/// <summary>
		/// Read-Write : Can be modified
		/// </summary>
		ReadWritable = 1
	}

	/// <summary>
	/// Type id for Calibration FIle
	/// </summary>
	public enum FileType : int
	{
		/// <summary>
		/// Calibaration Values file like HwCfgs
		/// </summary>
		Configuration = 0,
		/// <summary>
		/// Quantisation In/Out file like IOQuant0
		/// </summary>
		InOutCircuit = 1
	}

	#endregion enum datatype definition

	#region Interface definition

	/// <summary>
	/// Interface for Core Value
	/// </summary>
	public interface IConsistentCoreValue<UserType, HardwareType> : IConsistentValue, ICoreMemoryAllocation, ICoreParameterInformation
	{
		/// <summary>
		/// Modifier for packing
		/// </summary>
		ModifyMethod<UserType, HardwareType> PackModifier { get;}

		/// <summary>
		/// Modifier for tidying
		/// </summary>
		ModifyMethod<HardwareType, UserType> TidyModifier { get;}
	}

	/// <summary>
	/// Interface for frame handling
	/// </summary>
	public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
	{
		/// <summary>
		/// Memory location
		/// </summary>
		RapidProMemoryBlockLocation Location { get; set; }

		/// <summary>
		/// Cell Batch
		/// </summary>
		uint CellBatch { get; set; }

		/// <summary>
		/// Returns a new allocation object rather than this same instance.
		/// </summary>
		ICoreMemoryAllocation Duplicate();

		/// <summary>
		/// relativePlacement is taken as an int offset, so it can be negative.
		/// </summary>
		ICoreMemoryAllocation Duplicate(int relativePlacement);

		/// <summary>
		/// A shallow copy, as opposed to the two Duplicate overloads.
		/// </summary>
		ICoreMemoryAllocation ShallowCopy();
	}

	/// <summary>
	/// Interface for core Value Type setting
	/// </summary>
	public interface ICoreParameterInformation
	{
		/// <summary>
		/// Parameter type for packing
		/// </summary>
		ConsistentCoreValueType ValueType { get; }
	}

	/// <summary>
	/// Core value PropertyBag base interface
	/// </summary>
	public interface ICoreValue
	{
		/// <summary>
		/// Force to set <code>value</code> into <code>Value</code> property in the class which implement this inteface
		/// </summary>
		/// <typeparam name="ValueType">Data type of <code>value</code></typeparam>
		/// <param name="newValue">The value which will be stored in <code>Value</code> property</param>
		void ForceValue<ValueType>(ValueType newValue);

		/// <summary>
		/// Force to set <code>flag</code> into <code>ReadOnly</code> property in the class which implement this inteface
		/// </summary>
		/// <param name="flag">The flag which will be stored in <code>ReadOnly</code> property</param>
		void ForceReadOnlyFlag(bool flag);

		/// <summary>
		/// Force to set <code>name</code> into <code>Name</code> property in the class which implement this inteface
		/// </summary>
		/// <param name="name">The string which will be stored in <code>Name</code> property</param>
		void ForceName(string name);
	}

	/// <summary>
	/// output is passed by ref so that one delegate shape can either assign a value type or modify
	/// a reference type in place. PackThermocoupleType and TidyThermocoupleType match this
	/// signature.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = " "
		+ "The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
		public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output,
		IConsistentValue actualValue);

	// Interface for Global StringTable
	public interface IConsistentMapEntry : IConsistentValue, IConsistentElement
	{
		/// <summary>
		/// Read-only members; entries are set up outside this interface.
		/// </summary>
		string Channel { get;}
		string Style { get;}
		bool AutoGenerate { get;}
	}

	// Interface for Signal Inversion access
	public interface IConsistentSignalInversionAccess : IConsistentValue, IConsistentElement
	{
		/// <summary>
		/// Slot and pin number together locate the inverted signal.
		/// </summary>
		uint Slot { get;}
		uint SlotPinNumber { get;}
	}

	#endregion Interface definition

	/// <summary>
	/// dependencies is an untyped array, so each handler must know the order and types the caller
	/// places in it.
	/// </summary>
	public delegate void RangeUpdateMethod(IConsistentValue parameter, IWorkingValue workingParameter, IRange newRange, object[] dependencies);
}
