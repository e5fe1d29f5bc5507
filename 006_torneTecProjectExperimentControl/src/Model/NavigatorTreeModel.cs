/*
 * Forwards host calls to one ProjectExperimentProvider, created on first use, and works on that
 * provider's CurrentProject: loading items, selecting, expanding, filtering, renaming and adding
 * groups. Host items are matched to tree items through the UniqueID of IDSNavigatorItem6, so an
 * input of any other type is ignored, except in SelectItem, where it clears the selection. Icons
 * are converted to bitmaps and appended to static lists on NavigatorItemBaseModel, so they are
 * shared by every tree item rather than held by this model. The lookup methods read CurrentProject
 * directly.
 */
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentControls.ViewModel.Dialogs.ProjectSaveAs.ViewModel;
using torneTec.ProjectExperimentControls.ViewModel.Dialogs.ProjectSaveAs;
using torneTec.ProjectExperimentInternalLib5;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace torneTec.ProjectExperimentControls.Model
{
    public class NavigatorTreeModel : INotifyPropertyChanged
    {
        /// <summary>
        /// FilterView flags hold two modes: the low nibble selects the type filter and the high
        /// nibble selects the name filter. For example, 0x42 gives type include (0x42 &amp; 0x0F =
        /// 0x02) and name include (0x42 &amp; 0xF0 = 0x40). A nibble matching neither constant,
        /// such as 0x10, applies no filter.
        /// </summary>
        private const long TypeFilterModeMask = 0x0F;
        private const long TypeFilterModeExclude = 0x01;
        private const long TypeFilterModeInclude = 0x02;
        private const long NameFilterModeMask = 0xF0;
        private const long NameFilterModeExclude = 0x30;
        private const long NameFilterModeInclude = 0x40;

        /// <summary>
        /// Backing field for ProjectDatasource; once created, every method on this instance uses
        /// the same provider.
        /// </summary>
        private ProjectExperimentProvider projectDataSource;

        /// <summary>
        /// Gets the projects data source.
        /// Here the project is stored after it has been assigned.
        /// </summary>
        public ProjectExperimentProvider ProjectDatasource => this.projectDataSource ?? (this.projectDataSource = new ProjectExperimentProvider());

        /// <summary>
        /// Assigns the item which contains the rootnode of the navigator to
        /// this view model. Here also the datasource is created.
        /// </summary>
        /// <param name="itemRoot">The root item of the navigator</param>
        public void SetItems(IDSNavigatorItem itemRoot)
        {
            this.ProjectDatasource.LoadFromRootItem(itemRoot);
        }

        public void SetCallback(INavigatorTreeCallback callback)
        {
            this.ProjectDatasource.TreeViewCallback = callback;
        }

        public void RemoveConnections()
        {
            this.ProjectDatasource.RemoveConnections();
        }

        public void SetItems(IDSNavigatorItems items)
        {
            this.ProjectDatasource.LoadFromList(items);
        }

        /// <summary>
        /// Each call appends, so an icon's position in the shared list is set by the order of
        /// calls; duplicates are not checked.
        /// </summary>
        public void AddTreeviewIcon(Icon icon)
        {
            AddIconToList(icon, NavigatorItemBaseModel.IconList);
        }

        public void AddTreeviewStateIcon(Icon icon)
        {
            AddIconToList(icon, NavigatorItemBaseModel.StateIconList);
        }

        public void AddTreeviewOverlayIcon(Icon icon)
        {
            AddIconToList(icon, NavigatorItemBaseModel.OverlayIconList);
        }

        public void ActivateNavigator()
        {
            ProjectExperimentComponent.Instance.ActivateControlBar();
        }

        /// <summary>
        /// The dialog's view model is built from the active project and loaded before the dialog
        /// opens. The project is copied only when ShowDialog returns true; false or null means
        /// nothing is copied.
        /// </summary>
        public void ProjectSaveAs()
        {
            SaveAsProjectViewModel saveAsProjectViewModel =
                new SaveAsProjectViewModel(ProjectExperimentComponent.Instance.GetActiveProject());
            saveAsProjectViewModel.Load();

            SaveAsDialog saveAsDlg = new SaveAsDialog(saveAsProjectViewModel);
            if(saveAsDlg.ShowDialog() == true)
            {
                saveAsProjectViewModel.CopyProject();
            }
        }

        public void ForceUpdate()
        {
            this.ProjectDatasource.ForceUpdate();
        }

        /// <summary>
        /// A parent that is not an IDSNavigatorItem6, or whose UniqueID is not found in the current
        /// project, adds nothing.
        /// </summary>
        public void AddGroup(IDSNavigatorItem parentOfGroup)
        {
            if (parentOfGroup is IDSNavigatorItem6 parent)
            {
                var item = this.ProjectDatasource.CurrentProject.FindItemById(parent.UniqueID);
                if (item != null)
                {
                    item.AddGroup();
                }
            }
        }

        /// <summary>
        /// Keeps the existing selection only for multi-selection and otherwise clears it, then
        /// selects the item and expands its ancestors. The method returns true in every case, even
        /// when the item is not found.
        /// </summary>
        public bool SelectItem(IDSNavigatorItem itemToSelect)
        {
            if (itemToSelect is IDSNavigatorItem6 item)
            {
                var itemInTree = this.ProjectDatasource.CurrentProject.FindItemById(item.UniqueID);
                if (itemInTree != null)
                {
                    bool isMultiSelectable = itemInTree.IsMultiSelectable;
                    if (isMultiSelectable)
                    {
                        // check if the type of the selecteditems is equal to the new type
                        // of the item
                        var selecteditems = this.GetSelectedItems();
                        // Any is false on an empty selection, so the first multi-selectable item
                        // keeps multi-select. For example, if two items of type A are selected and
                        // a type B item arrives, the selection is cleared first.
                        var isNotEqual = selecteditems.Any(selectedItem => selectedItem.Type != itemInTree.Type || !selectedItem.IsMultiSelectable);
                        if(isNotEqual)
                        {
                            isMultiSelectable = false;
                        }
                    }

                    if (!isMultiSelectable)
                    {
                        ProjectDatasource.CurrentProject.DeselectItems();
                    }

                    itemInTree.Select();

                    // we need to expand all items above the selected item.
                    INavigatorItemBase parent = itemInTree.Parent;
                    // The loop stops at the first ancestor that is already expanded and leaves
                    // every ancestor above it unchanged.
                    while ((parent != null) && !parent.IsItemExpanded)
                    {
                        parent.IsItemExpanded = true;
                        parent = parent.Parent;
                    }
                }
            }
            else
            {
                // A null or non-IDSNavigatorItem6 argument clears the whole selection.
                this.ProjectDatasource.CurrentProject.DeselectItems();
             }
            return true;
        }

        public int GetSelectedList(ref IDSNavigatorItems selectedList)
        {
            // The list is passed by ref and filled by the helper; the return value is the list's
            // count after the call.
            NavigatorItemBaseModel.AddSelectedItemsToList(ProjectDatasource.CurrentProject, ref selectedList, false);
            return selectedList.Count;
        }

        public IList<INavigatorItemBase> GetSelectedItems()
        {
            return NavigatorItemBaseModel.GetSelectedItems(ProjectDatasource.CurrentProject, false);
        }

        public void FilterView(long flags, Common.DataTypes.ILongs types, Common.DataTypes.IStrings names)
        {
            // Filtering happens only when the current project is a ProjectModel. The type filter
            // runs before the name filter, and each runs only when its nibble is set and its list
            // is not null.
            if(ProjectDatasource.CurrentProject is ProjectModel project)
            {
                if (((flags & TypeFilterModeMask) != 0) &&
                    (types != null))
                {
                    switch (flags & TypeFilterModeMask)
                    {
                        case TypeFilterModeExclude:
                            // Exclude mode passes true and include mode passes false to the
                            // recursive filter.
                            project.RecursiveFilterByTypes(types, true);
                            break;
                        case TypeFilterModeInclude:
                            project.RecursiveFilterByTypes(types, false);
                            break;
                    }
                }

                if (((flags & NameFilterModeMask) != 0) &&
                    (names != null))
                {
                    switch (flags & NameFilterModeMask)
                    {
                        case NameFilterModeExclude:
                            project.RecursiveFilterByNames(names, true);
                            break;
                        case NameFilterModeInclude:
                            project.RecursiveFilterByNames(names, false);
                            break;
                    }
                }
            }
        }

        public void RenameItem(IDSNavigatorItem itemToSelect)
        {
            if (itemToSelect is IDSNavigatorItem6 item)
            {
                var itemInTree = this.ProjectDatasource.CurrentProject.FindItemById(item.UniqueID);
                if (itemInTree != null)
                {
                    // Editing mode follows CanEditName, so this call also switches a non-editable
                    // item out of editing mode.
                    itemInTree.IsInInplaceEditingMode = itemInTree.CanEditName;
                }
            }
        }

        public bool ExpandItem(IDSNavigatorItem itemToExpand, TreeExpandOptions options)
        {
            bool success = false;

            if(itemToExpand is IDSNavigatorItem6 item)
            {
                NavigatorItemBaseModel itemInTree = (NavigatorItemBaseModel) this.ProjectDatasource.CurrentProject.FindItemById(item.UniqueID);
                if (itemInTree != null)
                {
                    // ABOVE and COLLAPSE set the expanded state recursively, while YES and NO
                    // change only this item.
                    switch (options)
                    {
                        case TreeExpandOptions.NAVT_EXPAND_ABOVE:
                            itemInTree.RecursiveSetExpanded(true);
                            break;
                        case TreeExpandOptions.NAVT_EXPAND_COLLAPSE:
                            itemInTree.RecursiveSetExpanded(false);
                            break;
                        case TreeExpandOptions.NAVT_EXPAND_NO:
                            itemInTree.IsItemExpanded = false;
                            break;
                        case TreeExpandOptions.NAVT_EXPAND_YES:
                            itemInTree.IsItemExpanded = true;
                            break;
                    }
                    // Success means only that the item was found; an option matching no case still
                    // returns true.
                    success = true;
                }
            }

            return success;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static void AddIconToList(Icon icon, List<BitmapSource> iconList)
        {
            // A null icon is skipped. Int32Rect.Empty converts the whole icon, scaled to the
            // icon's own width and height.
            if (icon != null)
            {
                BitmapSource iconSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(icon.Width, icon.Height));
                iconList.Add(iconSource);
            }
        }
    }
}
