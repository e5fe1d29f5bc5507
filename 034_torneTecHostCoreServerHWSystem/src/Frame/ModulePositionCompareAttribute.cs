using System;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>
    /// Names the system and context a module position comparer is made for. A property the
    /// comparer's attribute leaves unset stands for any value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModulePositionCompareAttribute : Attribute
    {
        public ModulePositionCompareAttribute()
        {
        }

        public ModulePositionCompareAttribute(string system, string context)
        {
            System = system;
            Context = context;
        }

        public string System { get; set; }

        public string Context { get; set; }

        /// <summary>
        /// True when <paramref name="obj"/> (the comparer's attribute) names this system and
        /// context, or leaves them unset.
        /// </summary>
        public override bool Match(object obj)
        {
            ModulePositionCompareAttribute other = obj as ModulePositionCompareAttribute;
            return other != null
                && (other.System == null || other.System == System)
                && (other.Context == null || other.Context == Context);
        }
    }
}
