using System;

namespace torneTec.Common.PropertyGrid
{
    /// <summary>
    /// Names the resource string that describes an enum value: its key, the resource base name and
    /// the assembly that holds the resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class LocalizableEnumDescriptionAttribute : Attribute
    {
        public LocalizableEnumDescriptionAttribute(string resourceKey, string resourceBaseName, string assemblyName)
        {
            ResourceKey = resourceKey;
            ResourceBaseName = resourceBaseName;
            AssemblyName = assemblyName;
        }

        public string ResourceKey { get; }

        public string ResourceBaseName { get; }

        public string AssemblyName { get; }
    }
}
