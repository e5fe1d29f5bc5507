namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>A hardware object as the frame's tasks see it: its properties as frame data nodes, and a
    /// mark that its firmware is older than its plugin requires (it then needs an update).</summary>
    [System.CLSCompliant(false)]
    public interface IFrameHardwareObject : HWSystem.IHardwareObject
    {
        new INode Properties { get; }

        void SetOldFirmware();
    }
}
