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
