namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>
    /// Wraps a value, so that the same value can stand more than once in a view; it shows as the
    /// wrapped value.
    /// </summary>
    public class ToStringWrapper<T>
    {
        public ToStringWrapper(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }
}
