using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>A data model node of a hardware object: named values and sub nodes; paths separate node names by '\'.</summary>
    public class DataNode : INode
    {
        private readonly List<IValue> values = new List<IValue>();
        private readonly List<INode> nodes = new List<INode>();

        public DataNode(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public int Version { get; private set; }

        public string MigrationName { get; private set; }

        public IEnumerable<IValue> Values { get { return values; } }

        public IEnumerable<INode> Nodes { get { return nodes; } }

        public void Add(INode node) { nodes.Add(node); }

        public void Add(IValue value) { values.Add(value); }

        public void AddValue(string name, object value) { values.Add(new DataValue(name, value, null, false)); }

        public void AddValue(string name, object value, string unit) { values.Add(new DataValue(name, value, unit, false)); }

        public IValue AddValue(string name, object value, bool readOnly)
        {
            DataValue result = new DataValue(name, value, null, readOnly);
            values.Add(result);
            return result;
        }

        public IValue AddValue(string name, object value, string unit, bool readOnly)
        {
            DataValue result = new DataValue(name, value, unit, readOnly);
            values.Add(result);
            return result;
        }

        public void AddOrUpdateValue(string name, object value)
        {
            IValue existing = GetValue(name);
            if (existing == null) { AddValue(name, value); } else { existing.SetValue(value); }
        }

        public IValue GetValue(string name) { return values.Find(v => v.Name == name); }

        public INode GetNode(string path)
        {
            INode node;
            return TryGetNode(path, out node) ? node : null;
        }

        public bool TryGetNode(string path, out INode node)
        {
            node = this;
            foreach (string name in path.Split('\\'))
            {
                DataNode current = node as DataNode;
                node = current != null ? current.nodes.Find(n => n.Name == name) : node.GetNode(name);
                if (node == null) { return false; }
            }
            return true;
        }

        public bool TryGetValue(string path, out IValue value)
        {
            int split = path.LastIndexOf('\\');
            INode node = this;
            value = null;
            if (split >= 0 && !TryGetNode(path.Substring(0, split), out node)) { return false; }
            value = node.GetValue(path.Substring(split + 1));
            return value != null;
        }

        public INode AddNode(string name)
        {
            DataNode node = new DataNode(name);
            nodes.Add(node);
            return node;
        }

        public INode AddVersionNode(string name, int version, string migrationName)
        {
            DataNode node = (DataNode)AddNode(name);
            node.Version = version;
            node.MigrationName = migrationName;
            return node;
        }

        public bool Contains(string name) { return GetValue(name) != null || nodes.Exists(n => n.Name == name); }

        public override string ToString() { return Name; }
    }

    /// <summary>A named value of a <see cref="DataNode"/>; a read-only value refuses <see cref="SetValue"/>.</summary>
    public class DataValue : IValue
    {
        public DataValue(string name, object value, string unit, bool readOnly)
        {
            this.Name = name;
            this.Value = value;
            this.Unit = unit;
            this.ReadOnly = readOnly;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }

        public string Unit { get; private set; }

        public bool ReadOnly { get; private set; }

        public IHardwareDescription HardwareDescription { get; set; }

        public void SetValue(object value)
        {
            if (ReadOnly) { throw new InvalidOperationException("The value " + Name + " is read-only."); }
            this.Value = value;
        }

        public override string ToString() { return Name + "=" + Value; }
    }

    /// <summary>Creates <see cref="DataNode"/>s.</summary>
    public class DataNodeCreator : INodeCreator
    {
        public INode CreateNode(string name) { return new DataNode(name); }
    }
}
