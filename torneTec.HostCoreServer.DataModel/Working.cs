using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModelActions;

namespace torneTec.HostCoreServer
{
    /// <summary>The result of checking working elements before they are committed.</summary>
    public enum CheckResultCode
    {
        None,
        Ok,
        Suceeded,
        Information,
        Failed,
    }

    /// <summary>
    /// An element of the working data model: the editable copy of a consistent element. Values set
    /// on it are pending until <see cref="Commit"/> writes them to the consistent model.
    /// </summary>
    public interface IWorkingElement
    {
        string Name { get; }

        IWorkingNode Parent { get; }

        IWorkingNode Root { get; }

        /// <summary>Gets the consistent element this working element shows.</summary>
        IConsistentElement ConsistentElement { get; }

        /// <summary>Checks the pending values (range and attached checks); <see cref="CheckResultCode.None"/> if nothing fails.</summary>
        CheckResultCode Check();

        /// <summary>Writes the pending values to the consistent model; false if the check fails.</summary>
        bool Commit();
    }

    /// <summary>A working node; its children are the working views of the consistent node's children.</summary>
    public interface IWorkingNode : IWorkingElement, INamedElementCollection<IWorkingElement>
    {
        IWorkingNode GetNode(string path);

        IWorkingValue GetValue(string path);

        bool TryGetNode(string path, out IWorkingNode node);

        bool TryGetValue(string path, out IWorkingValue value);

        bool TryGetElement(string path, out IWorkingElement element);

        /// <summary>Raises a custom action on the consistent node, for the handlers that take CustomAction.</summary>
        void FireCustomAction(CustomActionEventArgs e);
    }

    /// <summary>A working value. Setting Value makes it pending (see <see cref="IWorkingElement.Commit"/>); Unit and the shown value may be changed for display only.</summary>
    public interface IWorkingValue : IWorkingElement
    {
        object Value { get; set; }

        string Unit { get; set; }

        bool Enabled { get; }

        bool ReadOnly { get; }

        IRange Range { get; }

        Type ValueType { get; }
    }

    /// <summary>Sets the shown value of a working value without writing the consistent value.</summary>
    public interface IWorkingValueInternal
    {
        void SetValue(object value);
    }

    /// <summary>Base of the working nodes and values.</summary>
    public abstract class WorkingElement : IWorkingElement
    {
        private ActionTarget actionTargets;

        protected WorkingElement(IConsistentElement consistentElement, IWorkingNode parent)
        {
            ConsistentElement = consistentElement ?? throw new ArgumentNullException(nameof(consistentElement));
            Parent = parent;
        }

        public string Name
        {
            get { return ConsistentElement.Name; }
        }

        public IWorkingNode Parent { get; }

        public IWorkingNode Root
        {
            get
            {
                IWorkingElement element = this;
                while (element.Parent != null)
                {
                    element = element.Parent;
                }

                return element as IWorkingNode;
            }
        }

        public IConsistentElement ConsistentElement { get; }

        /// <summary>Makes this working element raise actions of <paramref name="target"/> (e.g. WorkingPropertyChange) too.</summary>
        public void AddActionTarget(ActionTarget target)
        {
            actionTargets |= target;
        }

        public abstract CheckResultCode Check();

        public abstract bool Commit();

