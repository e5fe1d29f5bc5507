using System;

namespace torneTec.HostCoreServer.DataModelFactory
{
    /// <summary>Marks the constructor the data-model factory calls to build an object from its stored values.</summary>
    [AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class DataModelFactoryConstructorAttribute : Attribute
    {
    }
}
