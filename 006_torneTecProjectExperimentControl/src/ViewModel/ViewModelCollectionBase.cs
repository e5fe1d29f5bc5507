/*
 * Keeps an observable list of view models in step with a sequence of models. Each model is wrapped
 * by the creation function, and when the source raises collection changes, adds, removals,
 * replacements and moves are repeated at the same positions. View models leaving the list are
 * uninitialized and disposed, except single removals of items in a drop operation or a filtered
 * view. The source can be swapped at any time, and CleanUp or Dispose detaches from it, drops both
 * functions and disposes the remaining view models while leaving them in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace torneTec.ProjectExperimentControls.ViewModel
{
    public class ViewModelCollectionBase<TViewModelClass, TModelClass> :
        ObservableCollection<TViewModelClass>, IDisposable
        where TViewModelClass : NavigatorItemBaseViewModel
    {
        private IEnumerable<TModelClass> sourceCollection;

        /// <summary>
        /// All three arguments are required, and the list is filled right away in source order.
        /// </summary>
        public ViewModelCollectionBase(IEnumerable<TModelClass> sourceCollection,
            Func<TModelClass, TViewModelClass> createFunction,
            Func<TViewModelClass, TModelClass> getModelFunction)
        {
            if (sourceCollection == null)
            {
                throw new ArgumentNullException("sourceCollection");
            }

            if (createFunction == null)
            {
                throw new ArgumentNullException("createFunction");
            }

            if (getModelFunction == null)
            {
                throw new ArgumentNullException("getModelFunction");
            }

            this.sourceCollection = sourceCollection;
            this.CreateViewModelFunction = createFunction;
            this.GetModelFunction = getModelFunction;
            this.InitCollection();
        }

        public IEnumerable<TModelClass> SourceCollection
        {
            get
            {
                return this.sourceCollection;
            }

            // Assigning a new source runs the initial fill again. The handler on the previous
            // source is removed and the existing items are cleared first.
            set
            {
                // A null source throws ApplicationException and leaves the current source and
                // items untouched.
                if (value == null)
                {
                    throw new ApplicationException(
                        "The source collection cannot not be null.");
                }

                var oldCollection = this.sourceCollection as INotifyCollectionChanged;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= this.SourceCollectionChanged;
                }

                this.ClearItems();

                this.sourceCollection = value;
                this.InitCollection();
            }
        }

        /// <summary>
        /// Used for every model wrapped; CleanUp sets it to null, and a later SourceCollection
        /// assignment then falls back to CreateViewModelObject.
        /// </summary>
        public Func<TModelClass, TViewModelClass> CreateViewModelFunction { get; set; }

        public Func<TViewModelClass, TModelClass> GetModelFunction { get; set; }

        private void SourceCollectionChanged(
            object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // Counts inserted items so several new models keep their order: with
                    // NewStartingIndex 2, Count 5 and new models A and B, A goes to 2 and B to 3.
                    int shift = 0;
                    foreach (TModelClass newModelItem in e.NewItems)
                    {
                        // Check if Add(modelance) or Insert(index, modelance) should be called. If the
                        // NewStartingIndex is -1 or the Count equals NewStartingIndex or is
                        // less than the NewStartingIndex, the modelance has to be added with Add function.
                        // Otherwise the modelance has to be inserted at the given position.
                        if (-1 == e.NewStartingIndex
                            || this.Count == e.NewStartingIndex
                            || this.Count <= e.NewStartingIndex)
                        {
                            this.Add(this.CreateViewModelFunction(newModelItem));
                        }
                        else
                        {
                            this.Insert(
                                e.NewStartingIndex + shift,
                                this.CreateViewModelFunction(newModelItem));

                            ++shift;
                        }
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:

                    // Removes at the same index once for each old item, because the list shrinks
                    // after each call. With OldStartingIndex 1 and three old items, RemoveAt runs
                    // three times at 1. The bound check skips an index that has run past the end.
                    for (int index = 0; index < e.OldItems.Count; ++index)
                    {
                        if (e.OldStartingIndex < Count)
                        {
                            this.RemoveAt(e.OldStartingIndex);
                        }
                    }

                    break;

                case NotifyCollectionChangedAction.Replace:

                    // Each new view model is inserted in front of the one it replaces, which
                    // shifts the old one up by one. With OldStartingIndex 4 and one item, the new
                    // one lands at 4 and RemoveAt(5) drops the old one through RemoveItem.
                    int subIndex = 0;
                    foreach (TModelClass newModelItem in e.NewItems)
                    {
                        this.Insert(
                            e.OldStartingIndex + subIndex,
                            this.CreateViewModelFunction(newModelItem));

                        this.RemoveAt(e.OldStartingIndex + subIndex + 1);
                        ++subIndex;
                    }

                    break;

                // Only the single item at OldStartingIndex is moved, and only when both indexes
                // lie inside the list; otherwise the event is ignored.
                case NotifyCollectionChangedAction.Move:

                    if (e.OldStartingIndex < Count
                        && e.OldStartingIndex >= 0
                        && e.NewStartingIndex >= 0
                        && e.NewStartingIndex < Count)
                    {
                        this.Move(e.OldStartingIndex, e.NewStartingIndex);
                    }

                    break;

                // Clears and disposes all view models but does not read the source again, so the
                // list stays empty until the source raises Add events.
                case NotifyCollectionChangedAction.Reset:

                    var newCollection =
                        this.SourceCollection as INotifyCollectionChanged;

                    if (newCollection != null)
                    {
                        newCollection.CollectionChanged -= this.SourceCollectionChanged;
                    }

                    this.ClearItems();

                    if (newCollection != null)
                    {
                        newCollection.CollectionChanged += this.SourceCollectionChanged;
                    }

                    break;

                default:

                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reached through Clear, Reset and the SourceCollection setter. Each view model is
        /// uninitialized, and disposed when it implements IDisposable, before the base clear raises
        /// its Reset notification.
        /// </summary>
        protected override void ClearItems()
        {
            // Dispose child viewmodels.
            foreach (TViewModelClass viewmodel in this)
            {
                viewmodel.Uninitialize();

                IDisposable con = viewmodel as IDisposable;
                if (con != null)
                {
                    con.Dispose();
                }
            }

            // Call base class:
            base.ClearItems();
        }
        
        /// <summary>
        /// Runs for Remove and RemoveAt, including the removal step of a replace. View models
        /// flagged IsInDropOperation or IsInFilteredView leave the list without being uninitialized
        /// or disposed.
        /// </summary>
        protected override void RemoveItem(System.Int32 index)
        {
            TViewModelClass viewmodel = this.Items[index];
            NavigatorItemBaseViewModel filteritem = viewmodel;
            if (filteritem != null && !filteritem.IsInDropOperation && !filteritem.IsInFilteredView)
            {
                filteritem.Uninitialize();

                // Dispose child viewmodels.
                filteritem.Dispose();
            }

            // Call base class:
            base.RemoveItem(index);
        }

        /// <summary>
        /// Fallback installed by InitCollection when GetModelFunction is null; it throws unless a
        /// derived class overrides it.
        /// </summary>
        protected virtual TModelClass GetModelObject(TViewModelClass viewModel)
        {
            throw new ApplicationException(
                "The GetModelObject method needs to be overridden, or the getModelFunction must be specified.");
        }

        /// <summary>
        /// Fallback installed by InitCollection when CreateViewModelFunction is null; it throws on
        /// the first model unless a derived class overrides it.
        /// </summary>
        protected virtual TViewModelClass CreateViewModelObject(
            TModelClass modelClass)
        {
            throw new ApplicationException(
                "The CreateViewModelObject method needs to be overridden, or the createViewModelFunction must be specified.");
        }

        private void AddMembers(IEnumerable<TModelClass> collection)
        {
            foreach (TModelClass address in collection)
            {
                this.Add(this.CreateViewModelFunction(address));
            }
        }

        /// <summary>
        /// Installs fallbacks for any null function, then subscribes to the source's change events
        /// when it has them, before copying the current models.
        /// </summary>
        private void InitCollection()
        {
            if (SourceCollection == null)
            {
                throw new ApplicationException(
                    "The source collection could not be null.");
            }

            if (CreateViewModelFunction == null)
            {
                CreateViewModelFunction = CreateViewModelObject;
            }

            if (GetModelFunction == null)
            {
                GetModelFunction = GetModelObject;
            }

            var newCollection = sourceCollection as INotifyCollectionChanged;
            if (newCollection != null)
            {
                newCollection.CollectionChanged += SourceCollectionChanged;
            }

            this.AddMembers(sourceCollection);
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.CleanUp();
        }

        /// <summary>
        /// Detaches from the source and nulls it and both functions, then uninitializes and
        /// disposes each view model, which stays in the list. A later SourceCollection assignment
        /// clears those items through ClearItems, running Uninitialize and Dispose on them again.
        /// </summary>
        public void CleanUp()
        {
            var basecollection = sourceCollection as INotifyCollectionChanged;
            if (basecollection != null)
            {
                basecollection.CollectionChanged -= SourceCollectionChanged;
            }

            CreateViewModelFunction = null;
            GetModelFunction = null;

            sourceCollection = null;

            foreach (TViewModelClass viewmodel in this)
            {
                viewmodel.Uninitialize();

                ((IDisposable)viewmodel).Dispose();
            }

            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
