using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.ProjectExperimentControls.ViewModel;

namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
    /// <summary>
    /// Addition to WPF UI items to give tree view items a multiselection behavior like in the windows explorer.
    /// </summary>
    public class MultiSelectionBehavior : TreeViewHelper
    {
        #region attached dependency properties
        /// <summary>
        /// List of all items currently selected by the user
        /// </summary>
        public static readonly List<NavigatorItemBaseViewModel> MultiSelectionList = new();

        /// <summary>
        /// The dependency property to use the multiselection attached property on a UI element and bind it to a source.
        /// </summary>
        public static readonly DependencyProperty SelectedListProperty =
            DependencyProperty.RegisterAttached(
                "SelectedList",
                typeof(List<NavigatorItemBaseViewModel>),
                typeof(MultiSelectionBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// Attached dependency properties used for enabling and disabling of multiselection feature 
        /// on the specific tree views added to the user control which feature this behavior. 
        /// </summary>
        public static readonly DependencyProperty DisableMultiSelectionProperty =
                DependencyProperty.RegisterAttached(
                    "DisableMultiSelection",
                    typeof(bool?),
                    typeof(MultiSelectionBehavior),
                    new PropertyMetadata(null, OnDisableMultiSelectionChanged));
        #endregion


        #region variables
        /// <summary>
        /// enumeration to control the current selection mode of the tree view
        /// </summary>
        public enum SelectionMode
        {
            /// <summary>
            /// selection mode single selection
            /// </summary>
            ModeSingleSelection,

            /// <summary>
            /// selection mode multiselection
            /// </summary>
            ModeMultiSelection
        }

        /// <summary>
        /// Gets the type of selection mode the current selected item allow. 
        /// Either single or multiselection.
        /// </summary>
        public static SelectionMode CurrentSelectionMode { get => selectionMode; }

        /// <summary>
        /// This is shared by every tree view that uses the behavior. AddItemToList sets it again on
        /// each change, and CheckForSingleSelection reads it.
        /// </summary>
        private static SelectionMode selectionMode = SelectionMode.ModeSingleSelection;

        /// <summary>
        /// Gets or sets the currently used type of IKeyBoard implementation.
        /// </summary>
        public static IKeyBoard KeyBoardHandler
        {
            get
            {
                keyboardHandler ??= new KeyBoardHandler();
                return keyboardHandler;
            }
            set
            {
                keyboardHandler = value;
            }
        }

        private static IKeyBoard keyboardHandler;

        /// <summary>
        /// This is set while a selection change is being processed, so that SelectedItemChanged,
        /// which the tree view raises in response, does not apply the same change a second time.
        /// </summary>
        private static bool inSelectionChangehandling;
        /// <summary>
        /// This is true only between a right-button press and the next left-button press or key
        /// press. While it is set, AddItemToList does not toggle with Ctrl, range handling is
        /// skipped, and CheckForSingleSelection keeps an existing multi-selection.
        /// </summary>
        private static bool rightClick;
        private static DateTime lastClickTime;

        private static WeakReference lastSender;

        /// <summary>
        /// When this is false, meaning the button is still down, CheckForSingleSelection keeps a
        /// multi-selection that contains the clicked item, so the whole group can be dragged. The
        /// release then collapses it to a single item.
        /// </summary>
        private static bool mouseButtonReleased;

        /// <summary>
        /// This is set when Space is pressed in checkbox mode and cleared on any KeyUp, so that
        /// checking an item does not extend the range.
        /// </summary>
        private static bool isCurrentlyCheckingAllItems;
        private static NavigatorItemBaseViewModel lastClickedItem;
        /// <summary>
        /// This is true while Shift+Up or Shift+Down is held. It routes HandleSelectionChange to
        /// keyboard neighbour handling instead of the mouse range logic.
        /// </summary>
        private static bool inKeyHandling;
        #endregion

        #region Attached properties
        /// <summary>
        /// Gets the list of multiple selected items.
        /// </summary>
        /// <param name="treeView">The tree view listing the selection</param>
        /// <returns>List of multi selected items.</returns>
        public static List<NavigatorItemBaseViewModel> GetSelectedList(TreeView treeView)
        {
            return (List<NavigatorItemBaseViewModel>)treeView.GetValue(SelectedListProperty);
        }

        /// <summary>
        /// Set the list of multiple selected items
        /// </summary>
        /// <param name="treeView">The tree view to set the list for</param>
        /// <param name="multiSelectionList">The list of multi selected items</param>
        public static void SetSelectedList(TreeView treeView, List<NavigatorItemBaseViewModel> multiSelectionList)
        {
            treeView?.SetValue(SelectedListProperty, multiSelectionList);
        }

        /// <summary>
        /// Attached dependency property that controls whether the multiselection feature of the attached dependency
        /// object is disabled.
        /// </summary>
        /// <param name="treeView">The tree view to get the setting from</param>
        /// <returns>true if multiselection is disabled</returns>
        public static bool GetDisableMultiSelection(TreeView treeView)
        {
            // This throws if the property was never set, because the default value is null and
            // unboxing null to bool fails.
            return (bool)treeView.GetValue(DisableMultiSelectionProperty);
        }

        /// <summary>
        /// Attached dependency property that controls whether the multiselection feature of the attached dependency
        /// object is disabled.
        /// </summary>
        /// <param name="treeView">The tree view to get the setting from</param>
        /// <param name="value">The status of multiselection</param>
        public static void SetDisableMultiSelection(TreeView treeView, bool value)
        {
            treeView.SetValue(DisableMultiSelectionProperty, value);
        }
        #endregion

        #region Internal Methods
        private static void OnDisableMultiSelectionChanged(
            DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // guard against bad values
            if (source is TreeView treeView && e.NewValue != null)
            {
                // hook correct event depending on bool value
                INotifyCollectionChanged tempCollection = treeView.Items;
                if ((bool)e.NewValue == false)
                {
                    // These subscriptions are made on the tree view and on its Items collection.
                    // The handler methods are static, so every attached tree view shares the
                    // fields above.
                    tempCollection.CollectionChanged += OnCollectionChanged;
                    treeView.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
                    treeView.PreviewMouseRightButtonDown += PreviewMouseRightButtonDown;
                    treeView.PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUp;
                    treeView.MouseLeftButtonUp += MouseLeftButtonUp;
                    treeView.PreviewKeyDown += PreviewKeyDown;
                    treeView.PreviewKeyUp += PreviewKeyUp;
                    treeView.KeyUp += KeyUp;
                    treeView.SelectedItemChanged += SelectedItemChanged;
                    treeView.LostKeyboardFocus += LostFocus;
                    treeView.GotKeyboardFocus += GotFocus;
                }
                else
                {
                    tempCollection.CollectionChanged -= OnCollectionChanged;
                    treeView.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
                    treeView.PreviewMouseRightButtonDown -= PreviewMouseRightButtonDown;
                    treeView.PreviewMouseLeftButtonUp -= PreviewMouseLeftButtonUp;
                    treeView.MouseLeftButtonUp -= MouseLeftButtonUp;
                    treeView.PreviewKeyDown -= PreviewKeyDown;
                    treeView.PreviewKeyUp -= PreviewKeyUp;
                    treeView.KeyUp -= KeyUp;
                    treeView.SelectedItemChanged -= SelectedItemChanged;
                    treeView.LostKeyboardFocus -= LostFocus;
                    treeView.GotKeyboardFocus -= GotFocus;
                }
            }
        }

        private static void OnCollectionChanged(
            object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Only Reset is handled. Items that are added or removed one at a time keep their
                // place in the selection list.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // clear all of the selection flags the next time we get a 
                    // null mutli selection list
                    foreach (NavigatorItemBaseViewModel item in MultiSelectionList)
                    {
                        item.IsItemSelected = false;
                        item.IsMultiSelected = false;
                    }

                    MultiSelectionList.Clear();
                    break;
            }
        }

        private static void LostFocus(object sender, RoutedEventArgs e)
        {
            // guard against bad values
            if (sender is TreeView treeView && treeView.DataContext is ProjectsViewModel projectsViewModel)
            {
                projectsViewModel.LostFocus();
            }

            // Only the active highlight is turned off here. The items stay in the list, so
            // GotFocus can restore the highlight.
            foreach (NavigatorItemBaseViewModel item in MultiSelectionList)
            {
                if (item != null)
                {
                    item.IsItemSelectionActive = false;
                }
            }
        }

        private static void GotFocus(object sender, RoutedEventArgs e)
        {
            // guard against bad values
            if (sender is TreeView treeView && treeView.DataContext is ProjectsViewModel projectsViewModel)
            {
                projectsViewModel.GotFocus();
            }

            // selection gets reset automatically, so reselect selected items
            RefocusSelectedItems();
        }

        private static void RefocusSelectedItems()
        {
            foreach (NavigatorItemBaseViewModel item in MultiSelectionList)
            {
                item.IsItemSelectionActive = true;
            }
        }

        private static void SelectedItemChanged(
            object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // guard against bad values
            if (sender is TreeView treeView && !IsInADragOperation())
            {
                ProjectsViewModel projectsViewModel = treeView.DataContext as ProjectsViewModel;

                // prevent reentrance
                if (!inSelectionChangehandling)
                {
                    inSelectionChangehandling = true;

                    try
                    {
                        if (MultiSelectionList.Count > 0)
                        {
                            bool controlKey = KeyBoardHandler.IsKeyDown(Key.LeftCtrl) ||
                                              KeyBoardHandler.IsKeyDown(Key.RightCtrl);

                            // A plain selection change, without Ctrl and not from a checkbox
                            // toggle, is treated like a click. The newly selected item is tested
                            // against the last list entry, which acts as the anchor. With Ctrl
                            // held or during checking, the existing set is kept instead.
                            if (!controlKey && !isCurrentlyCheckingAllItems)
                            {
                                // get the last item added to the selection list to use as a anchor
                                NavigatorItemBaseViewModel alreadySelectedItem = MultiSelectionList[MultiSelectionList.Count - 1];
                                if (treeView.SelectedItem is NavigatorItemBaseViewModel navigatorItemLastSelected &&
                                    navigatorItemLastSelected != alreadySelectedItem)
                                {
                                    AddItemToList(navigatorItemLastSelected, alreadySelectedItem);
                                    CheckForSingleSelection(navigatorItemLastSelected, treeView);
                                }
                            }
                            else
                            {
                                PreserveSelectionOnSelectedItems();
                            }
                        }
                    }
                    finally
                    {
                        inSelectionChangehandling = false;
                    }
                }

                // This runs even when the reentrance guard skipped the work above, so the view
                // model always follows the tree view's current item.
                if (projectsViewModel != null)
                {
                    projectsViewModel.SelectedItem = treeView.SelectedItem as NavigatorItemBaseViewModel;
                }
            }
        }

        private static void PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool shift = KeyBoardHandler.IsKeyDown(Key.LeftShift) || KeyBoardHandler.IsKeyDown(Key.RightShift);
            rightClick = false;
            if (shift)
            {
                // check for shift and up/down key, because there are two ways.
                // a) change from up to shift + down or vice versa, then items will deselect between
                // the first and subsequent item, this is not wanted here
                // b) key is down from the start of the selection, items will not deselect in between the
                // selection again, that is wanted here.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    inKeyHandling = true;
                    // A true result marks the key as handled, which stops the tree view's own
                    // move. The neighbour that was computed becomes the selection instead.
                    e.Handled = HandleSelectionChange(sender, e, true, e.Key == Key.Up);
                }
            }

            if (e.Key == Key.Space)
            {
                if (sender is TreeView treeView && treeView.DataContext is ProjectsViewModel projectsViewModel)
                {
                    isCurrentlyCheckingAllItems = projectsViewModel.IsCheckBoxMode;
                }
            }
        }

        private static void KeyUp(object sender, KeyEventArgs e)
        {
            isCurrentlyCheckingAllItems = false;
        }

        private static void PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                inKeyHandling = false;
            }
        }

        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bool shift = KeyBoardHandler.IsKeyDown(Key.LeftShift) || KeyBoardHandler.IsKeyDown(Key.RightShift);
            bool control = KeyBoardHandler.IsKeyDown(Key.LeftCtrl) || KeyBoardHandler.IsKeyDown(Key.RightCtrl);
            rightClick = false;
            mouseButtonReleased = false;
            // A mouse press ends any keyboard range that is in progress, so the next change is
            // treated as a mouse selection.
            inKeyHandling = false;

            // Shift plus a click extends the range unless a drag is running. Ctrl plus a click is
            // left for the button release, where AddItemToList toggles the item.
            if (shift)
            {
                if (!IsInADragOperation())
                {
                    HandleSelectionChange(sender, e, true, false);
                }
            }
            else
            {
                if (!control)
                {
                    HandleSelectionChange(sender, e, false, false);
                }
            }
        }

        private static void PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            bool shift = KeyBoardHandler.IsKeyDown(Key.LeftShift) || KeyBoardHandler.IsKeyDown(Key.RightShift);
            rightClick = false;
            mouseButtonReleased = true;
            var item = (sender as TreeView)?.SelectedItem as NavigatorItemBaseViewModel;
            var enabled = true;
            if (item != null)
            {
                // While the selected item is being edited in place, releasing the button does
                // nothing, so the editor keeps the selection. If SourceInterface is null, the
                // comparison with false fails, so the release is ignored as well.
                enabled = item.SourceInterface?.IsInInplaceEditingMode == false;
            }

            if (enabled)
            {
                if (!shift)
                {
                    // when mousebutton is released, the selection is handled
                    HandleSelectionChange(sender, e, false, false);
                }

                ProjectsViewModel projectsViewModel = (sender as TreeView)?.DataContext as ProjectsViewModel;
                if (projectsViewModel != null)
                {
                    TreeViewItem treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
#pragma warning disable S1854 // Unused assignments should be removed
                    NavigatorItemBaseViewModel navigatorItemLastSelected = treeViewItem?.DataContext as NavigatorItemBaseViewModel;
#pragma warning restore S1854 // Unused assignments should be removed
                }
            }
        }

        // check for external drag drop, clear selection here if item is draggable
        private static bool IsInADragOperation()
        {
            // A drag counts as running when any selected item reports that it is moving. Selection
            // changes are then suppressed, so the group being dragged is not split up.
            return MultiSelectionList.Any(item => item.SourceInterface?.IsMoving ?? false);
        }

        private static void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // "click" event does not distinguish between single click and double clicke, thus must handle this here
            bool isDoubleClickEvent = false;
            DateTime newDateTime = DateTime.Now;
            // Two releases of the left button on the same sender less than 200 ms apart count as a
            // double click. The sender is kept in a weak reference, so a tree view that has been
            // closed can still be collected.
            if ((newDateTime - lastClickTime).TotalMilliseconds < 200
                && lastSender != null && lastSender.IsAlive && lastSender.Target == sender)
            {
                isDoubleClickEvent = true;
            }

            lastClickTime = newDateTime;
            // The sender has to be stored again on every click, because the next click compares
            // against it.
            lastSender = new WeakReference(sender);
            SendClickedEvent(sender, isDoubleClickEvent);
        }

        private static void PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeView treeView = sender as TreeView;

            bool handled = false;
            if (treeView != null)
            {
                // Check whether the mouse right button click is clicking on the tree view item. 
                TreeViewItem treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
                // A right click on the empty area below the items clears the whole selection and
                // the view model's item. A tree view with no items is left alone.
                if (treeView.HasItems && treeViewItem == null)
                {
                    // First set the selection property of TreeViewItem to false
                    foreach (NavigatorItemBaseViewModel item in MultiSelectionList)
                    {
                        item.IsItemSelected = false;
                        item.IsMultiSelected = false;
                    }

                    MultiSelectionList.Clear();
                    ProjectsViewModel projectsViewModel = treeView.DataContext as ProjectsViewModel;
                    if (projectsViewModel != null)
                    {
                        projectsViewModel.SelectedItem = null;
                    }

                    handled = true;
                }
            }

            if (!handled)
            {
                bool shift = KeyBoardHandler.IsKeyDown(Key.LeftShift) || KeyBoardHandler.IsKeyDown(Key.RightShift);
                rightClick = true;
                mouseButtonReleased = false;
                inKeyHandling = false;
                // A right click on an item goes through the normal path with rightClick set, so it
                // does not toggle, and a multi-selection that contains the item is kept for the
                // context menu.
                HandleSelectionChange(sender, e, shift, false);
            }
        }

        private static bool HandleSelectionChange(
            object sender,
            RoutedEventArgs e,
            bool selectItemsInBetween,
            bool keyUp)
        {
            bool cancelSelectionChanged = false;

            // prevent reentrance
            inSelectionChangehandling = true;

            try
            {
                TreeView treeView = sender as TreeView;
                TreeViewItem treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);

                if (treeView != null && treeViewItem != null)
                {
                    // The current SelectedItem of the tree view is the anchor. The item under the
                    // mouse is the one being added.
                    NavigatorItemBaseViewModel treeViewItemItem = treeView.SelectedItem as NavigatorItemBaseViewModel;
                    NavigatorItemBaseViewModel navigatorItemLastSelected = GetItemFromEventSource(treeView, treeViewItem);

                    if (inKeyHandling)
                    {
                        cancelSelectionChanged = HandleSelectionChangedKeyHandling(navigatorItemLastSelected, treeViewItemItem, treeView, keyUp);
                    }
                    else
                    {
                        // if selected item is equal with the item anchor
                        if (treeViewItemItem == navigatorItemLastSelected &&
                            MultiSelectionList.Count > 0)
                        {
                            treeViewItemItem = MultiSelectionList[MultiSelectionList.Count - 1];
                        }

                        HandleSelectionChanged(navigatorItemLastSelected, treeViewItemItem, treeView, selectItemsInBetween);
                    }
                }
                else if (treeView != null && e.OriginalSource is Grid)
                {
                    treeView.Focus();
                }

                Mouse.UpdateCursor();
            }
            finally
            {
                inSelectionChangehandling = false;
            }

            return cancelSelectionChanged;
        }

        // method to handle the behavior when a user presses the up/down key. The WPF tree view does not support
        // multiselection when pressing the up/down key when holding the shift key down (xplorer behavior).
        // this implementation does.
        private static bool HandleSelectionChangedKeyHandling(NavigatorItemBaseViewModel navigatorItemLastSelected,
            NavigatorItemBaseViewModel alreadySelectedItem,
            TreeView treeView,
            bool keyUp)
        {
            bool cancelSelectionChanged = false;

            if (treeView != null)
            {
                ProjectsViewModel projectsViewModel = treeView.DataContext as ProjectsViewModel;

                if (projectsViewModel != null &&
                    navigatorItemLastSelected != null &&
                    navigatorItemLastSelected.SourceInterface != null)
                {
                    if (alreadySelectedItem != null &&
                        alreadySelectedItem.SourceInterface != null)
                    {
                        // Keyboard ranges only grow across items of the same source type.
                        // Otherwise, or on a right click, this falls through to plain
                        // AddItemToList.
                        bool typeIsSame = navigatorItemLastSelected.SourceInterface.IsSameType(alreadySelectedItem.SourceInterface);
                        bool neighboorHandled = false;

                        if (typeIsSame && !rightClick)
                        {
                            NavigatorItemBaseViewModel parentItem;

                            // switch arguments when key is up. So previous item will always select the current key pressed item
                            // first in MultiItemSelectionList
                            if (keyUp)
                            {
                                // we want the anchor item always at the start of the collection
                                if (navigatorItemLastSelected.Parent == alreadySelectedItem)
                                {
                                    NavigatorItemBaseViewModel temp = alreadySelectedItem;
                                    alreadySelectedItem = navigatorItemLastSelected;
                                    navigatorItemLastSelected = temp;
                                }
                            }

                            parentItem = navigatorItemLastSelected.Parent;

                            // if key is up, we need to check the items and their respective position. If the is no hierachies of items 
                            // taken into consideration, this can happen: Item with index 3 gets selected, and after this items with index 7, 4, 2, 1.
                            // item with index 2 is now new anchor, but will be index 0 in the overall list. this will result in item 3 being deselected,
                            // even if the current anchor item would result in a range of [2..7]
                            if (keyUp &&
                                navigatorItemLastSelected.GetHierachyIndex() > alreadySelectedItem.GetHierachyIndex())
                            {
                                NavigatorItemBaseViewModel temp = alreadySelectedItem;
                                alreadySelectedItem = navigatorItemLastSelected;
                                navigatorItemLastSelected = temp;
                                parentItem = navigatorItemLastSelected.Parent;
                            }

                            if (parentItem != null)
                            {
                                int currentlySelectedItemIndex = parentItem.Children.IndexOf(alreadySelectedItem);

                                if (keyUp)
                                {
                                    NavigatorItemBaseViewModel nextItemToSelect = null;

                                    // check the neighboor (first level parents)
                                    if (currentlySelectedItemIndex - 1 >= 0)
                                    {
                                        nextItemToSelect = parentItem.Children[currentlySelectedItemIndex - 1];

                                        // check the children of the neighboor (all level parents)
                                        if (nextItemToSelect.IsGroup)
                                        {
                                            // This walks down to the last visible descendant of
                                            // the previous sibling. That is the row shown directly
                                            // above the current item in the tree.
                                            for (; nextItemToSelect.Children.Count > 0; nextItemToSelect = nextItemToSelect.Children[nextItemToSelect.Children.Count - 1])
                                            {
                                            }
                                        }
                                    }
                                    else if (parentItem.IsGroup)
                                    {
                                        nextItemToSelect = parentItem;

                                        // we need to get the item before the current selected item to check against the key up case
                                        if (nextItemToSelect.Children.Count > 0)
                                        {
                                            int navigatorItemLastSelectedIndex = nextItemToSelect.Children.IndexOf(navigatorItemLastSelected) - 1;

                                            if (navigatorItemLastSelectedIndex >= 0 && navigatorItemLastSelectedIndex < nextItemToSelect.Children.Count)
                                            {
                                                nextItemToSelect = nextItemToSelect.Children[navigatorItemLastSelectedIndex];
                                            }
                                        }
                                    }

                                    if (nextItemToSelect != null)
                                    {
                                        // neighboor is already selected, deselect it and if found add the if it is prior to this one
                                        if (nextItemToSelect.IsCurrentlySelected)
                                        {
                                            neighboorHandled = AddNeighbourToList(nextItemToSelect, treeView, alreadySelectedItem);
                                        }

                                        navigatorItemLastSelected = nextItemToSelect;
                                        cancelSelectionChanged = true;
                                    }
                                }
                                else
                                {
                                    NavigatorItemBaseViewModel nextItemToSelect = null;

                                    // key is handled from a already open folder (we switch the navigatorItemLastSelected with the alreadySelectedItem ->
                                    // new alreadySelectedItem  = folderItem
                                    // case in keydown handling when we startwith collapsed folder
                                    // check whether item is a folder and has children
                                    if (alreadySelectedItem.IsGroup && alreadySelectedItem.Children.Count > 0)
                                    {
                                        nextItemToSelect = alreadySelectedItem.Children[0];
                                    }
                                    else if (currentlySelectedItemIndex + 1 < parentItem.Children.Count)
                                    {
                                        nextItemToSelect = parentItem.Children[currentlySelectedItemIndex + 1];

                                        // if there is no item left in the current parent, then go up until we find a parent with a item that
                                        // still has children left.
                                    }
                                    else
                                    {
                                        // here we are at a folder with a number of items with no children. We will go up to all parents
                                        // and check whether they have any other children to select.
                                        for (NavigatorItemBaseViewModel currentParentItem = parentItem;
                                            currentParentItem?.Parent != null;
                                            currentParentItem = currentParentItem.Parent)
                                        {
                                            int indexOfCurrentItem = currentParentItem.SourceInterface.IndexOf();
                                            if (indexOfCurrentItem + 1 < currentParentItem.Parent.Children.Count)
                                            {
                                                nextItemToSelect = currentParentItem.Parent.Children[currentParentItem.SourceInterface.IndexOf() + 1];
                                            }

                                            if (nextItemToSelect != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if (nextItemToSelect != null)
                                    {
                                        // neighboor is already selected, deselect it and if found add the if it is prior to this one
                                        if (nextItemToSelect.IsCurrentlySelected)
                                        {
                                            neighboorHandled = AddNeighbourToList(nextItemToSelect, treeView, alreadySelectedItem);
                                        }

                                        navigatorItemLastSelected = nextItemToSelect;
                                        cancelSelectionChanged = true;
                                    }
                                }
                            }
                        }

                        // no neighboor selected, normal select/deselect item
                        if (!neighboorHandled)
                        {
                            AddItemToList(navigatorItemLastSelected, alreadySelectedItem);
                        }
                    }

                    // Check whether the multi-selection contains the current selected item.
                    // If yes we need select all of the items inside MultiSelectionList 
                    // If no we just select the orginal selected item
                    CheckForSingleSelection(navigatorItemLastSelected, treeView);
                }
            }

            return cancelSelectionChanged;
        }

        /// <summary>
        /// The parameter names are the reverse of the names at the call sites. The third argument,
        /// the anchor at the call site, is the item that gets removed when it is already selected.
        /// </summary>
        private static bool AddNeighbourToList(NavigatorItemBaseViewModel alreadySelectedItem, TreeView treeView, NavigatorItemBaseViewModel nextItemToSelect)
        {
            bool deselected = false;

            if (nextItemToSelect != null && nextItemToSelect.SourceInterface != null)
            {
                // neighboor is already selected, deselect it and if found add the if it is prior to this one
                if (nextItemToSelect.IsCurrentlySelected)
                {
                    nextItemToSelect.IsMultiSelected = false;
                    // This copies the flag that was just cleared, so it always sets the value to
                    // false.
                    nextItemToSelect.IsItemSelected = nextItemToSelect.IsMultiSelected;
                    MultiSelectionList.Remove(nextItemToSelect);
                    deselected = true;
                }
                else
                {
                    AddItemToList(nextItemToSelect, alreadySelectedItem);
                }
            }

            return deselected;
        }

        /// <summary>
        /// Select a single item in the tree.
        /// </summary>
        /// <param name="navigatorItemLastSelected">The item to select</param>
        public static void SelectSingleItem(NavigatorItemBaseViewModel navigatorItemLastSelected)
        {
            // The flags of the previous entries are not cleared here. Only the list is replaced,
            // with exactly one item.
            MultiSelectionList.Clear();
            navigatorItemLastSelected.IsItemSelected = true;
            MultiSelectionList.Add(navigatorItemLastSelected);
        }

        /// <summary>
        /// Method is called when the selection gets changed.
        /// </summary>
        public static void HandleSelectionChanged(NavigatorItemBaseViewModel navigatorItemLastSelected,
                                                  NavigatorItemBaseViewModel alreadySelectedItem,
                                                  TreeView treeView,
                                                  bool selectItemsInBetween)
        {
            ProjectsViewModel projectsViewModel = treeView?.DataContext as ProjectsViewModel;

            if (navigatorItemLastSelected != null &&
                navigatorItemLastSelected.SourceInterface != null &&
                alreadySelectedItem != null &&
                alreadySelectedItem.SourceInterface != null)
            {
                bool typeIsSame = navigatorItemLastSelected.IsSameType(alreadySelectedItem);
                bool done = false;

                if (typeIsSame && !rightClick)
                {
                    NavigatorItemBaseViewModel parentItem = navigatorItemLastSelected.Parent;
                    if (parentItem != null && selectItemsInBetween)
                    {
                        // new selected item other than clicked on in recursion
                        // single item selected for now, select all elements in between both items
                        if (alreadySelectedItem != navigatorItemLastSelected &&
                            alreadySelectedItem.IsCurrentlySelected &&
                            navigatorItemLastSelected.IsCurrentlySelected)
                        {
                            // first clear all item not in the newly selected interval
                            if (MultiSelectionList.Count > 0)
                            {
                                NavigatorItemBaseViewModel oldAnchor = MultiSelectionList[0];

                                // get index of the newly selected items, will determine which direction to clean
                                // the current selection list
                                int oldAnchorIndex = oldAnchor.GetHierachyIndex();
                                int newSelectedIndex = navigatorItemLastSelected.GetHierachyIndex();

                                foreach (NavigatorItemBaseViewModel multiSelectedItem in MultiSelectionList)
                                {
                                    multiSelectedItem.IsMultiSelected = false;
                                    // The clicked item has not been re-flagged yet, so this
                                    // usually writes false and clears the old highlight.
                                    multiSelectedItem.IsItemSelected = navigatorItemLastSelected.IsMultiSelected;
                                }

                                MultiSelectionList.Clear();

                                // range = [oldanchoIndex...navigatoritemlastselected] or the other way round
                                if (oldAnchorIndex >= 0 && oldAnchorIndex < parentItem.Children.Count &&
                                    newSelectedIndex >= 0 && newSelectedIndex < parentItem.Children.Count)
                                {
                                    SelectItemsInRange(navigatorItemLastSelected, oldAnchor);
                                }
                            }

                            if (alreadySelectedItem.IsItemSelected)
                            {
                                alreadySelectedItem.IsMultiSelected = false;
                                alreadySelectedItem.IsItemSelected = navigatorItemLastSelected.IsMultiSelected;
                                MultiSelectionList.Remove(alreadySelectedItem);
                            }

                            done = true;
                        }

                        if (!done)
                        {
                            int alreadySelectedIndex = alreadySelectedItem.GetHierachyIndex();
                            int oldAnchorIndex = MultiSelectionList.Count > 0 ? MultiSelectionList[0].GetHierachyIndex() : alreadySelectedIndex;
                            int newSelectedIndex = navigatorItemLastSelected.GetHierachyIndex();
                            int minHierachyOrder = Math.Min(newSelectedIndex, oldAnchorIndex);
                            int maxHierachyOrder = Math.Max(newSelectedIndex, oldAnchorIndex);

                            // get the count difference here, if the last item was selected via range
                            if (alreadySelectedIndex != oldAnchorIndex)
                            {
                                // cleanup items outside of the range
                                foreach (NavigatorItemBaseViewModel multiSelectedItem in MultiSelectionList.ToArray())
                                {
                                    int currentIndex = multiSelectedItem.GetHierachyIndex();

                                    if (currentIndex > maxHierachyOrder ||
                                        currentIndex < minHierachyOrder)
                                    {
                                        multiSelectedItem.IsMultiSelected = false;
                                        multiSelectedItem.IsItemSelected = navigatorItemLastSelected.IsMultiSelected;
                                        MultiSelectionList.Remove(multiSelectedItem);
                                    }
                                }
                            }

                            // get all items in the range of last item selected and old anchor
                            if (MultiSelectionList.Count > 0)
                            {
                                // Sorting toward the direction of the click puts the old anchor at
                                // index 0, so the range is filled from it. Sorting again
                                // afterwards restores that order for the next shift-click.
                                SortListByIndex(oldAnchorIndex <= newSelectedIndex);
                                SelectItemsInRange(navigatorItemLastSelected, MultiSelectionList[0]);
                                SortListByIndex(oldAnchorIndex <= newSelectedIndex);
                            }
                        }
                    }
                }

                if (!done)
                {
                    // normal selection change, just add the item(s) to the selection list
                    AddItemToList(navigatorItemLastSelected, alreadySelectedItem);
                }
            }

            CheckForSingleSelection(navigatorItemLastSelected, treeView);

            if (projectsViewModel != null)
            {
                projectsViewModel.SelectedItem = treeView?.SelectedItem as NavigatorItemBaseViewModel;
            }
        }

        private static void SelectItemsInRange(NavigatorItemBaseViewModel navigatorItemLastSelected, NavigatorItemBaseViewModel alreadySelectedItem)
        {
            NavigatorItemBaseViewModel start, stop;

            NavigatorItemBaseViewModel alreadySelectedItemFolderParent = GetFolderParent(alreadySelectedItem);
            int alreadySelectedIndex = alreadySelectedItem.GetHierachyIndex();
            int navigatorItemIndex = navigatorItemLastSelected.GetHierachyIndex();

            // we need to sort start and stop, hierachy index is always increasing. So an item with an earlier selection may have
            // a bigger hierachy index. 
            if (alreadySelectedIndex < navigatorItemIndex)
            {
                start = alreadySelectedItem;
                stop = navigatorItemLastSelected;
            }
            else
            {
                start = navigatorItemLastSelected;
                stop = alreadySelectedItem;
            }

            bool startSelection = false;
            bool stopSelection = false;
            // Both flags are passed by ref, so the recursion through the children can start
            // selecting partway down and stop at the stop item from any depth.
            SelectAllInBetween(alreadySelectedItemFolderParent, start, stop, alreadySelectedItem, ref startSelection, ref stopSelection);

            SortList(alreadySelectedItemFolderParent);
        }

        private static NavigatorItemBaseViewModel GetFolderParent(NavigatorItemBaseViewModel item)
        {
            NavigatorItemBaseViewModel parent = null;

            if (item != null && item.Parent != null)
            {
                parent = item.Parent;

                // skip item groups
                while (parent != null && parent.SourceInterface != null && !parent.SourceInterface.IsFolder)
                {
                    parent = parent.Parent;
                }
            }

            return parent;
        }

        private static void SelectAllInBetween(NavigatorItemBaseViewModel startParent,
            NavigatorItemBaseViewModel startItem,
            NavigatorItemBaseViewModel stopItem, NavigatorItemBaseViewModel alreadySelectedItem, ref bool startSelection, ref bool stopSelection)
        {
            if (startParent != null &&
                startItem != null &&
                stopItem != null)
            {
                if (!stopSelection)
                {
                    foreach (NavigatorItemBaseViewModel childItem in startParent.Children)
                    {
                        if (childItem == stopItem ||
                            stopSelection)
                        {
                            stopSelection = true;

                            break;
                        }
                        else
                        {
                            if (childItem == startItem)
                            {
                                startSelection = true;
                            }

                            if (startSelection)
                            {
                                // The stop item itself is never added here. The caller's
                                // AddItemToList or CheckForSingleSelection takes care of it.
                                AddItemToList(childItem, alreadySelectedItem);
                            }

                            if (childItem.Children.Count > 0)
                            {
                                // Once selection has started, a child's subtree is entered from
                                // its first child. Before that, the original start item is passed
                                // on so it can still be found deeper down.
                                SelectAllInBetween(childItem,
                                    startSelection ? childItem.Children[0] : startItem,
                                    stopItem, alreadySelectedItem, ref startSelection, ref stopSelection);
                            }
                        }
                    }
                }
            }
        }

        // sort the selection list by the hierachyIndex
        private static void SortListByIndex(bool ascending)
        {
            List<NavigatorItemBaseViewModel> sortedItems = ascending ? MultiSelectionList.OrderBy(x =>
                x.GetHierachyIndex()).ToList() : MultiSelectionList.OrderByDescending(x => x.GetHierachyIndex()).ToList();

            MultiSelectionList.Clear();
            foreach (NavigatorItemBaseViewModel item in sortedItems)
            {
                MultiSelectionList.Add(item);
            }
        }

        // sort the collection as in the tree item items, so even if the first selection was from 		
        // item with index 7, and then we selected up with shift until we reached index 5
        // the result will be 5,6,7 instead of 7,6,5 
        private static void SortList(NavigatorItemBaseViewModel sortParent)
        {
            if (MultiSelectionList.Count > 0 &&
                sortParent != null)
            {
                List<NavigatorItemBaseViewModel> copyOfList = new();
                copyOfList.AddRange(MultiSelectionList);
                MultiSelectionList.Clear();

                AddSortedItems(sortParent, ref copyOfList);
            }
        }

        private static void AddSortedItems(NavigatorItemBaseViewModel parent, ref List<NavigatorItemBaseViewModel> copyOfList)
        {
            foreach (NavigatorItemBaseViewModel item in parent.Children)
            {
                // Items are added in tree order: depth first, parents before children. Entries
                // that are no longer found under sortParent are dropped.
                if (copyOfList.Contains(item) &&
                    !MultiSelectionList.Contains(item))
                {
                    MultiSelectionList.Add(item);
                }

                AddSortedItems(item, ref copyOfList);
            }
        }

        private static void CheckForSingleSelection(NavigatorItemBaseViewModel navigatorItemLastSelected, TreeView treeView)
        {
            ProjectsViewModel projectsViewModel = treeView?.DataContext as ProjectsViewModel;

            // Check whether the multi-selection contains the current selected item.
            // If yes we need select all of the items inside MultiSelectionList 
            // If no we just select the orginal selected item
            bool multiSelectionListContains = (MultiSelectionList.Contains(navigatorItemLastSelected) &&
                                                (rightClick || !mouseButtonReleased));
            if (!multiSelectionListContains)
            {
                foreach (NavigatorItemBaseViewModel item in MultiSelectionList)
                {
                    // In single mode every entry loses its multi flag. The last selected item
                    // keeps IsItemSelected so the tree view does not deselect it.
                    item.IsMultiSelected = CurrentSelectionMode == SelectionMode.ModeMultiSelection;
                    if (item != navigatorItemLastSelected)
                    {
                        item.IsItemSelected = item.IsMultiSelected;
                    }
                }

                if (CurrentSelectionMode == SelectionMode.ModeSingleSelection)
                {
                    // The selections held in the source model are cleared before the list is
                    // reduced to the one item, so stale hidden selections do not remain.
                    ClearHiddenSelections(projectsViewModel);
                    MultiSelectionList.Clear();
                    MultiSelectionList.Add(navigatorItemLastSelected);
                }

                if (MultiSelectionList.Contains(navigatorItemLastSelected))
                {
                    navigatorItemLastSelected.IsItemSelected = true;
                }

                SetSelectedList(treeView, MultiSelectionList);
            }
            else
            {
                // if there is already a multi item selection, and the last clicked item is part of this
                // we need to block the deselection here, eg. we try to drag and drop a group of items.
                PreserveSelectionOnSelectedItems();
            }
        }

        private static void ClearHiddenSelections(ProjectsViewModel projectsViewModel)
        {
            if (projectsViewModel != null && projectsViewModel.ViewModelRootObject != null && projectsViewModel.ViewModelRootObject.SourceInterface != null)
            {
                projectsViewModel.ViewModelRootObject.SourceInterface.DeselectItems();
            }
        }

        /// <summary>
        /// Add the item to the list
        /// </summary>
        /// <param name="newSelectedItem">The newly selected item</param>
        /// <param name="alreadySelectedItem">The already selected item that acts as an anchor for the range of selected items</param>
        private static void AddItemToList(NavigatorItemBaseViewModel newSelectedItem, NavigatorItemBaseViewModel alreadySelectedItem)
        {
            if (newSelectedItem != null &&
                alreadySelectedItem != null &&
                newSelectedItem.SourceInterface != null &&
                alreadySelectedItem.SourceInterface != null)
            {
                // Groups match every type, so they can join a selection of plain items.
                bool typeIsSame = alreadySelectedItem.SourceInterface != null && (newSelectedItem.SourceInterface.Type == alreadySelectedItem.SourceInterface.Type || newSelectedItem.IsGroup || alreadySelectedItem.IsGroup);
                bool parentIsSame = alreadySelectedItem.SourceInterface.NavigatorRootItemParent == newSelectedItem.SourceInterface.NavigatorRootItemParent;
                bool folderParentIsSame = alreadySelectedItem.GetNextFolderParent() == newSelectedItem.GetNextFolderParent();
                // A group that is not multi-selectable itself can still join when the anchor is
                // not a folder and both sit under the same next folder parent.
                bool newIsMultiSelectable = newSelectedItem.SourceInterface.IsMultiSelectable ||
                                            (newSelectedItem.IsGroup && !alreadySelectedItem.IsFolder && folderParentIsSame);

                bool shift = KeyBoardHandler.IsKeyDown(Key.LeftShift) || KeyBoardHandler.IsKeyDown(Key.RightShift);
                bool control = KeyBoardHandler.IsKeyDown(Key.LeftCtrl) || KeyBoardHandler.IsKeyDown(Key.RightCtrl);
                // Multi mode needs all of the following: the same type, a new item that can be
                // multi-selected, the same root parent, and Shift or Ctrl held. Any failing
                // condition falls back to single selection.
                selectionMode = typeIsSame && newIsMultiSelectable && parentIsSame && (shift || control) ? SelectionMode.ModeMultiSelection : SelectionMode.ModeSingleSelection;

                if (CurrentSelectionMode == SelectionMode.ModeMultiSelection)
                {
                    // in ctrl mode, clear selection, if already selected
                    if (control)
                    {
                        if (!rightClick)
                        {
                            ToggleSelection(newSelectedItem);
                        }
                    }
                    else
                    {
                        // .. and insert all items inbetween the latest selected item
                        if (MultiSelectionList.Find(item => item.SourceInterface != null && item.SourceInterface.UniqueId == newSelectedItem.SourceInterface.UniqueId) == null)
                        {
                            MultiSelectionList.Add(newSelectedItem);
                            newSelectedItem.IsMultiSelected = true;
                        }
                    }

                    PreserveSelectionOnSelectedItems();
                }
                else
                {
                    // in single selection mode we can resume to the old behaviour
                    // eg: if someone tries to change selection between folders in a multiselection
                    // then we want the new behaviour just switch selection, not deselect the old one
                    if (!MultiSelectionList.Contains(alreadySelectedItem))
                    {
                        alreadySelectedItem.IsItemSelected = false;
                        alreadySelectedItem.IsMultiSelected = false;
                    }
                }
            }
        }

        private static void ToggleSelection(NavigatorItemBaseViewModel newSelectedItem)
        {
            if (newSelectedItem.SourceInterface != null)
            {
                // The lookup is done by UniqueId, while the removal below uses reference equality.
                // For the removal to succeed, the list entry must be this same instance.
                bool found = MultiSelectionList.Find(item => item.SourceInterface.UniqueId == newSelectedItem.SourceInterface.UniqueId) != null;

                if (found)
                {
                    MultiSelectionList.Remove(newSelectedItem);
                }
                else
                {
                    MultiSelectionList.Add(newSelectedItem);
                }

                newSelectedItem.IsItemSelected = !found;
                // This flips the flag instead of deriving it from found. It stays correct only as
                // long as the flag matches the list membership.
                newSelectedItem.IsMultiSelected = !newSelectedItem.IsMultiSelected;
            }
        }

        private static void PreserveSelectionOnSelectedItems()
        {
            foreach (NavigatorItemBaseViewModel item in MultiSelectionList)
            {
                item.IsMultiSelected = true;
            }
        }

        /// <summary>
        /// Sends a notificationevent to the viewmodel, that a mouseclick was triggered.
        /// </summary>
        /// <param name="sender"></param>
        private static void SendClickedEvent(object sender, bool isDoubleClick = false)
        {
            if (sender is TreeView treeView)
            {
                NavigatorItemBaseViewModel navigatorItemLastSelected = treeView.SelectedItem as NavigatorItemBaseViewModel;
                ProjectsViewModel projectsViewModel = treeView.DataContext as ProjectsViewModel;
                if (projectsViewModel != null && navigatorItemLastSelected != null &&
                    navigatorItemLastSelected.SourceInterface != null)
                {
                    // The view model is told whether the selected item changed since the last
                    // click.
                    bool sameItem = lastClickedItem == navigatorItemLastSelected;
                    projectsViewModel.NotifyClicked(!sameItem, navigatorItemLastSelected);
                    lastClickedItem = navigatorItemLastSelected;

                    // treeview focus is lost somehow because a new wpf controll is created
                    if (!isDoubleClick)
                    {
                        treeView.Focus();
                    }
                }
            }
        }
        #endregion
    }
}
