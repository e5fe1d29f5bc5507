namespace torneTec.ProjectExperimentControls.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Describes the collection
    /// </summary>
    /// <typeparam name="T">a type of object in collection</typeparam>
    public interface IModelCollection<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Reorders an existing item from oldIndex to newIndex within the list.
        /// </summary>
        void Move(int oldIndex, int newIndex);
    }
}
