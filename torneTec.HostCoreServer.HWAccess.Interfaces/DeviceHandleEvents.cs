using System;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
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
