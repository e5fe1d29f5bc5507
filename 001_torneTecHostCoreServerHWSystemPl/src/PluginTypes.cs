/*
 * Declares shared plugin parameter types: enums that classify value kinds, ownership,
 * accessibility, signal sense and labels, and interfaces for consistent values that carry memory
 * placement and conversion delegates. It also declares the delegate types those conversions and
 * range updates use. Only declarations appear here; implementers supply the behaviour.
 */
using System.Diagnostics.CodeAnalysis;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Reported through ICoreParameterInformation.ValueType. Each member names a source value type
    /// and whether it becomes a single byte or a byte array.
    /// </summary>
    public enum ConsistentCoreValueType
    {
        None,
        CoreValueInt32ToByte,
        CoreValueInt32ToByteArray,
        CoreValueInt32ArrayToByteArray,
        CoreValueDoubleToByte,
        CoreValueDoubleToByteArray,
        CoreValueDoubleArrayToByteArray,
        CoreValueStringToByte,
        CoreValueStringToByteArray,
        CoreValueStringArrayToByteArray,
        CoreValueUInt64ToByte,
        CoreValueUInt64ToByteArray,
        CoreValueUInt64ArrayToByteArray,
        CoreValueBoolToByte,
        CoreValueBoolArrayToByteArray
    }

    public enum FileType
    {
        Configuration,
        InOutCircuit
    }

    /// <summary>
    /// PackModifier turns UserType into HardwareType and TidyModifier does the reverse, as the
    /// ModifyMethod type arguments show.
    /// </summary>
    public interface IConsistentCoreValue<UserType, HardwareType> : IConsistentValue, IConsistentElement, ICoreMemoryAllocation, ICoreParameterInformation
    {
        ModifyMethod<UserType, HardwareType> PackModifier { get; }

        ModifyMethod<HardwareType, UserType> TidyModifier { get; }
    }

    public interface IConsistentMapEntry : IConsistentValue, IConsistentElement
    {
        string Channel { get; }

        string Style { get; }

        bool AutoGenerate { get; }
    }

    public interface IConsistentSignalInversionAccess : IConsistentValue, IConsistentElement
    {
        uint Slot { get; }

        uint SlotPinNumber { get; }
    }

    public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
    {
        RapidProMemoryBlockLocation Location { get; set; }

        uint CellBatch { get; set; }

        ICoreMemoryAllocation Duplicate();

        ICoreMemoryAllocation Duplicate(int relativePlacement);

        ICoreMemoryAllocation ShallowCopy();
    }

    public interface ICoreParameterInformation
    {
        ConsistentCoreValueType ValueType { get; }
    }

    public interface ICoreValue
    {
        void ForceValue<ValueType>(ValueType newValue);

        void ForceReadOnlyFlag(bool flag);

        void ForceName(string name);
    }

    /// <summary>
    /// The output is passed by ref so a conversion can either replace it or change an existing
    /// object in place; actualValue passes along the consistent value involved.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
    public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output, IConsistentValue actualValue);

    /// <summary>
    /// DS1651Plugin passes Readable when collecting memory from configuration or monitoring data,
    /// and ReadWritable when converting configuration into module memory.
    /// </summary>
    public enum ParameterAccessibility
    {
        Readable,
        ReadWritable
    }

    public enum ParameterOwner
    {
        Module,
        Channels
    }

    public enum PluginSignalSense
    {
        DigIn,
        DigOut,
        Analog
    }

    public enum PluginStringLabel
    {
        HWT,
        Name,
        Desc
    }

    public delegate void RangeUpdateMethod(IConsistentValue parameter, IWorkingValue workingParameter, IRange newRange, object[] dependencies);
}
