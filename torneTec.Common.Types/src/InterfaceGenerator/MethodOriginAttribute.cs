using System;

namespace torneTec.Common.Types.InterfaceGenerator
{
    /// <summary>
    /// Marks a member of a generated interface with the source interface it was generated from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = false)]
    public sealed class MethodOriginAttribute : Attribute
    {
        public MethodOriginAttribute(Type originType)
        {
            OriginType = originType;
        }

        /// <summary>
        /// The source interface that declares the member.
        /// </summary>
        public Type OriginType { get; }
    }
}
