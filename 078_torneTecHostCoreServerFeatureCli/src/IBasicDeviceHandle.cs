using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IBasicDeviceHandle interface class provides basic characteristics of a device to which 
    /// the host can connect. Devices can be of type DevelopmentSystem (torneTec Scalexio, Desktop Systems) 
    /// or InterfaceBox (VEOS license). Generally, you do not have to deal with IBasicDeviceHandle because 
    /// it is a base interface for devices. Instead use the IHimDeviceHandle derived from it. 
    /// </summary>
    public interface IBasicDeviceHandle : IDisposable
    {
        /// <summary>
        /// Unique ID of a device in the VEOS network.
        /// </summary>
        /// <remarks>It does not relate to any physical hardware property.</remarks>
        uint DsNumber { get; }

        /// <summary>
        /// The unique serial number of the device.
        /// </summary>
        uint SerialNumber { get; }

        /// <summary>
        /// Additional data of the hardware a programmer has to know to create a connection to it.
        /// </summary>
        /// <remarks>This data is used when creating the underlying physical connection to a device.</remarks>
        IBasicDeviceLinkInfo LinkInfo { get; }

        /// <summary>
        /// Process the device is registered for.
        /// </summary>
        object Owner { get; }

        /// <summary>
        /// Raised, if the underlying system is not accessible.
        /// </summary>
        /// <remarks>It usually happens, if the physical connection is not working.</remarks>
        event EventHandler OnSystemInaccessible;

        /// <summary>
        /// Raised, if the underlying system is not accessible.
        /// </summary>
        /// <remarks>It usually happens, if the physical connection is not working.</remarks>
        event EventHandler OnSystemInvisible;

        /// <summary>
        /// The device that is connected.
        /// </summary>
        object Device { get; set; }

        /// <summary>
        /// True, if device can be accessed.
        /// </summary>
        bool Accessible { get; }

    }
}
