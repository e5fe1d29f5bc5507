using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace torneTec.HostCoreServer
{
    public static partial class AssemblyLoader
    {
        /// <summary>
        /// Creates one object of every public, non-abstract type implementing <typeparamref name="T"/>
        /// in the assembly <paramref name="assemblyName"/> (looked up in <paramref name="directory"/>,
        /// null: the base directory, then by name), each with the given constructor parameters.
        /// Null when the assembly cannot be loaded.
        /// </summary>
        public static IList<T> CreateObjectsFromAssembly<T>(string assemblyName, string directory, params object[] constructorParams)
        {
            Assembly assembly;
            try
            {
                string path = directory == null ? null : Path.Combine(directory, assemblyName + ".dll");
                assembly = path != null && File.Exists(path) ? Assembly.LoadFrom(path) : LoadAssembly(assemblyName);
            }
            catch (Exception)
            {
                return null;
            }

            var objects = new List<T>();
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsPublic && !type.IsAbstract && typeof(T).IsAssignableFrom(type))
                {
                    objects.Add((T)Activator.CreateInstance(type, constructorParams));
                }
            }
            return objects;
        }
    }
}

namespace Dds.Api.Assemblies
{
    /// <summary>The assembly loader under the name the inventory reader imports; it is the core's <see cref="torneTec.HostCoreServer.AssemblyLoader"/>.</summary>
    public static class AssemblyLoader
    {
        public static T CreateObject<T>(string typeName, params object[] constructorParams)
        {
            return torneTec.HostCoreServer.AssemblyLoader.CreateObject<T>(typeName, constructorParams);
        }
    }
}
