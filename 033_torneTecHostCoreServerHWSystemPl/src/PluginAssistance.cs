using System;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
	/// <summary>
	/// This enum lists the supported column referenced string objects.
	/// The strings could be used in configuration- or measurement data
	/// files.
	/// </summary>
	/// <p><table width="600"><tr valign="top">
	/// <td width="250"> <b>Enumerator</b> </td>
	/// <td width="50"> </td>
	/// <td width="300"> <b>Description</b></td>
	/// <td width="200"><b>Recommended File format</b></td>
	/// </tr>
	/// <tr valign="top">
	/// <td width="250"><code>HWT</code> </td>
	/// <td width="50">0</td>
	/// <td width="300">Module block type. (e.g., "DS5203")</td>
	/// <td width="200"><em>Mapping File</em></td>
	/// </tr>
	/// <tr valign="top">
	/// <td width="250"><code>Name</code> </td>
	/// <td width="50">1</td>
	/// <td width="300">Channel Name.</td>
	/// <td width="200"><em>Mapping File,<br/>Description File</em></td>
	/// </tr>
	/// <tr valign="top">
	/// <td width="250"><code>Desc</code> </td>
	/// <td width="50">2</td>
	/// <td width="300">Channel Description. If not provided, an empty string is used
	///     in the Mapping File.</td>
	/// <td width="200"><em>Mapping File</em></td>
	/// </tr>
	/// </table></p>
	public enum PluginStringLabel
	{
		/// <summary>
		/// The ModuleBlock Type: e.g., "DS5203". 
		/// </summary>
		HWT = 0,
		/// <summary>
		/// The Channel Name.
		/// <p/>
		/// Please be aware that only SIGNAL channel names
		/// de/increments numbers (in this particular case by two).
		/// Additional channels must not cause changes at name parameters.
		/// <p/>
		/// Note, that only the Module Block Position is specified.
		/// Regarding the SignalInfo the System Port Position needs to be added,
		/// in order to uniquely identify a signal.
		/// </summary>
		Name,
		/// <summary>
		/// A Channel Description.
		/// <p/>
		/// Note, that only the Module Block Position is specified.
		/// Regarding the SignalInfo the System Port Position needs to be added,
		/// in order to uniquely identify a signal.
		/// </summary>
		Desc
    }

	/// <summary>
	/// Direction or kind of a signal: digital in, digital out or analog.
	/// </summary>
	public enum PluginSignalSense
    {
		DigIn,
		DigOut,
		Analog
	}

	/// <summary>
	/// This enum lists the accessibility of core parameters,
	/// as visible within the HostCoreServer.
	/// </summary>
	/// <p><table width="800"><tr valign="top">
	/// <td width="250"> <b>Enumerator</b> </td>
	/// <td width="50"> </td>
	/// <td width="500"> <b>Description</b></td>
	/// </tr>
	/// <tr valign="top">
	/// <td width="250"><code>Readable</code> </td>
	/// <td width="50">0</td>
	/// <td width="500">Parameter is readable by a HCS user.</td>
	/// </tr>
	/// <tr valign="top">
	/// <td width="250"><code>ReadWritable</code> </td>
	/// <td width="50">1</td>
	/// <td width="500">Parameter is readable and writeable by a HCS user.</td>
	/// </tr>
	/// </table></p>
    public enum ParameterAccessibility
    {
		/// <summary>
		/// Indicates a readable parameter.
		/// </summary>
		Readable,

		/// <summary>
		/// Indicates a writeable and readable parameter.
		/// </summary>
		ReadWritable
	}

	/// <summary>
	/// Tells whether a parameter belongs to the module as a whole or to its channels.
	/// </summary>
	public enum ParameterOwner
	{
		Module,
		Channels
    }

	/// <summary>
	/// Configuration has the explicit value 0; InOutCircuit follows as 1.
	/// </summary>
	public enum FileType
	{
		Configuration = 0,
		InOutCircuit
	}

	/// <summary>
	/// Defines the stringified type of a RapidPro value.
	/// </summary>
	/// <remarks>
	/// Stringified types are used within the pack and
	/// tidy routines inside the plugin part of the module
	/// block in order to resolve the stringified type to
	/// an actual type.
	/// </remarks>
	public enum ConsistentCoreValueType
    {
		/// <summary>
		/// Default value specifying no type.
		/// </summary>
		None = 0,

		/// <summary>
		/// Used to specify Int32 values to be packed from the
		/// Int32 value to a single byte of memory.
		/// </summary>
		CoreValueInt32ToByte,

		/// <summary>
		/// Used to specify Int32 values to be packed from the
		/// Int32 value to a selected amount of memory.
		/// </summary>
		CoreValueInt32ToByteArray,

		/// <summary>
		/// Used to specify an array of Int32 values to be packed from the
		/// Int32 values to a selected amount of memory.
		/// </summary>
		CoreValueInt32ArrayToByteArray,

		/// <summary>
		/// Used to specify double values to be packed from the
		/// double value to a single byte of memory.
		/// </summary>
		CoreValueDoubleToByte,

		/// <summary>
		/// Used to specify double values to be packed from the
		/// double value to a selected amount of memory.
		/// </summary>
		CoreValueDoubleToByteArray,

		/// <summary>
		/// Used to specify an array of double values to be packed from the
		/// double values to a selected amount of memory.
		/// </summary>
		CoreValueDoubleArrayToByteArray,

		/// <summary>
		/// Used to specify string values to be packed from the
		/// string value to a single byte of memory.
		/// </summary>
		CoreValueStringToByte,

		/// <summary>
		/// Used to specify string values to be packed from the
		/// string value to a selected amount of memory.
		/// </summary>
		CoreValueStringToByteArray,

		/// <summary>
		/// Used to specify an array of string values to be packed from the
		/// string values to a selected amount of memory.
		/// </summary>
		CoreValueStringArrayToByteArray,

		/// <summary>
		/// Used to specify UInt64 values to be packed from the
		/// UInt64 value to a single byte of memory.
		/// </summary>
		CoreValueUInt64ToByte,

		/// <summary>
		/// Used to specify UInt64 values to be packed from the
		/// UInt64 value to a selected amount of memory.
		/// </summary>
		CoreValueUInt64ToByteArray,

		/// <summary>
		/// Used to specify an array of UInt64 values to be packed from the
		/// UInt64 values to a selected amount of memory.
		/// </summary>
		CoreValueUInt64ArrayToByteArray,

		/// <summary>
		/// Used to specify bool values to be packed from the
		/// bool value to a single byte of memory.
		/// </summary>
		CoreValueBoolToByte,

		/// <summary>
		/// Used to specify an array of bool values to be packed from the
		/// bool values to a selected amount of memory.
		/// </summary>
		CoreValueBoolArrayToByteArray
	}
    
	/// <summary>
	/// The prototype for user defined range update methods.
	/// </summary>
	/// <param name="parameter">
	/// The parameter within your configuration which range depends
	/// on a user defined trigger condition.
	/// In this place the parameter is either a location parameter as CAN,
	/// MOST or an additional parameter as Output Voltage Range.
	/// </param>
	/// <param name="workingParameter">
	/// The working parameter of your configuration which range depends
	/// on a user defined trigger condition.
	/// In this place the parameter is either a location parameter as CAN,
	/// MOST or an additional parameter as Output Voltage Range.
	/// </param>
	/// <param name="newRange">
	/// The new range of valid assuments for any of other parameters as the
	/// Output Voltage Range.
	/// </param>
	/// <param name="dependencies">
	/// The array depends on the parameter which was passed. For instance,
	/// the location parameters do not have any further dependencies
	/// thus the array is empty for these ranges.
	/// </param>
	public delegate void RangeUpdateMethod(
		IConsistentValue parameter, IWorkingValue workingParameter,
		IRange newRange, object[] dependencies);

}
