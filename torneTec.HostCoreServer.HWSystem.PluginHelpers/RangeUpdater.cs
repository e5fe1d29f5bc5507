using System;
using System.Linq;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>Gives a parameter a new range; a value outside it moves to the range's first item or nearest limit.</summary>
    public static class RangeUpdater<T> where T : IComparable
    {
        public static void Initialize(IConsistentValue parameter, IRange newRange)
        {
            parameter.Range = newRange;
            if (newRange.Check(parameter.Value))
            {
                return;
            }

            object value = parameter.Value;
            if (newRange is ItemRange<T> items && items.List.Count > 0)
            {
                value = items.List[0];
            }
            else if (newRange is MinMaxRange<T> limits)
            {
                value = value is T present && present.CompareTo(limits.MinValue) < 0 ? limits.MinValue : (object)limits.MaxValue;
            }

            ((IConsistentValueInternal)parameter).SetValue(value);
        }

        /// <summary>Lets the plugin's update method set the new range (and carry the value over).</summary>
        public static void Initialize(IConsistentValue parameter, RangeUpdateMethod updateMethod, object[] dependencies, IRange newRange)
        {
            // while the method carries the value over, the old and the new items are both valid
            if (parameter.Range is ItemRange<T> oldItems && newRange is ItemRange<T> newItems)
            {
                parameter.Range = new ItemRange<T>(oldItems.List.Concat(newItems.List));
            }

            updateMethod(parameter, null, newRange, dependencies ?? new object[0]);
        }
    }
}
