using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModelActions;

namespace torneTec.HostCoreServer
{
    /// <summary>A collection of elements, each known by its name.</summary>
    public interface INamedElementCollection<T> : IEnumerable<T>
    {
        int Count { get; }

        /// <summary>Gets the element of this name; throws KeyNotFoundException if there is none.</summary>
        T this[string name] { get; }

        bool Contains(string name);
    }

    /// <summary>An element of the consistent (committed) data model: a node or a value.</summary>
    public interface IConsistentElement
    {
        string Name { get; }

        IConsistentNode Parent { get; }

        /// <summary>False if the element is switched off; a node is always on.</summary>
        bool Enabled { get; }

        /// <summary>Gets the topmost node above the element, or the element itself if it has no parent.</summary>
        IConsistentNode Root { get; }

        /// <summary>Free data that the model's owner attaches to the element.</summary>
        IDictionary<string, object> Tags { get; }

        /// <summary>Raised on the element's actions; see <see cref="ActionTarget"/>.</summary>
        event EventHandler<ActionEventArgs> ActionEvent;

        /// <summary>The path from <paramref name="from"/> to this element, ".\A\B"; null if it is not below it.</summary>
        string GetRelativePath(IConsistentElement from);

        /// <summary>Same as <see cref="GetRelativePath"/>.</summary>
        string GetPath(IConsistentElement from);

        /// <summary>Creates the working view of this element (and of all below it).</summary>
        IWorkingElement CreateWorking();
    }

    /// <summary>A node: named child elements below one parent.</summary>
    public interface IConsistentNode : IConsistentElement, INamedElementCollection<IConsistentElement>
    {
        void Add(IConsistentElement element);

        bool Remove(IConsistentElement element);

        /// <summary>Removes the child of this name; false if there is none.</summary>
        bool Remove(string name);

        bool Contains(IConsistentElement element);

        IConsistentNode GetNode(string path);

        bool TryGetNode(string path, out IConsistentNode node);

        IConsistentValue GetValue(string path);

        bool TryGetValue(string path, out IConsistentValue value);

        bool TryGetElement(string path, out IConsistentElement element);
    }

    /// <summary>A named value with unit, range and flags.</summary>
    public interface IConsistentValue : IConsistentElement
    {
        /// <summary>Attaches a consistency check to this value.</summary>
        void AddCheck(CheckBase check);

        ICollection<CheckBase> Checks { get; }

        /// <summary>Gets or sets the value; a read-only value or one outside the range is refused.</summary>
        object Value { get; set; }

        string Unit { get; set; }

        bool Enabled { get; set; }

        bool ReadOnly { get; }

        IRange Range { get; set; }

        Type ValueType { get; }

        /// <summary>Creates the working view of this value.</summary>
        IWorkingValue CreateWorkingValue();

        /// <summary>Gets the element whose working view must be checked when this value is edited: the value itself.</summary>
        IConsistentElement GetMinReqCheckElement();
    }

    /// <summary>Lets the model's owner set a value that the user may not (read-only values).</summary>
    public interface IConsistentValueInternal
    {
        void SetValue(object value);
    }

    /// <summary>Base of the consistent nodes and values.</summary>
    [Serializable]
    public abstract class ConsistentElement : IConsistentElement
    {
        public bool Enabled { get; set; } = true;

        private Dictionary<string, object> tags;

        protected ConsistentElement(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A data-model element needs a name.", nameof(name));
            }

            Name = name;
        }

        public string Name { get; }

        public IConsistentNode Parent { get; internal set; }

        public IConsistentNode Root
        {
            get
            {
                IConsistentElement element = this;
                while (element.Parent != null)
                {
                    element = element.Parent;
                }

                return element as IConsistentNode;
            }
        }

        public IDictionary<string, object> Tags
        {
            get { return tags ?? (tags = new Dictionary<string, object>()); }
        }

        public event EventHandler<ActionEventArgs> ActionEvent;

        public string GetRelativePath(IConsistentElement from)
        {
            string path = string.Empty;
            IConsistentElement element = this;
            while (element != from)
            {
                if (element == null)
                {
                    return null;
                }

                path = "\\" + element.Name + path;
                element = element.Parent;
            }

            return "." + path;
        }

        public string GetPath(IConsistentElement from)
        {
            return GetRelativePath(from);
        }

        public IWorkingElement CreateWorking()
        {
            return WorkingElement.Create(this, null);
        }

