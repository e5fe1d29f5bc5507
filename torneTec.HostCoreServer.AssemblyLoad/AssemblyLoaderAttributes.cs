using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    public static partial class AssemblyLoader
    {
        /// <summary>Creates one object of every class of the base directory's assemblies that carries an
        /// attribute of <paramref name="attributeType"/> and implements T (public, not abstract, with a
        /// parameterless constructor).</summary>
        public static IList<T> CreateObjectsHavingAttribute<T>(Type attributeType)
        {
            List<T> result = new List<T>();
            foreach (Type type in TypesOfBaseDirectory())
            {
                try
                {
                    if (type.IsPublic && type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type)
                        && type.IsDefined(attributeType, false) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        result.Add((T)Activator.CreateInstance(type));
                    }
                }
                catch (Exception)
                {
                    // a type that cannot be loaded or created here is passed over
                }
            }
            return result;
        }

        /// <summary>Creates an object of the first class of the base directory's assemblies that implements T
        /// and carries an attribute that <paramref name="attribute"/> matches (<see cref="Attribute.Match"/>),
        /// with the given constructor arguments; default(T) when there is none.</summary>
        public static T CreateObjectHavingAttribute<T>(Attribute attribute, params object[] constructorParams)
        {
            foreach (Type type in TypesOfBaseDirectory())
            {
                try
                {
                    if (!type.IsPublic || !type.IsClass || type.IsAbstract || !typeof(T).IsAssignableFrom(type))
                    {
                        continue;
                    }
                    foreach (Attribute candidate in type.GetCustomAttributes(attribute.GetType(), false))
                    {
                        if (attribute.Match(candidate))
                        {
                            return (T)Activator.CreateInstance(type, constructorParams);
                        }
                    }
                }
                catch (Exception)
                {
                    // a type that cannot be loaded or created here is passed over
                }
            }
            return default(T);
        }
    }
}
