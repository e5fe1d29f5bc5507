/*
 * Builds objects for the shared type-factory hooks: class names are resolved through the
 * AssemblyLoader helpers, and COM classes through a CLSID or ProgID. Every creation method takes a
 * throwOnError flag. When it is false, a null name, an unresolved type or a failed construction
 * yields default(T) instead of an exception. CreateObjectEx and CreateObjectQualified split an
 * assembly-qualified name and pass its parts to CreateObjectFromAssembly. The single Instance is
 * what Init registers as both type factories.
 */
using torneTec.Common.AssemblyLoader;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using System;

namespace torneTec.ConfigurationDesk.Initialize
{
    sealed class AssemblyLoaderTypeFactory : IExtendedTypeFactory
    {
        public T CreateObjectFromAssembly<T>(string typeName, string assemblyName, bool throwOnError, params object[] constructorParams)
        {
            if (typeName == null || assemblyName == null)
            {
                if (throwOnError)
                {
                    throw new System.ArgumentNullException("typeName or assemblyName");
                }
                return default(T);
            }
            // Trimming matters for names split from a qualified string: "Ns.Type, Asm" gives "
            // Asm" as the assembly part, which becomes "Asm" here.
            typeName = typeName.Trim();
            assemblyName = assemblyName.Trim();
            if (!throwOnError)
            {
                return AssemblyLoad.CreateObjectFromAssembly<T>(typeName, assemblyName, constructorParams);
            }
            return AssemblyLoad.CreateObjectFromAssemblyEx<T>(typeName, assemblyName, constructorParams);
        }
        public T CreateObjectQualified<T>(string qualifiedName, bool throwOnError, params object[] constructorParams)
        {
            if (qualifiedName == null)
            {
                if (throwOnError)
                {
                    throw new System.ArgumentNullException("qualifiedName");
                }
                return default(T);
            }
            string[] ssplit = qualifiedName.Split(',');
            int len = ssplit.Length;
            if (len > 1)
            {
                return this.CreateObjectFromAssembly<T>(ssplit[0], ssplit[1], throwOnError, constructorParams);
            }
            if (throwOnError)
            {
                return AssemblyLoad.CreateObjectEx<T>(qualifiedName, constructorParams);
            }
            return AssemblyLoad.CreateObject<T>(qualifiedName, constructorParams);
        }

        public T CreateObjectFromCLSID<T>(Guid clsid, bool throwOnError)
        {
            // The COM type found for the CLSID is instantiated directly.
            Type type = Type.GetTypeFromCLSID(clsid, throwOnError);
            if (type != null)
            {
                return CreateComObject<T>(type, throwOnError);
            }
            return default(T);
        }

        public T CreateObjectFromProgID<T>(string progId, bool throwOnError)
        {
            // Without throwOnError, an unknown ProgID gives a null type and so default(T).
            Type type = Type.GetTypeFromProgID(progId, throwOnError);
            if (type != null)
            {
                return CreateComObject<T>(type, throwOnError);
            }
            return default(T);
        }

        public T CreateObjectEx<T>(string typeName, bool throwOnError, params object[] constructorParams)
        {
            return this.CreateObjectQualified<T>(typeName, throwOnError, constructorParams);
        }

        /// <summary>
        /// Creates the COM object; without throwOnError a failure yields default(T), as the other
        /// non-throwing loaders do.
        /// </summary>
        private static T CreateComObject<T>(Type type, bool throwOnError)
        {
            try
            {
                // The cast sits inside the try, so an object that is not a T is handled like a
                // failed creation.
                return (T)Activator.CreateInstance(type);
            }
            catch (Exception)
            {
                if (throwOnError)
                {
                    throw;
                }
                return default(T);
            }
        }

        public static readonly IExtendedTypeFactory Instance = new AssemblyLoaderTypeFactory();
    };
};
