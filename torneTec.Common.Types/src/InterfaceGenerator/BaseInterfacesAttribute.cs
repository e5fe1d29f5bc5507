using System;

namespace torneTec.Common.Types.InterfaceGenerator
{
    /// <summary>
    /// Names the source interfaces whose members the generator merges into the marked interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public sealed class BaseInterfacesAttribute : Attribute
    {
        public BaseInterfacesAttribute(params string[] baseInterfaces)
        {
            BaseInterfaces = baseInterfaces;
        }

        public string[] BaseInterfaces { get; }
    }
}
