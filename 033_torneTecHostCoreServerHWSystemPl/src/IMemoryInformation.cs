using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
	/// <summary>
	/// The prototype of RapidPro core memory relevant
	/// information.
	/// </summary>
	public interface ICoreMemoryAllocation: IConsistentElement, IConsistentValue
	{
		/// <summary>
		/// Defines the memory address within the RapidPro memory.
		/// </summary>
		RapidProMemoryBlockLocation Location { get; set; }

		/// <summary>
		/// Defines available batches for this value.
		/// </summary>
		uint CellBatch { get; set; }

		/// <summary>
		/// Duplicates this instance of the ICoreMemoryInformation, resetting
		/// all relevant memory and variant informations.
		/// </summary>
		/// <returns>
		/// A clone of this instance.
		/// </returns>
		ICoreMemoryAllocation Duplicate();

		/// <summary>
		/// Duplicates this instance of the ICoreMemoryInformation, resetting
		/// all relevant memory and variant informations.
		/// </summary>
		/// <param name="relativePlacement">
		/// Target for relativeplacement.
		/// </param>
		/// <returns>
		/// A clone of this instance.
		/// </returns>
		ICoreMemoryAllocation Duplicate(int relativePlacement);

		/// <summary>
		/// Duplicates this instance of the ICoreMemoryInformation.
		/// </summary>
		/// <returns>
		/// A clone of this instance (listed under parent nodes).
		/// </returns>
		ICoreMemoryAllocation ShallowCopy();
		}

	/// <summary>
	/// Provides methods to explicitly enforce a particular value.
	/// </summary>
	public interface ICoreValue
	{
		/// <summary>
		/// Sets the value or the value of all children.
		/// </summary>
		/// <typeparam name="ValueType">
		/// The primitve type of the parameter which has to be forced.
		/// </typeparam>
		/// <param name="newValue">
		/// The new value to be set.
		/// </param>
		void ForceValue<ValueType>(ValueType newValue);

		/// <summary>
		/// Sets the parameter or group to readonly.
		/// </summary>
		/// <param name="flag">
		/// The flag indicating whether the parameter/group should be
		/// readonly (true) or readwrite (false).
		/// </param>
		void ForceReadOnlyFlag(bool flag);

		/// <summary>
		/// Sets the name for this node.
		/// </summary>
		/// <param name="name">
		/// The new name for this node.
		/// </param>
		void ForceName(string name);
	}

	/// <summary>
	/// Function pointer to modifier functions in order to handover target parameters
	/// between Host Core Server and RapidPro.
	/// </summary>
	/// <typeparam name="InputType">
	/// The input parameter type. According to the definition given here
	/// the parameter is passed per value. If the desired input type requires
	/// parameter transmission by reference, the input type should be defined
	/// as IEnumerable[inputtype].
	/// </typeparam>
	/// <typeparam name="OutputType">
	/// The output parameter type. According to the definition given here
	/// the parameter is passed per reference. This is due to the
	/// reason that the callers prohibit the explicit assignement of
	/// the internal object representation in here.
	/// </typeparam>
	/// <param name="actualValue">The actual value 
	/// whereby this modifier may gather addiational information. So far
	/// this could introduce addiational state dependency. Use carfully!</param>
	/// <param name="input">Object which is going to be modified.</param>
	/// <param name="output">byte[] Output value. Will be used by caller of  modifier.</param>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
	public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output, IConsistentValue actualValue);
}
