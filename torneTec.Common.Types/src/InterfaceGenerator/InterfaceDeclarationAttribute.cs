using System;
using System.Runtime.InteropServices;

namespace torneTec.Common.Types.InterfaceGenerator
{
    /// <summary>
    /// Names the public interface that the generator makes from the marked source interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public sealed class InterfaceDeclarationAttribute : Attribute
    {
        public InterfaceDeclarationAttribute(string interfaceNamespace, string interfaceName, ComInterfaceType interfaceType)
        {
            InterfaceNamespace = interfaceNamespace;
            InterfaceName = interfaceName;
            InterfaceType = interfaceType;
        }

        public string InterfaceNamespace { get; }

        public string InterfaceName { get; }

        public ComInterfaceType InterfaceType { get; }
    }
}
