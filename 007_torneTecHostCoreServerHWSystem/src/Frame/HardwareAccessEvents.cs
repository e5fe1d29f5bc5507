using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>Marks a hardware access class; the name tells which devices it serves (e.g. "RapidPro").</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class HardwareAccessAttribute : Attribute
    {
        public HardwareAccessAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>The progress (0 to 100) of a lengthy hardware operation.</summary>
    public class HardwareBusyEventArgs : EventArgs
    {
        public HardwareBusyEventArgs(int progress)
        {
            this.Progress = progress;
        }

        public int Progress { get; private set; }
    }

    /// <summary>The positions of the modules whose configuration changed.</summary>
    public class ModulePositionsEventArgs : EventArgs
    {
        public ModulePositionsEventArgs(ICollection<ModulePosition> positions)
        {
            this.Positions = positions;
        }

        public ICollection<ModulePosition> Positions { get; private set; }
    }

    /// <summary>A value of the data model of a hardware object.</summary>
    public interface IValue
    {
        string Name { get; }

        object Value { get; }

        /// <summary>Where the value lives in hardware memory (e.g. NameMemory), or null.</summary>
        IHardwareDescription HardwareDescription { get; set; }

        void SetValue(object value);
    }

    /// <summary>A node of the data model of a hardware object.</summary>
    public interface INode
    {
        string Name { get; }

        IEnumerable<IValue> Values { get; }

        IEnumerable<INode> Nodes { get; }

        void Add(INode node);

        void Add(IValue value);

        void AddValue(string name, object value);

        void AddValue(string name, object value, string unit);

        IValue GetValue(string name);

        INode GetNode(string path);

        /// <summary>Finds the value at a path below this node (parts separated by '\').</summary>
        bool TryGetValue(string path, out IValue value);

        INode AddNode(string name);

        /// <summary>Creates a node that carries a version and the name of its migration.</summary>
        INode AddVersionNode(string name, int version, string migrationName);

        IValue AddValue(string name, object value, bool readOnly);

        IValue AddValue(string name, object value, string unit, bool readOnly);

        /// <summary>Sets the value of that name, adding it when it is missing.</summary>
        void AddOrUpdateValue(string name, object value);

        bool TryGetNode(string path, out INode node);

        /// <summary>True if a value or node of that name is directly below this node.</summary>
        bool Contains(string name);
    }
}
