namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Interface for managing core values.
    /// </summary>
    /// <seealso cref="torneTec.HostCoreServer.HWSystem.Plugin.IConsistentCoreValue{UserType, HardwareType}"/>
    /// <seealso cref="torneTec.HostCoreServer.HWSystem.Plugin.IConsistentActionElement"/>
    public interface ICoreValue
    {
        /// <summary>
        /// Forces the specified value (change the parameter type accordingly, if necessary).
        /// </summary>
        /// <typeparam name="ValueType">The data type of the value.</typeparam>
        /// <param name="newValue">The new value.</param>
        /// <exception cref="System.ArgumentNullException">If no value is given.</exception>
        /// <exception cref="PluginException">When the given value cannot be processed.</exception>
        void ForceValue<ValueType>(ValueType newValue);

        /// <summary>
        /// Forces the value to be read only (or not).
        /// </summary>
        /// <param name="flag">if set to <c>true</c> the parameter will be declared readonly, otherwise it will be changeable.</param>
        void ForceReadOnlyFlag(bool flag);

        /// <summary>
        /// Forces the name.
        /// </summary>
        /// <param name="name">The new name of the parameter.</param>
        void ForceName(string name);
    }
}
