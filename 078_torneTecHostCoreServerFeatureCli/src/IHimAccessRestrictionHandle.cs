using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Represents a single own access level for a calling process.
    /// Using Dispose or let it fall out from the scoping resets the access level.
    /// </summary>
    public interface IHimAccessRestrictionHandle : IDisposable
    {
        /// <summary>
        /// Reference to the HIM device the access restriction handle refers to.
        /// </summary>
        IHimDeviceHandle DeviceHandle { get; }

        /// <summary>
        /// Sets an own access level for the HIM device.
        /// </summary>
        /// <returns>True, if setting access level was successful.</returns>
        bool SetLevel(HimAccessRestrictionLevelCn restrictionLevel);

        /// <summary>
        /// Sets an own access level for the HIM device.
        /// </summary>
        /// <returns>True, if setting access level was successful.</returns>
        bool SetLevel(HimAccessRestrictionLevelAp restrictionLevel, uint applicationId);
    }
}
