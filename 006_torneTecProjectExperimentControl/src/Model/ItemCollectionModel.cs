/*
 * Provides the observable child collection of a navigator item. It overrides the insert, remove,
 * move and clear hooks to keep the owner's separate LogicalChildren list in step with what is
 * shown. When the owner is hidden and not all items are shown, new items go into the display
 * collection of the nearest visible ancestor but stay logical children of the owner. Removal
 * disposes an item unless it is flagged as moving, so an item taken out during a move can be
 * reinserted elsewhere. Dispose clears the collection, which tears down every item, and then drops
 * the owner.
 */
using System;
using System.Collections.ObjectModel;
using torneTec.ProjectExperimentControls.Interfaces;

namespace torneTec.ProjectExperimentControls.Model
{
    public class ItemCollectionModel : ObservableCollection<INavigatorItemBase>, IModelCollection<INavigatorItemBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemCollectionModel"/> class.
        /// </summary>
        public ItemCollectionModel(INavigatorItemBase owner)
        {
            // The owner is dereferenced by RemoveItem, MoveItem and InsertItem, so it must be set
            // for those to work.
            this.Owner = owner;
        }

        public INavigatorItemBase Owner { get; set; }

        protected override void RemoveItem(int index)
        {
            INavigatorItemBase item = this.Items[index];

            // The item leaves the owner's logical list first. An item that is not a
            // NavigatorItemBaseModel passes null to Remove.
            this.Owner.LogicalChildren.Remove(item as NavigatorItemBaseModel);

            // Items flagged IsMoving are not disposed, so they survive being taken out and put
            // back elsewhere.
            if (item != null && !item.IsMoving)
            {
                (item as IDisposable)?.Dispose();
            }

            base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            // If either index is out of range, nothing is moved and no change notification is
            // raised.
            if (oldIndex >= 0 && oldIndex < this.Items.Count && newIndex >= 0 && newIndex < this.Items.Count)
            {
                INavigatorItemBase oldItem = this.Items[oldIndex];
                INavigatorItemBase newItem = this.Items[newIndex];

                if (oldItem != null && newItem != null && ((NavigatorItemBaseModel)oldItem).NavigatorItemInterface != null)
                {
                    NavigatorItemBaseModel navItemModel = oldItem as NavigatorItemBaseModel;
                    // For an experiment, only the new position is recorded on the underlying host
                    // item, through DependencyOrderPosition; LogicalChildren is not touched.
                    if (oldItem is ExperimentModel)
                    {
                        navItemModel.NavigatorItemInterface.DependencyOrderPosition = newIndex;
                    }
                    else
                    {
                        // The two displayed positions are translated into positions in the
                        // parent's LogicalChildren, which can also hold hidden items that are not
                        // shown here. The move happens only if both items are found.
                        int indexNewChildItem = ((NavigatorItemBaseModel)oldItem.Parent).LogicalChildren.IndexOf((NavigatorItemBaseModel)newItem);
                        int indexOldChildItem = ((NavigatorItemBaseModel)oldItem.Parent).LogicalChildren.IndexOf((NavigatorItemBaseModel)oldItem);

                        if (indexNewChildItem >= 0 && indexOldChildItem >= 0)
                        {
                            // Order change for item itself (independent from compliance folders)
                            this.Owner.LogicalChildren.Move(indexOldChildItem, indexNewChildItem);
                        }
                    }

                    // After any move of an item with a host interface, the moved item's logical
                    // parent is set to this collection's owner.
                    navItemModel.LogicalParentModel = this.Owner as NavigatorItemBaseModel;
                }

                base.MoveItem(oldIndex, newIndex);
            }
        }

