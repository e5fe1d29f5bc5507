namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// An I/O port of the host through which a device is reached (see
    /// <see cref="LowLevelAccess.IHimHWCommunication.CreateDeviceHandle(uint, IHostIOPort)"/>).
    /// </summary>
    public interface IHostIOPort
    {
    }
}
