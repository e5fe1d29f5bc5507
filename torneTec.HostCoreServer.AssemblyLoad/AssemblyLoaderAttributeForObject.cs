using System;

namespace torneTec.HostCoreServer
{
    public static partial class AssemblyLoader
    {
        /// <summary>The attribute of type T on the object's class, or null.</summary>
        public static T GetAttributeForObject<T>(object obj) where T : Attribute
        {
            return AssemblyLoad.AssemblyLoader.GetAttributeForObject<T>(obj);
        }
    }
}
