using System;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>The task runs only while the hardware is online.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OnlineAttribute : Attribute
    {
    }

    /// <summary>The task runs again in every monitoring cycle.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CyclicAttribute : Attribute
    {
    }
}
