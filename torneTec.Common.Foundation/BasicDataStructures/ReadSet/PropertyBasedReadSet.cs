/*
 * Mirrors into a set the elements a property gives for one fixed value. The set is filled at
 * construction and is cleared and filled again on every change of the property.
 */
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.BasicDataStructures.ReadSet
{
    /// <summary>The elements the property gives for one value (one element, or each of an enumerable), read anew each time.</summary>
    public class PropertyBasedReadSet<K, V> : Set<K>
    {
        public PropertyBasedReadSet(IProperty<V, object> property, V value)
        {
            Fill(property.GetValue(value));
            property.Changed += delegate
            {
                // The clear and the refill run between BeginTransaction and EndTransaction, as one
                // transaction of the set.
                BeginTransaction(true);
                Clear();
                Fill(property.GetValue(value));
                EndTransaction();
            };
        }

        private void Fill(object o)
        {
            // A K is added as itself. Any other enumerable except a string adds those of its
            // elements that are K, so a string is never split into characters. Anything else,
            // including null, adds nothing.
            if (o is K)
                Add((K)o);
            else if (o is IEnumerable && !(o is string))
                foreach (object e in (IEnumerable)o)
                    if (e is K)
                        Add((K)e);
        }
    }
}