        /// <summary>Raises <paramref name="target"/> on the consistent element, if this element was told to.</summary>
        protected void RaiseIfTargeted(ActionTarget target)
        {
            if ((actionTargets & target) != 0)
            {
                ((ConsistentElement)ConsistentElement).RaiseAction(this, new ActionEventArgs(target));
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>Creates the working view of a consistent element below <paramref name="parent"/>.</summary>
        internal static WorkingElement Create(IConsistentElement element, IWorkingNode parent)
        {
            if (element is IConsistentNode node)
            {
                return new WorkingNode(node, parent);
            }

            var value = (IConsistentValue)element;
            return value.ReadOnly ? new WorkingReadOnlyValue(value, parent) : new WorkingValue(value, parent);
        }
    }

    public class WorkingNode : WorkingElement, IWorkingNode
    {
        private readonly List<IWorkingElement> elements = new List<IWorkingElement>();

        public WorkingNode(IConsistentNode consistentNode)
            : this(consistentNode, null)
        {
        }

        internal WorkingNode(IConsistentNode consistentNode, IWorkingNode parent)
            : base(consistentNode, parent)
        {
            foreach (IConsistentElement element in consistentNode)
            {
                elements.Add(Create(element, this));
            }
        }

        public int Count
        {
            get { return elements.Count; }
        }

        public IWorkingElement this[string name]
        {
            get
            {
                IWorkingElement element = elements.Find(e => e.Name == name);
                if (element == null)
                {
                    throw new KeyNotFoundException("'" + Name + "' holds no element '" + name + "'.");
                }

                return element;
            }
        }

        public bool Contains(string path)
        {
            return TryGetElement(path, out _);
        }

        public IWorkingNode GetNode(string path)
        {
            if (!TryGetNode(path, out IWorkingNode node))
            {
                throw new KeyNotFoundException("'" + Name + "' holds no node '" + path + "'.");
            }

            return node;
        }

        public IWorkingValue GetValue(string path)
        {
            if (!TryGetValue(path, out IWorkingValue value))
            {
                throw new KeyNotFoundException("'" + Name + "' holds no value '" + path + "'.");
            }

            return value;
        }

        public override CheckResultCode Check()
        {
            foreach (IWorkingElement element in elements)
            {
                if (element.Check() == CheckResultCode.Failed)
                {
                    return CheckResultCode.Failed;
                }
            }

            return CheckResultCode.None;
        }

        public override bool Commit()
        {
            if (Check() != CheckResultCode.None)
            {
                return false;
            }

            foreach (IWorkingElement element in elements)
            {
                element.Commit();
            }

            return true;
        }

        public bool TryGetNode(string path, out IWorkingNode node)
        {
            node = TryGetElement(path, out IWorkingElement element) ? element as IWorkingNode : null;
            return node != null;
        }

        public bool TryGetValue(string path, out IWorkingValue value)
        {
            value = TryGetElement(path, out IWorkingElement element) ? element as IWorkingValue : null;
            return value != null;
        }

        public bool TryGetElement(string path, out IWorkingElement element)
        {
            element = DataModelPath.Resolve<IWorkingElement>(this, path, e => e.Parent, e => e.Root, (e, name) => (e as WorkingNode)?.elements.Find(c => c.Name == name));
            return element != null;
        }

        public void FireCustomAction(CustomActionEventArgs e)
        {
            e.Target = ActionTarget.CustomAction;
            ((ConsistentElement)ConsistentElement).RaiseAction(this, e);
        }

        public IEnumerator<IWorkingElement> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WorkingValue : WorkingElement, IWorkingValue, IWorkingValueInternal
    {
        private bool hasPendingValue;
        private object pendingValue;
        private bool hasShownValue;
        private object shownValue;
        private string shownUnit;

        public WorkingValue(IConsistentValue consistentValue)
            : this(consistentValue, null)
        {
        }

        internal WorkingValue(IConsistentValue consistentValue, IWorkingNode parent)
            : base(consistentValue, parent)
        {
        }

        private IConsistentValue Consistent
        {
            get { return (IConsistentValue)ConsistentElement; }
        }

        /// <summary>
        /// Gets the pending, else the shown, else the consistent value. Setting it makes the value
        /// pending and raises OnChange/External on the consistent value with this working value as
        /// sender; a read-only value is refused.
        /// </summary>
        public object Value
        {
            get { return hasPendingValue ? pendingValue : hasShownValue ? shownValue : Consistent.Value; }
            set
            {
                if (ReadOnly)
                {
                    throw new InvalidOperationException("The value '" + Name + "' is read-only.");
                }

                object oldValue = Value;
                pendingValue = value;
                hasPendingValue = true;
                ((ConsistentElement)ConsistentElement).RaiseAction(this, new ValueSetActionEventArgs(ActionTarget.OnChange | ActionTarget.External, oldValue, value));
            }
        }

        /// <summary>Checks a pending value against the range and the checks attached to the consistent value (their
        /// references are found from this value's node); <see cref="CheckResultCode.Failed"/> if one fails.</summary>
        public override CheckResultCode Check()
        {
            if (!hasPendingValue)
            {
                return CheckResultCode.None;
            }

            if (Range != null && !Range.Check(pendingValue))
            {
                return CheckResultCode.Failed;
            }

            foreach (CheckBase check in Consistent.Checks)
            {
                if (check.Check(this) == CheckResultCode.Failed)
                {
                    return CheckResultCode.Failed;
                }
            }

            return CheckResultCode.None;
        }

        public override bool Commit()
        {
            if (Check() != CheckResultCode.None)
            {
                return false;
            }

            if (hasPendingValue)
            {
                object value = pendingValue;
                hasPendingValue = false;
                hasShownValue = false;
                if (Consistent is ConsistentValue consistent)
                {
                    consistent.Assign(this, value, false);
                }
                else
                {
                    Consistent.Value = value;
                }
            }

            return true;
        }

        /// <summary>Gets the shown unit (the consistent one unless set); setting it changes the display only.</summary>
        public string Unit
        {
            get { return shownUnit ?? Consistent.Unit; }
            set
            {
                shownUnit = value;
                RaiseIfTargeted(ActionTarget.WorkingPropertyChange);
            }
        }

        public bool Enabled
        {
            get { return Consistent.Enabled; }
        }

        public bool ReadOnly
        {
            get { return Consistent.ReadOnly; }
        }

        public IRange Range
        {
            get { return Consistent.Range; }
        }

        public Type ValueType
        {
            get { return Value?.GetType(); }
        }

        /// <summary>Shows <paramref name="value"/> in place of the consistent one; a pending value is dropped.</summary>
        void IWorkingValueInternal.SetValue(object value)
        {
            hasPendingValue = false;
            pendingValue = null;
            shownValue = value;
            hasShownValue = true;
            RaiseIfTargeted(ActionTarget.WorkingPropertyChange);
        }
    }

    /// <summary>The working view of a read-only consistent value; its Value cannot be set by the user.</summary>
    public class WorkingReadOnlyValue : WorkingValue
    {
        public WorkingReadOnlyValue(IConsistentValue consistentValue)
            : this(consistentValue, null)
        {
        }

        internal WorkingReadOnlyValue(IConsistentValue consistentValue, IWorkingNode parent)
            : base(consistentValue, parent)
        {
        }
    }
}
