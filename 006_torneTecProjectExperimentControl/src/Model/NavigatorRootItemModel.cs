/*
 * Acts as the root of a navigator tree and bridges the model to a host through TreeViewCallback.
 * It gathers the selected or checked items of its subtree into a host item list and forwards
 * context menus, shortcuts, drag, drop and selection notices to the callback. The callback's
 * integer results are turned into bools. Without a callback, the query methods answer false, while
 * DoDrop and DoDropData answer true. Static helpers decide whether a drop is allowed from item
 * types, parents, folders, groups, links and flags. Deserialize and ActivateItem give the root a
 * double-underline text style while it is active.
 */
using System.Collections.Generic;
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.Model
{
    public class NavigatorRootItemModel : NavigatorItemBaseModel, INavigatorRootItem
    {
        public bool ProvideCommandsForSelectedItems(double menuPositionX, double menuPositionY, List<INavigatorItemBase> selectedItemsList)
        {
            NavigatorItems selectedList = new NavigatorItemsClass();

            foreach (INavigatorItemBase selectedNavigatorItem in selectedItemsList)
            {
                // Each model item is converted to its host interface. The cast throws if an item
                // is not a NavigatorItemBaseModel.
                selectedList.Add(((NavigatorItemBaseModel)selectedNavigatorItem).NavigatorItemInterface, 0);
            }

            return CallProvideCommandsForSelectedItems(menuPositionX, menuPositionY, selectedList);
        }

        public bool ProvideCommandsForSelectedItems(double menuPositionX, double menuPositionY)
        {
            NavigatorItems selectedList = new NavigatorItemsClass();
            IDSNavigatorItems selected = selectedList;

            // If this root has no host interface, the list stays empty and the call below returns
            // false.
            if (this.NavigatorItemInterface != null)
            {
                NavigatorItemBaseModel.AddSelectedItemsToList(this, ref selected, false);
            }

            return CallProvideCommandsForSelectedItems(menuPositionX, menuPositionY, selectedList);
        }

        public bool HandleContextCommandShortcuts(uint wParam, uint lParam, int msg)
        {
            bool isHandled = false;
            NavigatorItems selectedList = new NavigatorItemsClass();
            IDSNavigatorItems selected = selectedList;

            if (this.NavigatorItemInterface != null)
            {
                NavigatorItemBaseModel.AddSelectedItemsToList(this, ref selected, false);
            }

            if (this.TreeViewCallback != null)
            {
                // The callback returns an integer; only 1 counts as handled.
                isHandled = (TreeViewCallback.HandleContextCommandShortcuts(selectedList, wParam, lParam, msg) == 1); //TRUE
            }

            return isHandled;
        }

        public bool CanDragSelectedItems()
        {
            bool canDrag = false;
            NavigatorItems selectedList = new NavigatorItemsClass();
            IDSNavigatorItems selected = selectedList;

            // Unlike the menu and shortcut paths, the selection is collected here without checking
            // NavigatorItemInterface.
            NavigatorItemBaseModel.AddSelectedItemsToList(this, ref selected, false);

            if (this.TreeViewCallback != null)
            {
                canDrag = (TreeViewCallback.CanDrag(selectedList) == 1); //TRUE
            }

            return canDrag;
        }

        public bool CanDropSelectedItems(INavigatorItemBase dropTarget)
        {
            bool canDrop = false;
            NavigatorItems selectedList = new NavigatorItemsClass();
            IDSNavigatorItems selected = selectedList;

            NavigatorItemBaseModel.AddSelectedItemsToList(this, ref selected, false);

            // Rejects the drop before asking the host when the target is one of the dragged items
            // or lies beneath one of them.
            if (!HasRecursionInDropItems(selectedList, dropTarget) && this.TreeViewCallback != null)
            {
                canDrop = (TreeViewCallback.CanDrop(selectedList, ((NavigatorItemBaseModel)dropTarget).NavigatorItemInterface) == 1); //TRUE
            }

            return canDrop;
        }

        /// <summary>
        /// Adds the selected items to list.
        /// </summary>
        /// <param name="navigatorItem">The navigator item.</param>
        /// <param name="selectedList">The selected list.</param>
        /// <param name="checkedItems">if set to <c>true</c> [checked items].</param>
        public static void AddSelectedItemsToList(INavigatorItemBase navigatorItem, ref List<INavigatorItemBase> selectedList, bool checkedItems = false)
        {
            if (navigatorItem != null)
            {
                // With checkedItems, the check state decides; otherwise either single or multi
                // selection counts.
                bool isChecked = checkedItems ? navigatorItem.IsItemChecked : (navigatorItem.IsItemSelected || navigatorItem.IsMultiSelected);

                if (isChecked)
                {
                    bool rootActive = true;
                    // Items without a root parent treat their root as active.
                    if (navigatorItem.NavigatorRootItemParent != null)
                    {
                        rootActive = navigatorItem.NavigatorRootItemParent.IsActive;
                    }

                    // Experiments are collected even when inactive, other items need both their
                    // own and their root's activity, and no item in in-place editing is collected.
                    if (((navigatorItem.IsActive && rootActive) || navigatorItem is IExperiment) && (navigatorItem.IsInInplaceEditingMode == false))
                    {
                        selectedList.Add(navigatorItem);
                    }
                }

                // The walk always descends, so a selected child of an unselected parent is still
                // collected, in depth-first pre-order.
                foreach (INavigatorItemBase child in navigatorItem.Children)
                {
                    NavigatorRootItemModel.AddSelectedItemsToList(child, ref selectedList, checkedItems);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can drop item] the specified drag source.
        /// </summary>
        /// <param name="dragSource">The drag source.</param>
        /// <param name="dropTarget">The drop target.</param>
        /// <returns></returns>
        public static bool CanDropItem(INavigatorItemBase dragSource, INavigatorItemBase dropTarget)
        {
            bool candrop = false;

            // True for a non-groupable folder target, a folder source or an experiment source; it
            // blocks the parent-of-group route below.
            bool targetActiveFolder = ((dropTarget.IsFolder && !dropTarget.IsGroupable) || dragSource.IsFolder || dragSource.Type == ItemType.ItemType_Experiment);
            bool sameParent = dragSource.Parent == dropTarget.Parent;
            // Requires a group on either side, a target that is not a folder, and the same nearest
            // folder ancestor for both; both having none also counts as the same.
            bool isInsideFolder = ((dropTarget.IsGroup || dragSource.IsGroup) && !dropTarget.IsFolder && GetNextFolderParent(dropTarget) == GetNextFolderParent(dragSource));
            // A link on either side may only be dropped within the same parent.
            bool LinkCheck = (dragSource.IsLink || dropTarget.IsLink) && !sameParent;
            // A set lowest bit in either item's ExtendedFlags blocks the drop.
            bool attribsClear = ((dragSource.ExtendedFlags & 1) == 0 && (dropTarget.ExtendedFlags & 1) == 0);
            bool sameRoot = dragSource.NavigatorRootItemParent == dropTarget.NavigatorRootItemParent;
            bool groupOutside = sameRoot && (dropTarget.Type == dragSource.Type && !dropTarget.IsGroup && !dropTarget.IsFolder);
            // Cancels the groupOutside route when source and target sit in different folder
            // parents.
            bool folderRestriction = groupOutside && dragSource.Parent.IsFolder && dropTarget.Parent.IsFolder && dragSource.Parent != dropTarget.Parent;
            bool isParent = dragSource.IsParentOf(dropTarget);

            // Any allowing route must hold together with every blocker being clear. For example,
            // two items of the same type under one parent, with no links, clear flags and a source
            // that is not an ancestor of the target, can be dropped.
            if ((((((dropTarget.Type == dragSource.Type || (dropTarget.IsFolder && dragSource.IsFolder)) && sameParent) || groupOutside || isInsideFolder) || (IsParentOfGroup(dragSource, dropTarget) && !targetActiveFolder))
                && (!LinkCheck) && attribsClear && !folderRestriction && !isParent))
            {
                candrop = true;
            }

            return candrop;
        }

        private static bool IsParentOfGroup(INavigatorItemBase dragSource, INavigatorItemBase dropTarget)
        {
            bool isParentOfGroup = false;

            INavigatorItemBase source = dragSource.Parent;

            if (source != null)
            {
                // Only considered when the target is a group, or a folder while the source is not
                // a folder.
                if (dropTarget.IsGroup || (dropTarget.IsFolder && !dragSource.IsFolder))
                {
                    // Starts true when the target is the source's direct parent. The result is
                    // then replaced if a folder ancestor is found above the groups.
                    isParentOfGroup = (dropTarget == dragSource.Parent);

                    while (source != null && source.IsGroup)
                    {
                        source = source.Parent;
                    }

                    if (source != null && source.IsFolder)
                    {
                        // Within that folder, the target must be a sub item of the folder and must
                        // not lie under the dragged item.
                        isParentOfGroup = IsSubItem(source, dropTarget) && !dragSource.IsParentOf(dropTarget);
                    }
                }
            }

            return isParentOfGroup;
        }

        private static INavigatorItemBase GetNextFolderParent(INavigatorItemBase item)
        {
            // Starts at the parent, so the item itself never counts; the result is null if there
            // is no folder ancestor.
            INavigatorItemBase parent = item.Parent;

            while (parent != null && !parent.IsFolder)
            {
                parent = parent.Parent;
            }
            return parent;
        }

        public bool DoDrop(NavigatorItems itemsList, INavigatorItemBase dropTarget, bool showContextMenu, double menuPositionX, double menuPositionY, out bool handled)
        {
            bool ret = true;

            // Without a callback, handled stays false and the drop reports success.
            handled = false;

            if (this.TreeViewCallback != null)
            {
                int handledInt;
                int doDropSuccess = TreeViewCallback.DoDrop(itemsList, ((NavigatorItemBaseModel)dropTarget).NavigatorItemInterface, showContextMenu ? 1 : 0, menuPositionX, menuPositionY, out handledInt);
                // Any nonzero host value counts as true, for both handled and success.
                handled = (handledInt != 0);
                ret = (doDropSuccess != 0);
            }

            return ret;
        }

        public bool DoDropData(INavigatorItemBase dropTarget, object dropData, bool showContextMenu, double menuPositionX, double menuPositionY)
        {
            bool ret = true;

            if (this.TreeViewCallback != null)
            {
                int doDropSuccess = TreeViewCallback.DoDropData(((NavigatorItemBaseModel)dropTarget).NavigatorItemInterface, dropData, showContextMenu ? 1 : 0, menuPositionX, menuPositionY);
                ret = (doDropSuccess != 0);
            }

            return ret;
        }

        public void NotifySelectionChanged(bool checkedItems)
        {
            NavigatorItems selectedList = new NavigatorItemsClass();
            IDSNavigatorItems selected = selectedList;

            NavigatorItemBaseModel.AddSelectedItemsToList(this, ref selected, checkedItems);

            if (this.TreeViewCallback != null)
            {
                TreeViewCallback.NotifySelection(selectedList);
            }
        }

        /// <summary>
        /// Toggles the view.
        /// </summary>
        public virtual void ToggleView()
        {
            if (this.TreeViewCallback != null)
            {
                TreeViewCallback.ToggleDebugView();
            }
        }

        public INavigatorTreeCallback TreeViewCallback { get; set; }

        public override void Deserialize(IDSNavigatorItem navigatorItem, bool showHiddenItems)
        {
            if (navigatorItem != null)
            {
                base.Deserialize(navigatorItem, showHiddenItems);
            }

            // Restyling runs even when no host item was given.
            ActivateItem();
        }

        protected void ActivateItem()
        {
            // IsActive is virtual, so for an experiment this also reflects IsActiveRoot.
            if (IsActive)
            {
                RecursiveSetActive(true);
                TextMode = tagTextStyle.TEXTSTYLE_DOUBLEUNDERLINE;
            }
            else
            {
                TextMode = tagTextStyle.TEXTSTYLE_REGULAR;
            }
        }

        /// <summary>
        /// Determines whether [has recursion in drop items] [the specified items list].
        /// </summary>
        /// <param name="itemsList">The items list.</param>
        /// <param name="dropTarget">The drop target.</param>
        /// <returns></returns>
        private static bool HasRecursionInDropItems(IDSNavigatorItems itemsList, INavigatorItemBase dropTarget)
        {
            bool ret = false;

            // Walks the host items depth-first through GetChildren and compares unique IDs. The
            // check at the top of the loop stops the search after the first match.
            foreach (IDSNavigatorItem6 dragSource in itemsList)
            {
                if (ret)
                {
                    break;
                }

                ret = dragSource.UniqueID == dropTarget.UniqueId
                    || HasRecursionInDropItems(dragSource.GetChildren(), dropTarget);
            }

            return ret;
        }

        private bool CallProvideCommandsForSelectedItems(double menuPositionX, double menuPositionY, NavigatorItems selectedList)
        {
            bool isHandled = false;

            // An empty selection opens no menu and reports not handled.
            if (this.TreeViewCallback != null && selectedList.Count > 0)
            {
                TreeViewCallback.ProvideCommandsForSelectedItems(selectedList, menuPositionX, menuPositionY);
                isHandled = true;
            }

            return isHandled;
        }

        public override void Unitialize()
        {
            // The callback is dropped before the base teardown.
            this.TreeViewCallback = null;
            base.Unitialize();
        }
    }
}
