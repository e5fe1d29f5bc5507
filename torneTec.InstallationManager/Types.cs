using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace torneTec.InstallationManager
{
    /// <summary>
    /// A torneTec release, e.g. "2017-A", with the name it is shown with.
    /// </summary>
    public class TornetecRelease
    {
        public TornetecRelease(string release) : this(release, "torneTec Release " + release)
        {
        }

        public TornetecRelease(string release, string displayName)
        {
            Release = release;
            DisplayName = displayName;
        }

        public string Release { get; }

        public string DisplayName { get; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds the items one by one, so each raises its own change notification.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
