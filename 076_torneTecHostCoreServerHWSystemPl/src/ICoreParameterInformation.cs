namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using System;

    /// <summary>
    /// Gets information about the implemented core value type.
    /// </summary>
    public interface ICoreParameterInformation
    {
        /// <summary>
        /// Gets a value indicating which core value is instantiated.
        /// </summary>
        ConsistentCoreValueType ValueType { get; }
    }
}
