using System;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>
    /// Reads a <see cref="ModulePosition"/> of one kind back from its id.
    /// </summary>
    public interface IPositionFactory
    {
        ModulePosition Get(string id);
    }

    /// <summary>
    /// Registers a <see cref="IPositionFactory"/> for the positions whose <see cref="ModulePosition.Type"/> is <see cref="Type"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PositionFactoryAttribute : Attribute
    {
        private readonly string type;

        public PositionFactoryAttribute(string type)
        {
            this.type = type;
        }

        public string Type
        {
            get { return type; }
        }
    }
}
