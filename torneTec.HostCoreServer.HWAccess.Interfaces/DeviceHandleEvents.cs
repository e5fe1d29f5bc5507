using System;

namespace torneTec.HostCoreServer
{
    /// <summary>An information text a RapidPro device sent.</summary>
    [Serializable]
    public class RapidProInfoStringEventArgs : EventArgs
    {
        public RapidProInfoStringEventArgs(string info)
        {
            this.Info = info;
        }

        public string Info { get; private set; }
    }
}

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>The events of a device handle: diagnosis and info messages, processor state changes and removal.</summary>
    public interface IDeviceHandleEvents
    {
        event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage;

        event EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessage;

        event EventHandler OnProcessorStateChange;

        event EventHandler OnRemoveDevice;
    }

    /// <summary>How far the access to a device is restricted; HAR_ALL restricts all access.</summary>
    public enum HardwareAccessRestriction
    {
        HAR_ALL,
    }

    /// <summary>The device's answer to a restriction request (a device status code).</summary>
    public enum HardwareRestrictionResponse
    {
    }

    /// <summary>The kind of application loaded on a device.</summary>
    public enum ApplicationType
    {
    }
}
