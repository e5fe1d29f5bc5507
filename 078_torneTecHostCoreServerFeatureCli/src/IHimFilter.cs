using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Host Interface Manager (HIM) filter object.
    /// </summary>
    public interface IHimFilter : IEquatable<IHimFilter>, ICollection<IHimFilterParameter>, ICloneable
    {
        /// <summary>
        /// True, if the higher level type filters should be treated as inverted. Inverted filter can be used to create blacklists.
        /// </summary>
        /// <remarks>In case of inverted filters, the inverted global filter reflects the blacklist, the device types lists reflect the whitelists.</remarks>
        bool Inverted { get; set; }

        /// <summary>
        /// Enables the HIM filter.
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Name of the HIM filter.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Checks whether the device info data is accepted by the filter.
        /// </summary>
        /// <param name="deviceInfo">Device information about a device.</param>
        /// <returns></returns>
        bool MatchDeviceInfo(HimDeviceInfo deviceInfo);
    }
}
