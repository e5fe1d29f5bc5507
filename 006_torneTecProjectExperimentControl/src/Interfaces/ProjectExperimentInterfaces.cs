/*
 * Defines the model contracts for the navigator tree. A base item holds identity, display, state
 * flags, icons, parent and child links, and tree operations. A root item adds context menus,
 * shortcuts, drag-and-drop and the tree view callback. A project root tracks one active experiment
 * among its experiment items. Changes are signalled through events with no arguments, so handlers
 * must read the new state back from the item.
 */
namespace torneTec.ProjectExperimentControls.Interfaces
{
    using System;
    using torneTec.Common.Types.Utilities;
    using torneTec.ProjectExperimentInternalLib5;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Model interface of a navigator tree item.
    /// </summary>
    public interface INavigatorItemBase
    {
        event IconSourceChangedEventHandler IconSourceChanged;

        event SelectedEventHandler SelectionChanged;

        event CheckedEventHandler CheckedStateChanged;

        event ExpandedEventHandler ExpandedStateChanged;

        event ExtendedFlagsEventHandler ExtendedFlagsChanged;

        event ActiveStateChangedEventHandler ActiveStateChanged;

        event FlagsEventHandler FlagsChanged;

        event ModifiedFlagChangedEventHandler ModifiedFlagChanged;

        event DisplayNameChangedEventHandler DisplayNameChanged;

        bool Modified { get; set; }

        /// <summary>
        /// New models get this from the native item's integer type; the provider treats
        /// test-environment items specially and selects them when it creates them.
        /// </summary>
        ItemType Type { get; set; }

        string Version { get; }

        string ToolTipText { get; }

        bool CanEditName { get; }

        /// <summary>
        /// If this is set on an item being removed, the provider keeps its model alive and skips
        /// in-place editing for the next added test-environment item.
        /// </summary>
        bool IsMoving { get; set; }

        /// <summary>
        /// The provider turns this on for a newly added item only if its name is editable, no move
        /// is running, quiet mode is off and it has no children.
        /// </summary>
        bool IsInInplaceEditingMode { get; set; }

        string DisplayName { get; set; }

        string StoragePath { get; set; }

        string FullPath { get; }

        /// <summary>
        /// Copied from the native item's flags when the provider creates a model for an added item.
        /// </summary>
        int Flags { get; set; }

        bool IsReadonly { get; }

        bool ItemInfoReadOnly { get; }

        bool IsGrayed { get; }

        bool ItemInfoVisible { get; }

        int ExtendedFlags { get; set; }

        int UserDataLong { get; set; }

        string Name { get; set; }

        string Creator { get; set; }

        long UniqueId { get; set; }

        long LinkedItemId { get; set; }

        string EntityId { get; set; }

        int IconId { get; set; }

        int StateIconId { get; set; }

        int OverlayIconId { get; set; }

        BitmapSource IconSource { get; }

        BitmapSource OverlayIconSource { get; }

        bool HasStateImage { get; }

        string ComponentName { get; set; }

        string Targets { get; set; }

        tagColorValue TextColor { get; set; }

        bool HasDefaultColor { get; }

        /// <summary>
        /// The provider removes an item from the tree only when this is set, and detaches the item
        /// through the parent's Children.
        /// </summary>
        INavigatorItemBase Parent { get; }

        INavigatorItemBase LinkedItem { get; set; }

        bool IsHidden { get; }

        bool IsFaded { get; }

        bool IsEnabled { get; }

        int IndexInCollection { get; set; }

        int DependencyOrderPosition { get; set; }

        /// <summary>
        /// Adds Move to the list and its change notifications.
        /// </summary>
        IModelCollection<INavigatorItemBase> Children { get; }

        /// <summary>
        /// For hidden items, the provider also strips these entries from the parent's Children
        /// before clearing this list, so both lists can hold the same models.
        /// </summary>
        ObservableCollection<INavigatorItemBase> LogicalChildren { get; }

