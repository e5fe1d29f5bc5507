using System;

namespace torneTec.HostCoreServer
{
    /// <summary>A consistency check attached to an element of the data model.</summary>
    [Serializable]
    public abstract class CheckBase
    {
        protected CheckBase(IConsistentElement element)
        {
            Element = element;
        }

        public IConsistentElement Element { get; }

        /// <summary>A check of the element against the elements at the reference paths (from the element's node).</summary>
        protected CheckBase(IConsistentElement element, string[] references) : this(element) { References = references ?? new string[0]; }

        public string[] References { get; } = new string[0];

        /// <summary>The message the last failed check submitted; null once it passes.</summary>
        public object LastCheckMessage { get; set; }

        /// <summary>The working elements at the reference paths, from the checked working node (or a value's node); null where none is.</summary>
        protected IWorkingElement[] GetWorkingReferences(IWorkingElement element) => System.Array.ConvertAll(References, path => ((element as IWorkingNode) ?? element.Parent) != null && ((element as IWorkingNode) ?? element.Parent).TryGetElement(path, out IWorkingElement found) ? found : null);

        public abstract CheckResultCode Check(IWorkingElement element);
    }

    /// <summary>The range of strings of at most a given number of characters.</summary>
    public class StringLengthRange : IRange
    {
        private readonly int maxLength;

        public StringLengthRange(int maxLength)
        {
            this.maxLength = maxLength;
        }

        public Type ValueType => typeof(string);

        public bool Check(object value)
        {
            return value is string text && text.Length <= maxLength;
        }
    }
}