        internal void RaiseAction(object sender, ActionEventArgs e)
        {
            ActionDispatch.Raise(ActionEvent, sender, e);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A consistent node. Child names are unique; an element has at most one parent.</summary>
    [Serializable]
    public class ConsistentNode : ConsistentElement, IConsistentNode
    {
        private readonly List<IConsistentElement> elements = new List<IConsistentElement>();

        public ConsistentNode(string name)
            : base(name)
        {
        }

        public int Count
        {
            get { return elements.Count; }
        }

        public IConsistentElement this[string name]
        {
            get
            {
                IConsistentElement element = Find(name);
                if (element == null)
                {
                    throw new KeyNotFoundException("'" + Name + "' holds no element '" + name + "'.");
                }

                return element;
            }
        }

        public void Add(IConsistentElement element)
        {
            var child = element as ConsistentElement;
            if (child == null)
            {
                throw new ArgumentException("Only consistent elements can be added.", nameof(element));
            }

            if (child.Parent != null)
            {
                throw new InvalidOperationException("'" + child.Name + "' already belongs to '" + child.Parent.Name + "'.");
            }

            if (Contains(child.Name))
            {
                throw new ArgumentException("'" + Name + "' already holds an element '" + child.Name + "'.", nameof(element));
            }

            for (IConsistentElement above = this; above != null; above = above.Parent)
            {
                if (above == child)
                {
                    throw new InvalidOperationException("'" + child.Name + "' cannot be added below itself.");
                }
            }

            elements.Add(child);
            child.Parent = this;
        }

        public bool Remove(IConsistentElement element)
        {
            if (!elements.Remove(element))
            {
                return false;
            }

            ((ConsistentElement)element).Parent = null;
            return true;
        }

        public bool Remove(string name)
        {
            IConsistentElement element = Find(name);
            return element != null && Remove(element);
        }

        /// <summary>True if the node holds an element of the same name.</summary>
        public bool Contains(IConsistentElement element)
        {
            return element != null && Contains(element.Name);
        }

        /// <summary>True if the node holds an element of this path.</summary>
        public bool Contains(string path)
        {
            return TryGetElement(path, out _);
        }

        public IConsistentNode GetNode(string path)
        {
            return (IConsistentNode)GetElement(path);
        }

        public bool TryGetNode(string path, out IConsistentNode node)
        {
            node = TryGetElement(path, out IConsistentElement element) ? element as IConsistentNode : null;
            return node != null;
        }

        public IConsistentValue GetValue(string path)
        {
            return (IConsistentValue)GetElement(path);
        }

        public bool TryGetValue(string path, out IConsistentValue value)
        {
            value = TryGetElement(path, out IConsistentElement element) ? element as IConsistentValue : null;
            return value != null;
        }

        public bool TryGetElement(string path, out IConsistentElement element)
        {
            element = DataModelPath.Resolve<IConsistentElement>(this, path, e => e.Parent, e => e.Root, (e, name) => (e as ConsistentNode)?.Find(name));
            return element != null;
        }

        public IEnumerator<IConsistentElement> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IConsistentElement GetElement(string path)
        {
            if (!TryGetElement(path, out IConsistentElement element))
            {
                throw new KeyNotFoundException("'" + Name + "' holds no element '" + path + "'.");
            }

            return element;
        }

        private IConsistentElement Find(string name)
        {
            return elements.Find(e => e.Name == name);
        }
    }

    /// <summary>A consistent value.</summary>
    [Serializable]
    public class ConsistentValue : ConsistentElement, IConsistentValue, IConsistentValueInternal
    {
        private object value;
        private readonly List<CheckBase> checks = new List<CheckBase>();

        public ICollection<CheckBase> Checks => checks;

        public void AddCheck(CheckBase check)
        {
            checks.Add(check);
        }

        public ConsistentValue(string name, object value)
            : this(name, null, true, false, value, null)
        {
        }

        public ConsistentValue(string name, string unit, bool enabled, bool readOnly, object value)
            : this(name, unit, enabled, readOnly, value, null)
        {
        }

        public ConsistentValue(string name, string unit, bool enabled, bool readOnly, object value, IRange range)
            : base(name)
        {
            Unit = unit;
            Enabled = enabled;
            ReadOnly = readOnly;
            Range = range;
            this.value = value;
        }

        public object Value
        {
            get { return value; }
            set { Assign(this, value, false); }
        }

        public string Unit { get; set; }

        public bool Enabled { get; set; }

        public bool ReadOnly { get; }

        public IRange Range { get; set; }

        public Type ValueType
        {
            get { return value?.GetType(); }
        }

        public IWorkingValue CreateWorkingValue()
        {
            return (IWorkingValue)CreateWorking();
        }

        public IConsistentElement GetMinReqCheckElement()
        {
            return this;
        }

        void IConsistentValueInternal.SetValue(object newValue)
        {
            Assign(this, newValue, true);
        }

        /// <summary>
        /// Sets the value and raises ValueSet (and ValueChanged if it differs; ValueCommitted if a
        /// working value commits it) with <paramref name="sender"/>.
        /// The user (<paramref name="byOwner"/> false) may not set a read-only value; no one may leave the range.
        /// </summary>
        internal void Assign(object sender, object newValue, bool byOwner)
        {
            if (ReadOnly && !byOwner)
            {
                throw new InvalidOperationException("The value '" + Name + "' is read-only.");
            }

            if (Range != null && !Range.Check(newValue))
            {
                throw new ArgumentOutOfRangeException(Name, newValue, "The value is outside the range of '" + Name + "'.");
            }

            ActionTarget target = ActionTarget.ValueSet;
            if (!Equals(value, newValue))
            {
                target |= ActionTarget.ValueChanged;
            }

            if (sender != this)
            {
                target |= ActionTarget.ValueCommitted;
            }

            object oldValue = value;
            value = newValue;
            RaiseAction(sender, new ValueSetActionEventArgs(target, oldValue, newValue));
        }
    }

    /// <summary>A consistent value that only the model's owner sets (through <see cref="IConsistentValueInternal"/>).</summary>
    [Serializable]
    public class ReadOnlyValue : ConsistentValue
    {
        public ReadOnlyValue(string name, string unit, object value)
            : this(name, unit, true, value)
        {
        }

        public ReadOnlyValue(string name, string unit, bool enabled, object value)
            : base(name, unit, enabled, true, value, null)
        {
        }
    }

    /// <summary>Walks paths of the form "A\B", ".\A", "..\A" or "\A" (from the root).</summary>
    internal static class DataModelPath
    {
        internal static T Resolve<T>(T start, string path, Func<T, T> parent, Func<T, T> root, Func<T, string, T> child)
            where T : class
        {
            if (path == null)
            {
                return null;
            }

            T current = path.StartsWith("\\") ? root(start) : start;
            foreach (string part in path.Split('\\'))
            {
                if (current == null)
                {
                    return null;
                }

                if (part.Length == 0 || part == ".")
                {
                    continue;
                }

                current = part == ".." ? parent(current) : child(current, part);
            }

            return current;
        }
    }
}
