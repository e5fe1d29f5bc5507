/*
 * Declares a factory that creates objects as T from a type and assembly name, a qualified name, a
 * COM CLSID or ProgID, or a bare type name.
 */
using System;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Creates objects from type names, assembly names, CLSIDs and ProgIDs.</summary>
    public interface IExtendedTypeFactory
    {
        T CreateObjectFromAssembly<T>(string typeName, string assemblyName, bool throwOnError, params object[] constructorParams);
        T CreateObjectQualified<T>(string qualifiedName, bool throwOnError, params object[] constructorParams);
        /// <summary>
        /// Creation from a CLSID or ProgID takes no constructor arguments.
        /// </summary>
        T CreateObjectFromCLSID<T>(Guid clsid, bool throwOnError);
        T CreateObjectFromProgID<T>(string progId, bool throwOnError);
        T CreateObjectEx<T>(string typeName, bool throwOnError, params object[] constructorParams);
    }
}
