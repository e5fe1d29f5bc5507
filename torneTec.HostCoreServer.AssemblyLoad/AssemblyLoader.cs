using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// Creates objects by type name and assembly (file) name. The assembly is looked up in the
    /// application's base directory first, then by its name. The plain methods answer
    /// <c>default(T)</c> when the object cannot be created; the <c>Ex</c> methods throw.
    /// </summary>
    public static partial class AssemblyLoader
    {
        public static T CreateObjectFromAssembly<T>(string typeName, string assemblyName, params object[] constructorParams)
        {
            try
            {
                return CreateObjectFromAssemblyEx<T>(typeName, assemblyName, constructorParams);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static T CreateObjectFromAssemblyEx<T>(string typeName, string assemblyName, params object[] constructorParams)
        {
            Type type = LoadAssembly(assemblyName).GetType(typeName, true);
            return (T)Activator.CreateInstance(type, constructorParams);
        }

        /// <summary>Creates an object from a type name, qualified with its assembly or not.</summary>
        public static T CreateObject<T>(string typeName, params object[] constructorParams)
        {
            try
            {
                return CreateObjectEx<T>(typeName, constructorParams);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static T CreateObjectEx<T>(string typeName, params object[] constructorParams)
        {
            if (typeName == null)
            {
                // no type name: the first class of the base directory's assemblies that implements T
                foreach (Type type in TypesOfBaseDirectory())
                {
                    if (IsImplementation<T>(type))
                    {
                        return (T)Activator.CreateInstance(type, constructorParams);
                    }
                }
                throw new TypeLoadException("No class implements " + typeof(T).FullName);
            }
            string[] parts = typeName.Split(new[] { ',' }, 2);
            if (parts.Length > 1)
            {
                return CreateObjectFromAssemblyEx<T>(parts[0].Trim(), parts[1].Trim(), constructorParams);
            }
            return (T)Activator.CreateInstance(Type.GetType(typeName, true), constructorParams);
        }

        private static bool IsImplementation<T>(Type type)
        {
            try
            {
                return type.IsPublic && type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type);
            }
            catch (Exception)
            {
                // a type that cannot be loaded here is passed over
                return false;
            }
        }

        /// <summary>
        /// Creates one object of every public, non-abstract type implementing <typeparamref name="T"/>
        /// with a parameterless constructor, from the assemblies in <paramref name="directory"/>
        /// (empty: the base directory) whose file names match <paramref name="searchPattern"/>
        /// (empty: "*.dll"). What fails to load or to be created is listed in <paramref name="problems"/>
        /// by file or type name and left out.
        /// </summary>
        public static IList<T> CreateObjectsWithErrorMessage<T>(string directory, string searchPattern, out IDictionary<string, Exception> problems)
        {
            problems = new Dictionary<string, Exception>();
            var objects = new List<T>();
            string folder = string.IsNullOrEmpty(directory) ? AppDomain.CurrentDomain.BaseDirectory : directory;
            string pattern = string.IsNullOrEmpty(searchPattern) ? "*.dll" : searchPattern;
            foreach (string file in Directory.GetFiles(folder, pattern))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                catch (Exception e)
                {
                    problems[file] = e;
                    continue;
                }

                foreach (Type type in types)
                {
                    try
                    {
                        // a type whose fields name a type that cannot be loaded here throws on inspection
                        if (type == null || !type.IsPublic || type.IsAbstract || !typeof(T).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                        {
                            continue;
                        }
                        objects.Add((T)Activator.CreateInstance(type));
                    }
                    catch (Exception e)
                    {
                        problems[type.AssemblyQualifiedName] = e;
                    }
                }
            }

            return objects;
        }

        /// <summary>Loads an assembly by file name (".dll" may be left out) from the base directory, else by name.</summary>
        public static Assembly LoadAssembly(string assemblyName)
        {
            string file = assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || assemblyName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
                ? assemblyName : assemblyName + ".dll";
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            if (File.Exists(path))
            {
                return Assembly.LoadFrom(path);
            }
            return Assembly.Load(Path.GetFileNameWithoutExtension(file));
        }
    }
}

namespace torneTec.Common.AssemblyLoader
{
    /// <summary>The assembly loader as the common libraries name it; it is the core's <see cref="torneTec.HostCoreServer.AssemblyLoader"/>.</summary>
    public static class AssemblyLoad
    {
        public static T CreateObjectFromAssembly<T>(string typeName, string assemblyName, params object[] constructorParams)
        {
            return torneTec.HostCoreServer.AssemblyLoader.CreateObjectFromAssembly<T>(typeName, assemblyName, constructorParams);
        }

        public static T CreateObjectFromAssemblyEx<T>(string typeName, string assemblyName, params object[] constructorParams)
        {
            return torneTec.HostCoreServer.AssemblyLoader.CreateObjectFromAssemblyEx<T>(typeName, assemblyName, constructorParams);
        }

        public static T CreateObject<T>(string typeName, params object[] constructorParams)
        {
            return torneTec.HostCoreServer.AssemblyLoader.CreateObject<T>(typeName, constructorParams);
        }

        public static T CreateObjectEx<T>(string typeName, params object[] constructorParams)
        {
            return torneTec.HostCoreServer.AssemblyLoader.CreateObjectEx<T>(typeName, constructorParams);
        }
    }
}