        protected override void InsertItem(int index, INavigatorItemBase item)
        {
            if (item != null)
            {
                NavigatorItemBaseModel navItemModel = this.Owner as NavigatorItemBaseModel;

                // This defaults to the current logical count, so the new item is placed at the end
                // of the logical order.
                item.IndexInCollection = navItemModel.LogicalChildren.Count;

                if (this.Owner.IsHidden && !NavigatorItemBaseModel.ShowAllItems)
                {
                    // Climbs the ParentModelItem chain to the first visible ancestor; the result
                    // is null if every ancestor is hidden.
                    while (navItemModel != null && (navItemModel.IsHidden && !NavigatorItemBaseModel.ShowAllItems))
                    {
                        navItemModel = navItemModel.ParentModelItem;
                    }

                    ((NavigatorItemBaseModel)item).LogicalParentModel = this.Owner as NavigatorItemBaseModel;

                    // Visible items and folders are shown in that ancestor. Hidden non-folders are
                    // only tracked logically.
                    if (navItemModel != null && (!item.IsHidden || item.IsFolder))
                    {
                        navItemModel.Children.Add(item);
                    }

                    if (!this.Owner.LogicalChildren.Contains(item))
                    {
                        this.Owner.LogicalChildren.Add((NavigatorItemBaseModel)item);
                    }
                }
                else
                {
                    // IndexInCollection was just set to the logical count, so if it fits within
                    // the displayed count it replaces the requested index. For example, with 2
                    // logical children and 3 shown items, the item goes to position 2 whatever
                    // index was asked for.
                    if (item.IndexInCollection >= 0 && item.IndexInCollection < this.Items.Count)
                    {
                        index = item.IndexInCollection;
                    }

                    if (NavigatorItemBaseModel.ShowAllItems || !item.IsHidden)
                    {
                        base.InsertItem(index, item);
                    }
                    // The index is recorded even when a hidden item was not inserted.
                    item.IndexInCollection = index;
                }

                // In the visible branch this is the owner itself; in the hidden branch it is the
                // visible ancestor that was found, or null.
                if (navItemModel != null)
                {
                    // Guards against duplicates. In the visible branch the ancestor is the owner,
                    // so the item ends up in the owner's logical list exactly once.
                    if (!navItemModel.LogicalChildren.Contains((NavigatorItemBaseModel)item) && !this.Owner.LogicalChildren.Contains(item))
                    {
                        navItemModel.LogicalChildren.Add((NavigatorItemBaseModel)item);
                    }

                    ((NavigatorItemBaseModel)item).ParentModelItem = navItemModel;

                    if (((NavigatorItemBaseModel)item).LogicalParentModel == null)
                    {
                        ((NavigatorItemBaseModel)item).LogicalParentModel = this.Owner as NavigatorItemBaseModel;
                    }
                }
            }
        }

        protected override void ClearItems()
        {
            // Unlike RemoveItem, clearing uninitializes and disposes every item regardless of
            // IsMoving. The cast throws for any item that is not a NavigatorItemBaseModel.
            foreach (INavigatorItemBase item in this.Items)
            {
                NavigatorItemBaseModel navItem = ((NavigatorItemBaseModel)item);
                navItem.Unitialize();
                navItem.Dispose();
            }

            base.ClearItems();
        }

        /// <summary>
        /// Releases all resource used by the <see cref="ItemCollectionModel"/> object.
        /// </summary>
        /// <remarks>Call <see cref="ItemCollectionModel.Dispose"/> when you are finished using the <see cref="ItemCollectionModel"/>. The
        /// <see cref="ItemCollectionModel.Dispose"/> method leaves the <see cref="ItemCollectionModel"/> in an unusable state.
        /// After calling <see cref="ItemCollectionModel.Dispose"/>, you must release all references to the <see cref="ItemCollectionModel"/> so
        /// the garbage collector can reclaim the memory that the <see cref="ItemCollectionModel"/> was occupying.</remarks>
        public void Dispose()
        {
            this.OnDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the associated managed and unmanaged resources.
        /// </summary>
        protected virtual void OnDispose()
        {
            // Runs the ClearItems override, so every contained item is torn down before the owner
            // is dropped.
            this.ClearItems();
            this.Owner = null;
        }

        void IModelCollection<INavigatorItemBase>.Move(int oldIndex, int newIndex)
        {
            // Routes to ObservableCollection.Move, which in turn calls the MoveItem override
            // above.
            this.Move(oldIndex, newIndex);
        }
    }
}
