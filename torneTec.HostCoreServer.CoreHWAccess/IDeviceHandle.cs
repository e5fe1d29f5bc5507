namespace torneTec.HostCoreServer
{
    /// <summary>The handle of one hardware device found by a hardware access module.</summary>
    public interface IDeviceHandle
    {
    }
}
