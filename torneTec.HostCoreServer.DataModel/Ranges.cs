using System;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    /// <summary>The set of values a data-model value may take.</summary>
    public interface IRange
    {
        /// <summary>Gets the type of the values in the range.</summary>
        Type ValueType { get; }

        /// <summary>True if <paramref name="value"/> lies in the range.</summary>
        bool Check(object value);
    }

    /// <summary>A range between a lower and an upper limit.</summary>
    public interface IMinMaxRange : IRange
    {
        object MinValue { get; }

        object MaxValue { get; }
    }

    /// <summary>A range that allows the listed items only.</summary>
    [Serializable]
    public class ItemRange<T> : IRange
    {
        public ItemRange(IEnumerable<T> items)
        {
            List = new List<T>(items);
        }

        public List<T> List { get; }

        public Type ValueType
        {
            get { return typeof(T); }
        }

        public bool Check(object value)
        {
            return value is T && List.Contains((T)value);
        }
    }

    /// <summary>A range between <see cref="MinValue"/> and <see cref="MaxValue"/>; each limit is inside or not.</summary>
    [Serializable]
    public class MinMaxRange<T> : IMinMaxRange where T : IComparable
    {
        public MinMaxRange(T minValue, T maxValue, bool minIncluded, bool maxIncluded)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            MinIncluded = minIncluded;
            MaxIncluded = maxIncluded;
        }

        public T MinValue { get; }

        public T MaxValue { get; }

        public bool MinIncluded { get; }

        public bool MaxIncluded { get; }

        object IMinMaxRange.MinValue
        {
            get { return MinValue; }
        }

        object IMinMaxRange.MaxValue
        {
            get { return MaxValue; }
        }

        public Type ValueType
        {
            get { return typeof(T); }
        }

        public bool Check(object value)
        {
            if (!(value is T))
            {
                return false;
            }

            int toMin = ((T)value).CompareTo(MinValue);
            int toMax = ((T)value).CompareTo(MaxValue);
            return (toMin > 0 || (MinIncluded && toMin == 0)) && (toMax < 0 || (MaxIncluded && toMax == 0));
        }
    }
}
