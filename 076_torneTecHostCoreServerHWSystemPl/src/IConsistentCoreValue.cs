namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Plugin specific interface for parameters which are used as core values
    /// </summary>
    /// <typeparam name="UserType">The data type as exposed to the user.</typeparam>
    /// <typeparam name="HardwareType">The hardware data type.</typeparam>
    public interface IConsistentCoreValue<UserType, HardwareType> :
        IConsistentValue, ICoreMemoryAllocation, ICoreParameterInformation
    {
        /// <summary>
        /// Gets the pack modifier method which converts a user type into a byte array for the target.
        /// </summary>
        ModifyMethod<UserType, HardwareType> PackModifier { get; }

        /// <summary>
        /// Gets the tide modifier method which converts a hardware byte array into a user type.
        /// </summary>
        ModifyMethod<HardwareType, UserType> TidyModifier { get; }
    }
}
