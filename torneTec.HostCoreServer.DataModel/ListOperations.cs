/*
 * Supplies two sequence helpers: a lazy cast of a non-generic sequence to a typed one, and a join
 * of any sequence's items into one string with a separator between them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace torneTec.HostCoreServer.LINQ
{
    public static class EnumerableExtensions
    {
        /// <summary>Gives the items of a non-generic sequence as <typeparamref name="T"/>.</summary>
        public static IEnumerable<T> Cast<T>(this IEnumerable source)
        {
            foreach (object item in source)
            {
                // The cast runs only as the result is enumerated, so an item that is not a T
                // throws InvalidCastException at that point, not when Cast is called.
                yield return (T)item;
            }
        }
    }
}

namespace torneTec.HostCoreServer.ListOperations
{
    public static class ListExtensions
    {
        /// <summary>Joins the items' texts with <paramref name="separator"/>.</summary>
        public static string ToString<T>(this IEnumerable<T> source, string separator)
        {
            var text = new StringBuilder();
            // The flag puts the separator only between items: 1, 2, 3 with ", " gives "1, 2, 3",
            // and an empty sequence gives "".
            bool first = true;
            foreach (T item in source)
            {
                if (!first)
                {
                    text.Append(separator);
                }

                // A null item adds no text, but the separators around it stay.
                text.Append(item);
                first = false;
            }

            return text.ToString();
        }
    }
}
