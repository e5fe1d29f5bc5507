namespace torneTec.ProjectExperimentControls.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using torneTec.Common.HelpAccess;
    using torneTec.Common.Types.Utilities;
    using torneTec.ProjectExperimentControls.Helper;
    using torneTec.ProjectExperimentControls.Interfaces;
    using torneTec.ProjectExperimentControls.Model;
    using torneTec.ProjectExperimentControls.ViewModel.Behavior;
    using torneTec.ProjectExperimentControls.ViewModel.NavigatorTree;
    using torneTec.Visualization.PropertyGrid;
    using torneTec.ProjectExperimentInternalLib5;

    /// <summary>
    /// Class to manage the MVC (Navigator) view model.
    /// </summary>
    public class NavigatorItemBaseViewModel : INotifyPropertyChanged, IDisposable
    {
        #region Static Fields

        private static IHelpManager helpManager;

        /// <summary>
        /// offset for manually context-sensitivity online help
        /// </summary>
        internal const int IddHelp = 2614;

        /// <summary>
        /// The service access provider
        /// </summary>
        private static IServiceAccess serviceAccess;

        #endregion Static Fields

        #region Fields

        private readonly ViewModelCollectionBase<NavigatorItemBaseViewModel, INavigatorItemBase> children;

        /// <summary>
        /// The display name command
        /// </summary>
        private DelegateCommand changeDisplayNameCommand;

        /// <summary>
        /// The enable inplace editing command.
        /// </summary>
        private DelegateCommand enableInplaceEditingCommand;

        /// <summary>
        /// The item infos.
        /// </summary>
        private ItemInfoViewModel itemInfoValue;

        /// <summary>
        /// a value indicating whether this instance has been uninitialized
        /// </summary>
        private bool disposed;

        /// <summary>
        /// a value indicating whether the item is selected.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// a value indicating whether the item is selected.
        /// </summary>
        private bool isMultiSelected;

        /// <summary>
        /// a value indicating whether the item is checked.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// The end inplace editing command.
        /// </summary>
        private DelegateCommand endInplaceEditingCommand;

        /// <summary>
        /// The delete item command.
        /// </summary>
        private DelegateCommand deleteItemCommand;

        /// <summary>
        /// The display help command.
        /// </summary>
        private DelegateCommand displayHelpCommand;

        /// <summary>
        /// The toggle check box command
        /// </summary>
        private DelegateCommand toggleCheckBoxCommand;

        /// <summary>
        /// The execute default command
        /// </summary>
        private DelegateCommand executeDefaultCommand;

        /// <summary>
        /// The insert group command.
        /// </summary>
        private DelegateCommand insertGroupCommand;

        /// <summary>
        /// a value indicating whether the item is in selection mode.
        /// </summary>
        private bool isItemSelectionActive;

        /// <summary>
        /// a value indicating whether the item is expanded.
        /// </summary>
        private bool isItemExpanded;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The NavigatorItemBaseViewModel constructor.
        /// </summary>
        /// <param name="itemBaseInterface">The NavigatorItemBase interface.</param>
        /// <param name="parent">The parent.</param>
        public NavigatorItemBaseViewModel(INavigatorItemBase itemBaseInterface, NavigatorItemBaseViewModel parent)
        {
            // Commands are created before anything else, so every command property is non-null
            // even when the source interface is null.
            InitializeCommand();
            SourceInterface = itemBaseInterface;
            Parent = parent;
            if (SourceInterface != null)
            {
                // Each handler added here is removed again in Uninitialize; a handler added here
                // without a matching removal keeps this view model reachable from the model.
                SourceInterface.IconSourceChanged += SourceInterfaceOnIconSourceChanged;
                SourceInterface.ModifiedFlagChanged += SourceInterfaceOnModifiedFlagChanged;
                SourceInterface.DisplayNameChanged += SourceInterfaceOnDisplayNameChanged;
                SourceInterface.SelectionChanged += SourceInterfaceSelectionChanged;
                SourceInterface.CheckedStateChanged += SourceInterfaceOnCheckedStateChanged;
                SourceInterface.ExpandedStateChanged += SourceInterfaceOnExpandedStateChanged;
                SourceInterface.ExtendedFlagsChanged += SourceInterfaceOnExtendedFlagsChanged;
                SourceInterface.FlagsChanged += SourceInterfaceOnFlagsChanged;
                SourceInterface.ActiveStateChanged += SourceInterfaceOnActiveStateChanged;

                // Initial states are copied after subscribing, so a change raised by the model
                // while the view model is built is not lost. Setting them can write the same value
                // back to the source and, for selection, push to the property grid.
                this.IsItemChecked = SourceInterface.IsItemChecked;
                this.IsItemSelected = SourceInterface.IsItemSelected;
                this.IsMultiSelected = SourceInterface.IsMultiSelected;
                this.IsItemExpanded = SourceInterface.IsItemExpanded;

                // Children are only built when there is a source interface, so Children is null
                // for a view model without one. Experiment models get an ExperimentViewModel and
                // all other models get the base view model, with this instance as parent.
                this.children = new ViewModelCollectionBase<NavigatorItemBaseViewModel, INavigatorItemBase>(
                SourceInterface.Children,
                model => (model as IExperiment) == null
                    ? new NavigatorItemBaseViewModel(model, this)
                    : (NavigatorItemBaseViewModel)new ExperimentViewModel((IExperiment)model, this),
                viewModel => viewModel.SourceInterface);
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the hierachy index of the item.
        /// </summary>
        /// <returns>The unique hierachy index.</returns>
        public int GetHierachyIndex()
        {
            int result = 0;

            if (SourceInterface != null)
            {
                result = SourceInterface.GetHierachyIndex();
            }

            return result;
        }

        /// <summary>
        /// Gets the HelpManager instance
        /// </summary>
        public static IHelpManager HelpManager
        {
            get
            {
                // The help manager is resolved once and cached. A null result is not cached, so
                // the lookup is retried on every access until a service is found.
                return helpManager ?? (helpManager = ServiceAccess.GetService<IHelpManager>());
            }
        }

        /// <summary>
        /// Gets and Sets the service access provider
        /// </summary>
        public static IServiceAccess ServiceAccessProvider
        {
            get
            {
                // A wrapper is created lazily when no provider was set. A provider assigned
                // through the setter replaces it for every instance, because the field is static.
                return serviceAccess ?? (serviceAccess = new ServiceAccessWrapper());
            }

            set
            {
                serviceAccess = value;
            }
        }

        /// <summary>
        /// The source interface.
        /// </summary>
        public INavigatorItemBase SourceInterface { get; private set; }

        /// <summary>
        /// The parent.
        /// </summary>
        public NavigatorItemBaseViewModel Parent { get; private set; }

        /// <summary>
        /// Gets the position of the item.
        /// </summary>
        public int DependencyOrderPosition
        {
            get
            {
                int result = -1;
                if (this.SourceInterface != null)
                {
                    result = this.SourceInterface.DependencyOrderPosition;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is involved in a dragdrop operation.
        /// </summary>
        public bool IsInDropOperation
        {
            get
            {
                bool result = false;
                if (SourceInterface != null)
                {
                    result = SourceInterface.IsMoving;
                }

                return result;
            }

            set
            {
                if (SourceInterface != null)
                {
                    SourceInterface.IsMoving = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the item is the same type as the item to compare.
        /// </summary>
        /// <param name="itemToCompare">The item to compare.</param>
        /// <returns>True if the items are equal, false otherwise.</returns>
        public bool IsSameType(NavigatorItemBaseViewModel itemToCompare)
        {
            bool result = false;
            if (itemToCompare != null)
            {
                // Both items must have a source interface, otherwise this throws. Items of
                // different types still count as the same when both are folders.
                result = this.SourceInterface.Type == itemToCompare.SourceInterface.Type;
                if (!result)
                {
                    result = this.IsFolder && itemToCompare.IsFolder;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a value indicating whether the item is in a filtered view.
        /// </summary>
        public bool IsInFilteredView
        {
            get
            {
                bool result = false;
                if (SourceInterface != null)
                {
                    // This cast assumes the source is a NavigatorItemBaseModel and throws for any
                    // other INavigatorItemBase implementation.
                    result = ((NavigatorItemBaseModel)SourceInterface).IsInFilteredView;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the name for accessilbitiy support.
        /// </summary>
        public string AccessibleName
        {
            get
            {
                string result = string.Empty;
                if (SourceInterface != null && !string.IsNullOrEmpty(SourceInterface.DisplayName))
                {
                    result = SourceInterface.DisplayName;
                    if (SourceInterface.Modified)
                    {
                        // A trailing asterisk marks unsaved changes, for example "Setup" becomes
                        // "Setup*".
                        result += "*";
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the type for accessilbitiy support.
        /// </summary>
        public string AccessibleType
        {
            get
            {
                string result = string.Empty;
                if (SourceInterface != null)
                {
                    result = SourceInterface.Type.ToString();
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the status for accessilbitiy support.
        /// </summary>
        public string AccessibleStatus
        {
            get
            {
                string result;
                if (this.SourceInterface != null && this.SourceInterface.IsActive)
                {
                    result = "Active";
                }
                else
                {
                    result = "Inactive";
                }

                     return result;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is in selection mode.
        /// </summary>
        public bool IsItemSelectionActive
        {
            get
            {
                return isItemSelectionActive;
            }

            set
            {
                if (isItemSelectionActive != value)
                {
                    isItemSelectionActive = value;
                    this.OnPropertyChanged("IsItemSelectionActive");
                }
            }
        }

        /// <summary>
        /// Gets whether the item is a single or a multi selected item.
        /// </summary>
        public bool IsCurrentlySelected
        {
            get { return this.IsItemSelected || this.IsMultiSelected; }
        }

        /// <summary>
        /// Gets a value indicating whether the item has children.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                bool result = false;
                if (SourceInterface != null)
                {
                    result = SourceInterface.IsGroup;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is a folder.
        /// </summary>
        public bool IsFolder
        {
            get
            {
                bool result = false;
                if (SourceInterface != null)
                {
                    result = SourceInterface.IsFolder;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is checkable.
        /// </summary>
        public bool IsCheckable
        {
            get
            {
                bool result = false;
                if (SourceInterface != null)
                {
                    result = SourceInterface.IsCheckable;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a grayscale image.
        /// </summary>
        public BitmapSource GrayScaleImage
        {
            get
            {
                // This throws when the source interface is null. A null icon is returned unchanged
                // instead of being converted.
                BitmapSource grayScaleImage = SourceInterface.IconSource;
                BitmapSource result = grayScaleImage;
                if (grayScaleImage != null)
                {
                    result = new FormatConvertedBitmap(grayScaleImage, System.Windows.Media.PixelFormats.Gray4, null, 0);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        public ViewModelCollectionBase<NavigatorItemBaseViewModel, INavigatorItemBase> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// Gets the opacity.
        /// </summary>
        public double Opacity
        {
            get
            {
                // An item is drawn at 0.6 when it is faded or inactive, otherwise at 1.
                double result = IsFaded ? 0.6 : (IsActive ? 1 : 0.6);
                INavigatorItemBase navItem = this.SourceInterface.NavigatorRootItemParent;
                // Full opacity is forced when the root item is inactive or the parent is already
                // dimmed. This keeps the fade from stacking, so 0.6 is never multiplied down to
                // 0.36 in nested levels.
                if (navItem != null && !navItem.IsActive)
                {
                    result = 1;
                }
                else
                {
                    NavigatorItemBaseViewModel model = this.Parent;
                    // This reads Opacity up the parent chain recursively, so its cost grows with
                    // the depth of the tree.
                    if (model != null && model.Opacity < 1)
                    {
                        result = 1;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item view faded.
        /// </summary>
        public bool IsFaded
        {
            get
            {
                if (SourceInterface == null)
                {
                    return false;
                }
                return SourceInterface.IsFaded;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                bool result = SourceInterface != null ? SourceInterface.IsActive : true;
                // Every read of IsActive also raises a change for AccessibleStatus, so bindings to
                // the status refresh whenever the active state is queried.
                OnPropertyChanged("AccessibleStatus");
                return result;
            }
        }

        /// <summary>
        /// Gets the change display name command
        /// </summary>
        public DelegateCommand ChangeDisplayNameCommand
        {
            get
            {
                return changeDisplayNameCommand;
            }
        }

        /// <summary>
        /// Gets the enable inplace editing command
        /// </summary>
        public DelegateCommand EnableInplaceEditingCommand
        {
            get
            {
                return enableInplaceEditingCommand;
            }
        }

        /// <summary>
        /// Gets the end inplace editing command
        /// </summary>
        public DelegateCommand EndInplaceEditingCommand
        {
            get
            {
                return endInplaceEditingCommand;
            }
        }

        /// <summary>
        /// Gets the delete item command.
        /// </summary>
        public DelegateCommand DeleteItemCommand
        {
            get
            {
                return deleteItemCommand;
            }
        }

        /// <summary>
        /// Gets the display help command.
        /// </summary>
        public DelegateCommand DisplayHelpCommand
        {
            get
            {
                return displayHelpCommand;
            }
        }

        /// <summary>
        /// Gets the toggle check box command.
        /// </summary>
        public DelegateCommand ToggleCheckBoxCommand
        {
            get
            {
                return toggleCheckBoxCommand;
            }
        }

        /// <summary>
        /// Gets the execute default command.
        /// </summary>
        public DelegateCommand ExecuteDefaultCommand
        {
            get { return executeDefaultCommand; }
        }

        /// <summary>
        /// Gets the insert group command to insert new group nodes in the navigator.
        /// </summary>
        public DelegateCommand InsertGroupCommand
        {
            get { return insertGroupCommand; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Displays help
        /// </summary>
        public static void DisplayHelp()
        {
            DisplayHelp(IddHelp);
        }

        /// <summary>
        /// Gets or sets the item infos.
        /// </summary>
        public ItemInfoViewModel ItemInfoValue
        {
            get
            {
                // The info view model is created on first use. When there is no source interface
                // it is created around null.
                return itemInfoValue ?? (itemInfoValue = new ItemInfoViewModel(SourceInterface != null ? SourceInterface.ItemInfoValue : null));
            }

            set
            {
                itemInfoValue = value;
                OnPropertyChanged("ItemInfoValue");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the item is selected; <c>false</c> otherwise.
        /// </value>
        public bool IsItemSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    this.OnPropertyChanged("IsItemSelected");
                    if (SourceInterface != null)
                    {
                        SourceInterface.IsItemSelected = isSelected;
                    }

                    // Selection is only pushed to the property grid when the item qualifies for it
                    // (see ShowInPropertyGrid). Deselecting never clears the grid.
                    if (isSelected && ShowInPropertyGrid() && SourceInterface != null)
                    {
                        var xgrid = ServiceAccessProvider.GetService<IXGrid>();
                        if (xgrid != null)
                        {
                            // Selected items are collected below the owning project only. An item
                            // with no project ancestor passes null and finds no selected items, so
                            // it falls back to showing just itself.
                            IList<NavigatorItemBaseViewModel> selectedItems = GetSelectedItems(GetProjectItem(this), false);
                            if (selectedItems.Count > 1)
                            {
                                // With several selected items, every selected item's info is shown
                                // together. With one or none, only this item's info is shown.
                                object[] selection = new object[selectedItems.Count];
                                int i = 0;
                                foreach (NavigatorItemBaseViewModel item in selectedItems)
                                {
                                    selection[i++] = item.ItemInfoValue;
                                }

                                xgrid.SetSelectedObjects(selection, null);
                            }
                            else
                            {
                                xgrid.SetSelectedObject(this.ItemInfoValue, null);
                            }

                            // The read-only flag is applied after the object is handed to the
                            // grid.
                            this.ItemInfoValue.IsReadOnly = SourceInterface.ItemInfoReadOnly;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets all selected items.
        /// </summary>
        /// <param name="navigatorItem">The navigator item.</param>
        /// <param name="checkedItems">if set to <c>true</c> also checked items will be used.</param>
        /// <returns>A list with all selected items.</returns>
        public static IList<NavigatorItemBaseViewModel> GetSelectedItems(NavigatorItemBaseViewModel navigatorItem, bool checkedItems = false)
        {
            List<NavigatorItemBaseViewModel> result = new List<NavigatorItemBaseViewModel>();
            if (navigatorItem != null)
            {
                // In checked mode only the check state counts. Otherwise a single selection or a
                // multi-selection counts.
                bool isselecteditem = checkedItems ? navigatorItem.IsItemChecked : navigatorItem.IsItemSelected || navigatorItem.IsMultiSelected;
                if (isselecteditem)
                {
                    result.Add(navigatorItem);
                }

                if (navigatorItem.Children != null)
                {
                    foreach (NavigatorItemBaseViewModel item in navigatorItem.Children)
                    {
                        // Collection is depth-first in pre-order, with each parent placed before
                        // its children.
                        result.AddRange(GetSelectedItems(item, checkedItems));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the project item navigator item.
        /// </summary>
        /// <param name="navigatorItem">The navigator item.</param>
        /// <returns>the project item if existing, otherwise null;</returns>
        public static ProjectViewModel GetProjectItem(NavigatorItemBaseViewModel navigatorItem)
        {
            ProjectViewModel result = null;
            if (navigatorItem != null)
            {
                NavigatorItemBaseViewModel parent = navigatorItem.Parent;
                // The search starts at the parent, so a project passed in itself returns null
                // unless it sits below another project.
                while (parent != null)
                {
                    result = parent as ProjectViewModel;
                    if (result != null)
                    {
                        break;
                    }

                    parent = parent.Parent;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the next parent folder of a navigatoritem.
        /// </summary>
        /// <returns>The next parent folder.</returns>
        public NavigatorItemBaseViewModel GetNextFolderParent()
        {
            NavigatorItemBaseViewModel result = null;
            NavigatorItemBaseViewModel parent = this.Parent;
            while (parent != null)
            {
                if (parent.IsFolder)
                {
                    result = parent;
                }

                // The loop stops at the nearest folder ancestor. The result is null when there is
                // none.
                if (result != null)
                {
                    break;
                }

                parent = parent.Parent;
            }

            return result;
        }

        /// <summary>
        /// Determines whether the item can be used in the property grid or not
        /// </summary>
        /// <returns>
        /// True when the item can be used in the property grid or not.
        /// </returns>
        private bool ShowInPropertyGrid()
        {
            bool result = false;
            // An item inside an inactive experiment is always eligible. Groups, folders, thematic
            // groups and general groups are eligible in every case.
            if (SourceInterface?.NavigatorRootItemParent is IExperiment)
            {
                result = !SourceInterface.NavigatorRootItemParent.IsActive;
            }

            return ((this.IsGroup || this.IsFolder || SourceInterface?.Type == ItemType.ThematicGroup || SourceInterface?.Type == ItemType.GeneralGroup)
            || result);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is checked.
        /// </summary>
        public bool IsItemChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                // The public setter and the internal one set the same state. Handlers in this
                // class use the internal one when they mirror a model change.
                this.IsItemCheckedInternal = value;
            }
        }

        /// <summary>
        /// Must be used internally only. Sets the check state without updating all others
        /// </summary>
        public bool IsItemCheckedInternal
        {
            get
            {
                return isChecked;
            }

            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    this.OnPropertyChanged("IsItemChecked");
                    if (SourceInterface != null)
                    {
                        SourceInterface.IsItemChecked = isChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is multi selected.
        /// </summary>
        public bool IsMultiSelected
        {
            get
            {
                return isMultiSelected;
            }

            set
            {
                if (isMultiSelected != value)
                {
                    isMultiSelected = value;
                    this.OnPropertyChanged("IsMultiSelected");
                    if (SourceInterface != null)
                    {
                        SourceInterface.IsMultiSelected = isMultiSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is expanded.
        /// </summary>
        public bool IsItemExpanded
        {
            get
            {
                return isItemExpanded;
            }

            set
            {
                if (isItemExpanded != value)
                {
                    isItemExpanded = value;
                    this.OnPropertyChanged("IsItemExpanded");
                    if (SourceInterface != null)
                    {
                        SourceInterface.IsItemExpanded = isItemExpanded;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item info is read only.
        /// </summary>
        public bool ItemInfoReadOnly
        {
            get
            {
                bool result = false;
                if (SourceInterface != null)
                {
                    result = SourceInterface.ItemInfoReadOnly;
                }

                return result;
            }
        }

        /// <summary>
        /// Dispose method to free resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method to free resources.
        /// </summary>
        /// <param name="disposing">true if the method is called the first time also from the Dispose method, false otherwise.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first. A finalizer call with disposing
            // false only sets the flag.
            if (disposed == false)
            {
                if (disposing)
                {
                    Uninitialize();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Uninitializes the instance.
        /// </summary>
        public virtual void Uninitialize()
        {
            if (changeDisplayNameCommand != null)
            {
                changeDisplayNameCommand.Dispose();
            }

            if (enableInplaceEditingCommand != null)
            {
                enableInplaceEditingCommand.Dispose();
            }

            if (endInplaceEditingCommand != null)
            {
                endInplaceEditingCommand.Dispose();
            }

            if (executeDefaultCommand != null)
            {
                executeDefaultCommand.Dispose();
            }

            if (deleteItemCommand != null)
            {
                deleteItemCommand.Dispose();
            }

            if (displayHelpCommand != null)
            {
                displayHelpCommand.Dispose();
            }

            if (toggleCheckBoxCommand != null)
            {
                toggleCheckBoxCommand.Dispose();
            }

            if (insertGroupCommand != null)
            {
                insertGroupCommand.Dispose();
            }

            changeDisplayNameCommand = null;
            enableInplaceEditingCommand = null;
            endInplaceEditingCommand = null;
            executeDefaultCommand = null;
            deleteItemCommand = null;
            displayHelpCommand = null;
            toggleCheckBoxCommand = null;
            insertGroupCommand = null;

            if (this.SourceInterface != null)
            {
                // Handlers are removed before the source reference is cleared, because after that
                // there is no way left to reach the events.
                SourceInterface.IconSourceChanged -= SourceInterfaceOnIconSourceChanged;
                SourceInterface.ModifiedFlagChanged -= SourceInterfaceOnModifiedFlagChanged;
                SourceInterface.DisplayNameChanged -= SourceInterfaceOnDisplayNameChanged;
                SourceInterface.SelectionChanged -= SourceInterfaceSelectionChanged;
                SourceInterface.CheckedStateChanged -= SourceInterfaceOnCheckedStateChanged;
                SourceInterface.ExpandedStateChanged -= SourceInterfaceOnExpandedStateChanged;
                SourceInterface.ExtendedFlagsChanged -= SourceInterfaceOnExtendedFlagsChanged;
                SourceInterface.FlagsChanged -= SourceInterfaceOnFlagsChanged;
                SourceInterface.ActiveStateChanged -= SourceInterfaceOnActiveStateChanged;
                SourceInterface = null;
            }

            if (this.itemInfoValue != null)
            {
                this.itemInfoValue.Uninitialize();
                this.itemInfoValue = null;
            }

            if (this.children != null)
            {
                // Each child is uninitialized and then disposed. Disposing calls Uninitialize
                // again, which must tolerate being run twice on already-cleared fields.
                foreach (NavigatorItemBaseViewModel child in this.children)
                {
                    child.Uninitialize();
                    child.Dispose();
                }

                children.CleanUp();
                this.children.Clear();
            }

            // Clearing the parent breaks the upward reference, so a detached subtree does not keep
            // its ancestors alive.
            this.Parent = null;
        }

        /// <summary>
        /// Initializes the used commands.
        /// </summary>
        private void InitializeCommand()
        {
            changeDisplayNameCommand = new DelegateCommand(ChangeDisplayName, CanExecuteChangeDisplayName);
            enableInplaceEditingCommand = new DelegateCommand(EnableChangeDisplayName, CanExecuteChangeDisplayName);
            endInplaceEditingCommand = new DelegateCommand(EndChangeDisplayName, CanExecuteChangeDisplayName);
            executeDefaultCommand = new DelegateCommand(ExecuteItemDefaultCommand, CanExecuteDefaultCommand);
            deleteItemCommand = new DelegateCommand(ExecuteDeleteItemCommand, CanDeleteItem);
            displayHelpCommand = new DelegateCommand(DisplayHelp, null);
            toggleCheckBoxCommand = new DelegateCommand(ExecuteToggleCheckBoxCommand, CanExecuteToggleCheckBoxCommand);
            insertGroupCommand = new DelegateCommand(ExecuteInsertGroupCommand, CanExecuteInsertGroup);
        }

        private void SourceInterfaceOnIconSourceChanged()
        {
            this.OnPropertyChanged("GrayScaleImage");
        }

        private void SourceInterfaceOnModifiedFlagChanged()
        {
            this.OnPropertyChanged("AccessibleName");
        }

        private void SourceInterfaceOnDisplayNameChanged()
        {
            this.OnPropertyChanged("AccessibleName");
        }

        private void SourceInterfaceSelectionChanged()
        {
            // This has no null check. It runs only while subscribed, and the subscription is
            // removed before the source is cleared.
            this.IsItemSelected = SourceInterface.IsItemSelected;
            this.IsMultiSelected = SourceInterface.IsMultiSelected;
        }

        private void SourceInterfaceOnCheckedStateChanged()
        {
            if (this.SourceInterface != null)
            {
                // The internal setter is used so a change coming from the model is only mirrored
                // here and not treated as a user toggle.
                this.IsItemCheckedInternal = SourceInterface.IsItemChecked;
            }
        }

        private void SourceInterfaceOnExpandedStateChanged()
        {
            if (this.SourceInterface != null)
            {
                this.IsItemExpanded = SourceInterface.IsItemExpanded;
            }
        }

        private void SourceInterfaceOnExtendedFlagsChanged()
        {
            this.OnPropertyChanged("IsCheckable");
            this.OnPropertyChanged("ItemInfoReadOnly");
            this.OnPropertyChanged("IsActive");
        }

        private void SourceInterfaceOnFlagsChanged()
        {
            this.OnPropertyChanged("IsFaded");
            this.OnPropertyChanged("Opacity");
        }

        private void SourceInterfaceOnActiveStateChanged()
        {
            this.OnPropertyChanged("IsActive");
            this.OnPropertyChanged("AccessibleStatus");
        }

        #endregion Methods

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Provides the delegate for the PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged method
        /// </summary>
        /// <param name="propertyName">the name of the property which changed</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static void DisplayHelp(int helpId)
        {
            if (HelpManager != null)
            {
                HelpManager.DisplayHelp(string.Empty, helpId, HelpCommands.Finder, 0);
            }
        }

        /// <summary>
        /// Changes the display name.
        /// </summary>
        /// <param name="newDisplayName">The new display name.</param>
        private void ChangeDisplayName(object newDisplayName)
        {
            string newDisplayNameString = newDisplayName as string;
            // A non-string parameter sets both names to null. Leaving in-place editing follows
            // after the rename.
            SourceInterface.DisplayName = newDisplayNameString;
            SourceInterface.Name = newDisplayNameString;
            this.SourceInterface.IsInInplaceEditingMode = false;
        }

        /// <summary>
        /// Displays the help.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void DisplayHelp(object parameter)
        {
            DisplayHelp(IddHelp);
        }

        /// <summary>
        /// Determines whether the execute default command can be executed or not.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True when the command can be executed otherwise false.</returns>
        private bool CanExecuteDefaultCommand(object parameter)
        {
            bool result = false;
            if (this.SourceInterface != null)
            {
                // Experiments allow the default action even when inactive.
                result = this.SourceInterface.IsActive || this.SourceInterface is IExperiment;
            }

            return result;
        }

        /// <summary>
        /// Determines whether the toggle check box command can be executed or not.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True when the command can be executed otherwise false.</returns>
        private bool CanExecuteToggleCheckBoxCommand(object parameter)
        {
            bool result = false;

            if (this.SourceInterface != null && parameter is bool)
            {
                bool isCheckCommand = (bool)parameter;
                // A true parameter always enables the command. A false one needs the item to be
                // checkable and enabled. A non-bool parameter disables it.
                if (isCheckCommand || (this.SourceInterface.IsCheckable && this.SourceInterface.IsEnabled))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Starts change the display name.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void EnableChangeDisplayName(object parameter)
        {
            // Variables are renamed in place in the tree. Every other type goes through the
            // model's Rename, which assumes the source is a NavigatorItemBaseModel.
            if (SourceInterface.Type == ItemType.Variable)
            {
                this.SourceInterface.IsInInplaceEditingMode = true;
            }
            else
            {
                ((NavigatorItemBaseModel)SourceInterface).Rename();
            }
        }

        /// <summary>
        /// Ends change the display name.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void EndChangeDisplayName(object parameter)
        {
            this.SourceInterface.IsInInplaceEditingMode = false;
        }

        /// <summary>
        /// Executes the item default.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteItemDefaultCommand(object parameter)
        {
            bool result = this.SourceInterface.ExecuteDefaultCommand();

            // XDesk can't open the dialogs or a dialog is active,
            // so expand / collapse the item
            if (!result && bool.TryParse((string)parameter, out bool expandItem))
            {
                if (expandItem)
                {
                    // This toggles the state on the model. The model's ExpandedStateChanged event
                    // then brings IsItemExpanded here back in line.
                    this.SourceInterface.IsItemExpanded = !this.SourceInterface.IsItemExpanded;
                }
            }
        }

        /// <summary>
        /// Executes the insert group command.
        /// </summary>
        /// <param name="parameter">The parameter</param>
        private void ExecuteInsertGroupCommand(object parameter)
        {
            this.SourceInterface.InsertGroupCommand();
        }

        /// <summary>
        /// Executes the toggle checkbox command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteToggleCheckBoxCommand(object parameter)
        {
            if (SourceInterface != null)
            {
                this.IsItemChecked = !IsItemChecked;
                if (this.Parent != null)
                {
                    // Selected siblings are each flipped individually and not set to this item's
                    // new state, so siblings in mixed states stay mixed.
                    foreach (NavigatorItemBaseViewModel item in this.Parent.Children)
                    {
                        if (item != this && item.IsCurrentlySelected)
                        {
                            item.IsItemChecked = !item.IsItemChecked;
                        }
                    }
                }
            }

            // Updates the cursor to reset the wait cursor even if the parameter check was not fullfilled 
            System.Windows.Input.Mouse.UpdateCursor();
        }

        /// <summary>
        /// Determines whether changing of the display name can be executed or not.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True when the command can be executed otherwise false.</returns>
        private bool CanExecuteChangeDisplayName(object parameter)
        {
            // Renaming is only offered in single-selection mode. This throws when the source
            // interface is null, for example after Uninitialize.
            return SourceInterface.CanEditName && MultiSelectionBehavior.CurrentSelectionMode == MultiSelectionBehavior.SelectionMode.ModeSingleSelection;
        }

        /// <summary>
        /// Determines whether it is able to insert new groups
        /// </summary>
        /// <param name="parameter">the parameter.</param>
        /// <returns>>True when the command can be executed otherwise false.</returns>
        private bool CanExecuteInsertGroup(object parameter)
        {
            return SourceInterface.IsGroupable;
        }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteDeleteItemCommand(object parameter)
        {
            this.SourceInterface.Delete();
        }

        /// <summary>
        /// Determines whether the item can be deleted or not.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True when the command can be executed otherwise false.</returns>
        private bool CanDeleteItem(object parameter)
        {
            return this.SourceInterface.IsDeletable;
        }

        #endregion INotifyPropertyChanged Members
    }
}
