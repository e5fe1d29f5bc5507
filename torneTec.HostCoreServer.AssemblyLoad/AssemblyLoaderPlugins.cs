using System;
using System.Reflection;

namespace torneTec.HostCoreServer.AssemblyLoad
{
    /// <summary>
    /// Loads the hardware-system plugins: a plugin is named by its assembly file
    /// (e.g. "torneTec.Hcs.HWSystem.Plugin.DS1672.dll" in the base directory) and holds one public
    /// class implementing the contract asked for.
    /// </summary>
    public static class AssemblyLoader
    {
        /// <summary>An object of the first public, non-abstract class of the plugin assembly implementing T
        /// (with a parameterless constructor); default(T) when the assembly or such a class is missing.</summary>
        public static T CreateObject<T>(string assemblyFileName)
        {
            try
            {
                Assembly assembly = torneTec.HostCoreServer.AssemblyLoader.LoadAssembly(assemblyFileName);
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsPublic && type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        return (T)Activator.CreateInstance(type);
                    }
                }
            }
            catch (Exception)
            {
                // a missing or unloadable plugin counts as not installed
            }

            return default(T);
        }

        /// <summary>The attribute of type T on the object's class, or null.</summary>
        public static T GetAttributeForObject<T>(object obj) where T : Attribute
        {
            return obj == null ? null : (T)Attribute.GetCustomAttribute(obj.GetType(), typeof(T), true);
        }
    }
}
