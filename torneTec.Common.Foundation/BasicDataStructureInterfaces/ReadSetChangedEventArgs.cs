using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>The elements added to and removed from a read set by one change.</summary>
    public class ReadSetChangedEventArgs<T> : EventArgs
    {
        public ReadSetChangedEventArgs(IEnumerable<T> added, IEnumerable<T> removed)
        {
            Added = added;
            Removed = removed;
        }

        public IEnumerable<T> Added { get; private set; }

        public IEnumerable<T> Removed { get; private set; }

        /// <summary>The elements whose contents changed (marked true), where the change is theirs.</summary>
        public ExtendedDictionaryBiDir<T, bool> Changed { get; set; }
    }
}
