using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace torneTec.HostCoreServer
{
    /// <summary>Name of a class and of the assembly that holds it.</summary>
    public interface ITypeInfo
    {
        string TypeName { get; }
        string AssemblyName { get; }
    }

    public static partial class AssemblyLoader
    {
        private class TypeInfo : ITypeInfo
        {
            public string TypeName { get; set; }
            public string AssemblyName { get; set; }
        }

        /// <summary>The classes of the base directory's assemblies that carry the attribute of the given full name.</summary>
        public static IList<ITypeInfo> GetClassNamesForAttribute(string attributeFullName)
        {
            List<ITypeInfo> result = new List<ITypeInfo>();
            foreach (Type type in TypesOfBaseDirectory())
            {
                try
                {
                    if (!type.IsClass)
                    {
                        continue;
                    }
                    foreach (CustomAttributeData attribute in type.GetCustomAttributesData())
                    {
                        if (attribute.AttributeType.FullName == attributeFullName)
                        {
                            result.Add(new TypeInfo { TypeName = type.FullName, AssemblyName = type.Assembly.GetName().Name });
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // a type that cannot be loaded here (e.g. it names WPF types) is passed over
                }
            }
            return result;
        }

        /// <summary>Creates an object of the first class of the base directory's assemblies that implements T
        /// (public, not abstract, with a parameterless constructor); default(T) when there is none.</summary>
        public static T CreateObject<T>()
        {
            foreach (Type type in TypesOfBaseDirectory())
            {
                try
                {
                    if (type.IsPublic && type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        return (T)Activator.CreateInstance(type);
                    }
                }
                catch (Exception)
                {
                    // a type that cannot be loaded or created here is passed over
                }
            }
            return default(T);
        }

        /// <summary>The types of every assembly (.dll, .exe) in the application's base directory that can be loaded.</summary>
        private static IEnumerable<Type> TypesOfBaseDirectory()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            List<string> files = new List<string>(Directory.GetFiles(directory, "*.dll"));
            files.AddRange(Directory.GetFiles(directory, "*.exe"));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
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
                catch (Exception)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    if (type != null)
                    {
                        yield return type;
                    }
                }
            }
        }
    }
}
