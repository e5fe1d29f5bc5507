namespace torneTec.HostCoreServer.HWSystem
{
    using System;

    /// <summary>
    /// Defines an attribute that can be assigned to plugins and that the HWSystem interprets as a marker stating that configuration (type/unit config) is dependent on the used toplogy
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationDependsOnTopology : Attribute
    {
    }
}
