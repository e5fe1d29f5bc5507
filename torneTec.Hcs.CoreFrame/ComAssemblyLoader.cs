using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer;

namespace torneTec.Hcs.CoreFrame
{
    /// <summary>The assembly loader as COM clients of the core use it: creates objects by type and assembly name.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComAssemblyLoader
    {
        object CreateObject(string typeName, string assemblyName);
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComAssemblyLoader : IComAssemblyLoader
    {
        /// <summary>Creates the object; a type or assembly that cannot be loaded throws.</summary>
        public object CreateObject(string typeName, string assemblyName)
        {
            return AssemblyLoader.CreateObjectFromAssemblyEx<object>(typeName, assemblyName);
        }
    }
}
