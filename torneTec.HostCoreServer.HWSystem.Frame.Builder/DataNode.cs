using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.HWSystem.DataStorage;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>A data model node of a hardware object: the frame's view of a consistent data model node, so the
    /// plugins see (and fill) the same values; paths separate node names by '\'. A value added here that is then
    /// committed from the working model is handed to the data event broker kept on its root node.</summary>
    public class DataNode : IDataModelNode
    {
        /// <summary>The tag of a root node that holds the <see cref="DataEventBroker"/> of its values.</summary>
        public const string BrokerTag = "DataEventBroker";

        public DataNode(string name)
            : this(new ConsistentNode(name))
        {
        }

        public DataNode(IConsistentNode node)
        {
            this.ConsistentNode = node;
        }

        public IConsistentNode ConsistentNode { get; private set; }

        public string Name { get { return ConsistentNode.Name; } }

        public IEnumerable<IValue> Values { get { return ConsistentNode.OfType<IConsistentValue>().Select(v => (IValue)new DataValue(v)).ToList(); } }

        public IEnumerable<INode> Nodes { get { return ConsistentNode.OfType<IConsistentNode>().Select(n => (INode)new DataNode(n)).ToList(); } }

        public void Add(INode node) { ConsistentNode.Add(((IDataModelNode)node).ConsistentNode); }

        /// <summary>Adds a copy of a value of another node (a consistent value has one parent).</summary>
        public void Add(IValue value)
        {
            DataValue other = (DataValue)value;
            AddValue(other.Name, other.Value, other.Unit, other.ReadOnly);
        }

        public void AddValue(string name, object value) { AddValue(name, value, null, false); }

        public void AddValue(string name, object value, string unit) { AddValue(name, value, unit, false); }

        public IValue AddValue(string name, object value, bool readOnly) { return AddValue(name, value, null, readOnly); }

        /// <summary>Adds the value; one of that name already there is replaced. A path ("Version\PluginVersion") adds
        /// the value to the node of the path, made where missing.</summary>
        public IValue AddValue(string name, object value, string unit, bool readOnly)
        {
            int split = name.LastIndexOf('\\');
            if (split >= 0)
            {
                DataNode node = this;
                foreach (string part in name.Substring(0, split).Split('\\'))
                {
                    node = (DataNode)(node.GetNode(part) ?? node.AddNode(part));
                }
                return node.AddValue(name.Substring(split + 1), value, unit, readOnly);
            }

            ConsistentValue result = new ConsistentValue(name, unit, true, readOnly, value);
            result.ActionEvent += Committed;
            ConsistentNode.Remove(name);
            ConsistentNode.Add(result);
            return new DataValue(result);
        }

        [Action(ActionTarget.ValueCommitted)]
        private static void Committed(object sender, ActionEventArgs e)
        {
            IConsistentValue value = (sender as IWorkingElement)?.ConsistentElement as IConsistentValue;
            object broker;
            if (value != null && value.Root.Tags.TryGetValue(BrokerTag, out broker))
            {
                ((DataEventBroker)broker).OnValuesModified(new ValuesModifiedEventArgs(new IValue[] { new DataValue(value) }));
            }
        }

        public void AddOrUpdateValue(string name, object value)
        {
            IValue existing = GetValue(name);
            if (existing == null) { AddValue(name, value); } else { existing.SetValue(value); }
        }

        public IValue GetValue(string name)
        {
            IValue value;
            return TryGetValue(name, out value) ? value : null;
        }

        public INode GetNode(string path)
        {
            INode node;
            return TryGetNode(path, out node) ? node : null;
        }

        public bool TryGetNode(string path, out INode node)
        {
            IConsistentNode found;
            node = ConsistentNode.TryGetNode(path, out found) ? new DataNode(found) : null;
            return node != null;
        }

        public bool TryGetValue(string path, out IValue value)
        {
            IConsistentValue found;
            value = ConsistentNode.TryGetValue(path, out found) ? new DataValue(found) : null;
            return value != null;
        }

        public INode AddNode(string name)
        {
            DataNode node = new DataNode(name);
            Add(node);
            return node;
        }

        /// <summary>Creates (does not add) a node that carries a version and the name of its migration.</summary>
        public INode AddVersionNode(string name, int version, string migrationName)
        {
            DataNode node = new DataNode(name);
            node.ConsistentNode.Tags["Version"] = version;
            node.ConsistentNode.Tags["MigrationName"] = migrationName;
            return node;
        }

        public bool Contains(string name) { return ConsistentNode.Contains(name); }

        public override string ToString() { return Name; }
    }

    /// <summary>A named value of a <see cref="DataNode"/>: the frame's view of a consistent value; a read-only value
    /// refuses <see cref="SetValue"/>.</summary>
    public class DataValue : IDataModelValue
    {
        public DataValue(IConsistentValue value)
        {
            this.ConsistentValue = value;
        }

        public IConsistentValue ConsistentValue { get; private set; }

        public string Name { get { return ConsistentValue.Name; } }

        public object Value { get { return ConsistentValue.Value; } }

        public string Unit { get { return ConsistentValue.Unit; } }

        public bool ReadOnly { get { return ConsistentValue.ReadOnly; } }

        /// <summary>Kept with the consistent value, so every view of it finds it.</summary>
        public IHardwareDescription HardwareDescription
        {
            get { object description; return ConsistentValue.Tags.TryGetValue("HardwareDescription", out description) ? (IHardwareDescription)description : null; }
            set { ConsistentValue.Tags["HardwareDescription"] = value; }
        }

        public void SetValue(object value) { ConsistentValue.Value = value; }

        public override string ToString() { return Name + "=" + Value; }
    }

    /// <summary>Creates <see cref="DataNode"/>s.</summary>
    public class DataNodeCreator : INodeCreator
    {
        public INode CreateNode(string name) { return new DataNode(name); }
    }
}