        IItemInfo ItemInfoValue { get; set; }

        bool IsItemChecked { get; set; }

        INavigatorRootItem NavigatorRootItemParent { get; }

        /// <summary>
        /// The provider sets this to true on each model it builds for an added non-experiment item.
        /// </summary>
        bool IsActive { get; set; }

        bool IsItemSelected { get; set; }

        bool IsMultiSelectable { get; }

        bool IsDeletable { get; }

        bool IsGroupable { get; }

        bool IsGroup { get; }

        bool IsCheckable { get; }

        bool IsMultiSelected { get; set; }

        bool IsItemExpanded { get; set; }

        bool IsCheckBoxEnabled { get; set; }

        bool IsFolder { get; }

        bool IsLink { get; }

        /// <summary>
        /// This is the native item behind the model; the provider reloads the whole tree from the
        /// project's value and matches filter lists against it.
        /// </summary>
        IDSNavigatorItem7 NavigatorItemInterface { get; }

        bool IsToBeDeleted { get; }

        bool IsParentOf(INavigatorItemBase childItem);

        bool IsSameType(INavigatorItemBase itemToCompare);

        /// <summary>
        /// The provider passes the native item's unique id and treats null as not found in this
        /// subtree.
        /// </summary>
        INavigatorItemBase FindItemById(long uniqueId);

        int IndexOf();

        void Move(int oldIndex, int newIndex, bool notify = false, bool parentHasChanged = false);

        void DeselectItems();

        /// <summary>
        /// The provider calls this on the project before Dispose when it tears the project down.
        /// </summary>
        void Unitialize();

        bool IsParentOfGroup(INavigatorItemBase dropTarget);

        void MoveTo(INavigatorItemBase newParent);

        bool CanBeDropped();

        bool ExecuteDefaultCommand();

        void InsertGroupCommand();

        void Delete();

        void Select();

        void Deselect();

        int GetHierachyIndex();

        void AddGroup();
    }

    /// <summary>
    /// Navigator tree root item
    /// Container for a project and events
    /// Project itself isn't an item
    /// It is used for public commands etc..
    /// </summary>
    public interface INavigatorRootItem : INavigatorItemBase
    {
        /// <summary>
        /// The provider passes its own callback into the project model when it loads that model.
        /// </summary>
        INavigatorTreeCallback TreeViewCallback { get; set; }

        bool ProvideCommandsForSelectedItems(double menuPositionX, double menuPositionY);
        bool ProvideCommandsForSelectedItems(double menuPositionX, double menuPositionY, List<INavigatorItemBase> selectedItemsList);

        bool HandleContextCommandShortcuts(uint wParam, uint lParam, int msg);

        void NotifySelectionChanged(bool checkedItems);

        void ToggleView();

        bool CanDragSelectedItems();

        bool CanDropSelectedItems(INavigatorItemBase dropTarget);

        bool DoDrop(NavigatorItems itemsList, INavigatorItemBase dropTarget, bool showContextMenu, double menuPositionX, double menuPositionY, out bool handled);
        bool DoDropData(INavigatorItemBase dropTarget, object dropData, bool showContextMenu, double menuPositionX, double menuPositionY);
    }

    /// <summary>
    /// Model interface of the project. Based on navigator root item
    /// </summary>
    public interface IProject : INavigatorRootItem
    {
        /// <summary>
        /// Gets or sets the active experiment.
        /// </summary>
        /// <value>The active experiment.</value>
        IExperiment ActiveExperiment { get; set; }

        /// <summary>
        /// Gets a list of experiment-type navigtorItems
        /// </summary>
        /// <value>The experiments.</value>
        IModelCollection<INavigatorItemBase> Experiments { get; }

        /// <summary>
        /// Marks a experiment to be active experiment
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        void ActivateExperiment(IExperiment experiment);
    }

    #region Events

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void DisplayNameChangedEventHandler();

    #endregion
}
