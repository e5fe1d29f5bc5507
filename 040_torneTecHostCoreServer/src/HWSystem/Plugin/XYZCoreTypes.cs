using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    #region static type definition
    /// <summary>
    /// Function to modify internal (raw) and external (core) data.
    /// Such a function shall not change the parameter itself.
    /// The ModifyMethod instance is normally attached to a value parameter to allow an
    /// on-the-fly conversion, when the parameter value is changed via host interfaces.
    /// </summary>
    /// <param name="input">The raw value of the core value parameter</param>         
    /// <param name="output">The output variable for the conversion in the core relevant format</param>
    /// <param name="actualValue">The actual core value itself. This information might be needed to get an actual
    /// value of a convert-on-the-fly parameter</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
    public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output, IConsistentValue actualValue);

    #endregion
    #region Enums

    /// <summary>
    /// Describes the ways a <see cref="IConsistentNode">parameter owner</see> parameter is used.
    /// </summary>
    public enum ParameterOwner
    {
        /// <summary>
        /// The parameter owner is a data model module
        /// </summary>
        Module,
        /// <summary>
        /// The parameter owner is a data model channel
        /// </summary>
        Channels
    }

    /// <summary>
    /// Type of configuration file
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// The file is a module configuration file
        /// </summary>
        Configuration,
        /// <summary>
        /// The file is an input/output circuit file
        /// </summary>
        InOutCircuit
    }
    /// <summary>
    /// Type of core value
    /// </summary>
    public enum ConsistentCoreValueType
    {
        /// <summary>
        /// Each member name gives the user-side type, followed by the hardware-side form: a single
        /// byte or a byte array.
        /// </summary>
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
    /// <summary>
    /// Core value read and write access
    /// </summary>
    public enum ParameterAccessibility
    {
        /// <summary>
        /// CumulateMemory filters by this value. Readable is used for monitoring reads and
        /// ReadWritable for writes to module memory.
        /// </summary>
        Readable,
        ReadWritable
    }

 


    #endregion Enums
}
