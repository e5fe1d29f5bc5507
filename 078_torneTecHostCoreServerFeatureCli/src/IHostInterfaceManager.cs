using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IHostInterfaceManager interface provides host specific services.
    /// </summary>
    public interface IHostInterfaceManager
    {
        /// <summary>
        /// Provides a snapshot containing device control descriptors of LAUNCHED devices. This snapshot has to be refreshed regularly by calling this function again to get the current set of accessible devices.
        /// </summary>
        /// <param name="filter">Filter which is applied to the systems in the network.</param>
        /// <returns>Devices that are accessible through VEOS Target Access.</returns>
        ICollection<HimDeviceInfo> GetDeviceInfoList(IHimFilter filter);

        /// <summary>
        /// Returns device info of one device based on the link info objekt.
        /// </summary>
        /// <param name="linkInfo">Link info object.</param>
        /// <returns>True, if link info were found.</returns>
        HimDeviceInfo GetDeviceInfo(IBasicDeviceLinkInfo linkInfo);

        /// <summary>
        /// It raises during program execution, if a new device is detected.
        /// </summary>
        event EventHandler<HimDeviceDetectedEventArgs> OnNewDeviceDetected;
    }
}
