using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
	/// <summary>
	/// Provides the stringified type of a core parameter.
	/// </summary>
	public interface ICoreParameterInformation
	{
		/// <summary>
		/// The type used to resolve the pack and tidy routines.
		/// </summary>
		ConsistentCoreValueType ValueType { get; }
	}

	/// <summary>
	/// A core value with its memory allocation and its modifiers
	/// between user and hardware representation.
	/// </summary>
	/// <typeparam name="UserType">
	/// The type of the value as visible to the user.
	/// </typeparam>
	/// <typeparam name="HardwareType">
	/// The type of the value as stored on the module.
	/// </typeparam>
	public interface IConsistentCoreValue<UserType, HardwareType> : IConsistentValue, IConsistentElement, ICoreMemoryAllocation, ICoreParameterInformation
	{
		/// <summary>
		/// Converts the value from user to module.
		/// </summary>
		ModifyMethod<UserType, HardwareType> PackModifier { get; }

		/// <summary>
		/// Converts the value from module to user.
		/// </summary>
		ModifyMethod<HardwareType, UserType> TidyModifier { get; }
	}

	/// <summary>
	/// A value giving access to the inversion of a signal.
	/// </summary>
	public interface IConsistentSignalInversionAccess : IConsistentValue, IConsistentElement
	{
		/// <summary>
		/// The slot of the signal.
		/// </summary>
		uint Slot { get; }

		/// <summary>
		/// The pin number of the signal within the slot.
		/// </summary>
		uint SlotPinNumber { get; }
	}
}
