/*
 * Backs a navigator tree view. It wraps a source collection of navigator models as view models and
 * tracks the single selection, the multi-selection and checkbox mode. It forwards selection,
 * focus, click, context-menu and shortcut events to an INavigatorTreeCallback given through
 * SetCallback, in several cases only after first offering them to the root project item. It also
 * keeps a splitter between the tree and an item info field in step with DPI-scaled window sizes,
 * with PositionTarget deciding which pane ItemInfoSize measures. Drag and drop works through
 * DragSource and DropTarget objects whose delegates decide the effects and then move model items
 * or hand external data to the root item. InitializeCollection must run before Initialize and
 * Uninitialize, because both read the children collection it creates.
 */
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentControls.Model;
using torneTec.ProjectExperimentControls.ViewModel.Behavior;
using torneTec.ProjectExperimentControls.ViewModel.NavigatorTree;
using torneTec.ProjectExperimentInternalLib5;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.ProjectExperimentControls.ViewModel
{
  public class ProjectsViewModel : INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// Chooses which pane ItemInfoSize measures. With InfoField it holds the info field's own size;
    /// with Tree it holds the tree's size, and the info field's size is the window extent minus it.
    /// PositionTarget reports InfoField as 0 and Tree as 1 to the callback.
    /// </summary>
    public enum SplitterPositionTarget
    {
      InfoField,
      Tree
    }

    /// <summary>
    /// Holds the info field's size under both targets: for InfoField it mirrors ItemInfoSize, for
    /// Tree the Height and Width setters store the extent minus ItemInfoSize. On the first non-zero
    /// extent, the tree pane is sized as the extent minus this value.
    /// </summary>
    private GridLength initialItemInfoSize = new GridLength(0.0);
    /// <summary>
    /// Factors applied to incoming Width and Height. They start at 1, so sizes pass through
    /// unscaled until DpiX or DpiY is set to a positive value.
    /// </summary>
    private double dpiX = 1;
    private double dpiY = 1;
    private GridResizeDirection orientation = GridResizeDirection.Rows;

    /// <summary>
    /// Static, so every ProjectsViewModel shares it. While it is true, only instances with
    /// IsFiltered set pass selection changes on to their callback.
    /// </summary>
    public static bool IsFilteredViewOpen { get;  set; }

    private List<NavigatorItemBaseViewModel> multiSelectionList = new List<NavigatorItemBaseViewModel>();
    public List<NavigatorItemBaseViewModel> MultiSelectionList
    {
      // The getter has a side effect: when the list is empty and SelectedItem is set, it adds
      // SelectedItem. So Count is at least 1 whenever there is a selection, and every reader
      // (selection notification, context menu, drag) sees that item.
      get
      {
        if (multiSelectionList != null && multiSelectionList.Count == 0 && SelectedItem != null)
        {
          multiSelectionList.Add(SelectedItem);
        }
        return multiSelectionList;
      }
      set
      {
        multiSelectionList = value;
      }
    }

    public bool IsFiltered { get; set; }

    /// <summary>
    /// Hover-expand timer state for GetConditionalDropEffects. It records the first dragged item
    /// seen and when it was first seen.
    /// </summary>
    private NavigatorItemBaseViewModel lastDragDestination;
    private DateTime lastDragDestinationTime;

    /// <summary>
    /// Public and static, so a change affects every instance. Height and Width clamp ItemInfoSize
    /// to at least this value, while SetTargetSize and GetItemInfoSize fall back to a literal 6
    /// instead.
    /// </summary>
    public static double MinSize = 6;

    private SplitterPositionTarget positionTarget;

    private bool disposed;

    private INavigatorTreeCallback treeViewCallback;

    private NavigatorItemBaseViewModel selectedItem;
    public NavigatorItemBaseViewModel SelectedItem
    {
      get { return selectedItem;}
      // The old item is reported with a count of 0 only if it is no longer IsCurrentlySelected.
      // The new item is reported with MultiSelectionList.Count, which the getter makes at least 1:
      // with an empty list, assigning an item puts it in the list and reports 1.
      set
      {
        if (selectedItem != value)
        {
          // Notify for selection state change if the old selected item is in different state from current state
          if (selectedItem != null && selectedItem.IsCurrentlySelected == false)
            NotifySelectionChanged(0, selectedItem);
          selectedItem = value;
          // Notify for selection state change if the new selected item is in different state from current state
          if (selectedItem != null)
            NotifySelectionChanged(MultiSelectionList.Count, selectedItem);
          OnPropertyChanged("SelectedItem");
        }
      }
    }

    private List<NavigatorItemBaseViewModel> checkedList = new List<NavigatorItemBaseViewModel>();
    public List<NavigatorItemBaseViewModel> CheckedList
    {
      get
      {
        return checkedList;
      }
      set
      {
        checkedList = value;
      }
    }

    public ProjectViewModel ViewModelRootObject { get; private set; }

    /// <summary>
    /// Null until InitializeCollection runs. Initialize, Uninitialize and the Children binding all
    /// depend on it.
    /// </summary>
    private ViewModelCollectionBase<NavigatorItemBaseViewModel, INavigatorItemBase> children;
    public ViewModelCollectionBase<NavigatorItemBaseViewModel, INavigatorItemBase> Children
    {
      get
      {
        return children;
      }
    }

    private Point contextMenuPosition;

    private double width;
    private double height;

    private bool isCheckBoxMode;
    /// <summary>
    /// Set by GotFocus and cleared by LostFocus. HandleContextCommandShortcuts lets the root item
    /// handle a shortcut only while this is true.
    /// </summary>
    private bool treeHasFocus;

    public DelegateCommand ToggleViewCommand { get; set; }

    /// <summary>
    /// The toggle command calls ToggleView, but its CanExecute delegate returns false.
    /// </summary>
    public ProjectsViewModel() 
    {
      ToggleViewCommand = new DelegateCommand(ExecuteToggleViewCommand, CanExecuteToggleViewCommand);
    }

    public double Height
    {
      get
      {
        return height;
      }
      // Stores the DPI-scaled height, then, in Rows orientation, resizes ItemInfoSize so the info
      // field keeps its size. Example with DpiY 1, target Tree and initialItemInfoSize 150: the
      // first Height = 600 gives size 600 − 150 = 450 and stores 600 − 450 = 150 back. A later
      // Height = 700 gives diff 100 and size 450 + 100 = 550, still leaving 150 for the info
      // field. With target InfoField, ItemInfoSize is kept and only clamped to MinSize.
      set
      {
        var hasHeight = height > 0;
        var diff = value * DpiY - height;
        height = value * DpiY;
        if (Orientation == GridResizeDirection.Rows && height > 0)
        {
          // On the very first non-zero height, the resize is skipped unless the new height exceeds
          // the stored info field size. This keeps the tree pane from getting a zero or negative
          // length.
          if (hasHeight || (height - initialItemInfoSize.Value > 0))
          {
            var size = PositionTarget == SplitterPositionTarget.InfoField ?
              ItemInfoSize : (hasHeight ? new GridLength(ItemInfoSize.Value + diff) : new GridLength(height - initialItemInfoSize.Value));
            if (size.Value < MinSize)
              size = new GridLength(MinSize);
            ItemInfoSize = size;
            initialItemInfoSize = PositionTarget == SplitterPositionTarget.InfoField ? ItemInfoSize : new GridLength(height - ItemInfoSize.Value);
          }
        }
        OnPropertyChanged("Height");
      }
    }

    public double Width
    {
      get
      {
        return width;
      }
      // Same algorithm as Height, but uses DpiX and applies only in Columns orientation. It shares
      // initialItemInfoSize with Height, so only the axis that matches Orientation updates it.
      set
      {
        var hasWidth = width > 0;
        var diff = value * DpiX - width;
        width = value * DpiX;
        if (Orientation == GridResizeDirection.Columns && width > 0)
        {
          if (hasWidth || (width - initialItemInfoSize.Value > 0))
          {
            var size = PositionTarget == SplitterPositionTarget.InfoField ?
              ItemInfoSize : (hasWidth ? new GridLength(ItemInfoSize.Value + diff) : new GridLength(width - initialItemInfoSize.Value));
            if (size.Value < MinSize)
              size = new GridLength(MinSize);
            ItemInfoSize = size;
            initialItemInfoSize = PositionTarget == SplitterPositionTarget.InfoField ? ItemInfoSize : new GridLength(width - ItemInfoSize.Value);
          }
        }
        OnPropertyChanged("Width");
      }
    }

    /// <summary>
    /// Every callback use in this class is guarded by a null check, except for
    /// GetAnonymousDropEffects and the data branch of DoDropAction. Until this is called,
    /// notifications are simply not sent.
    /// </summary>
    public void SetCallback(INavigatorTreeCallback callback)
    {
      treeViewCallback = callback;
    }

    public INavigatorTreeCallback GetCallback()
    {
      return treeViewCallback;
    }

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion INotifyPropertyChanged

    #region OnPropertyChanged

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion OnPropertyChanged

    /// <summary>
    /// Builds a view model collection bound to the source collection. IProject models become
    /// ProjectViewModel, all others become plain NavigatorItemBaseViewModel with no parent, and
    /// SourceInterface maps a view model back to its model.
    /// </summary>
    public void InitializeCollection(ObservableCollection<INavigatorItemBase> childrenSourceCollection)
    {
      children = new ViewModelCollectionBase<NavigatorItemBaseViewModel, INavigatorItemBase>(
        childrenSourceCollection,
        model => model is IProject project ? new ProjectViewModel(project) as NavigatorItemBaseViewModel : new NavigatorItemBaseViewModel(model, null),
        viewModel => viewModel.SourceInterface);
    }

    /// <summary>
    /// Collects the items that the root model marks as selected into a NavigatorItems collection.
    /// It passes them to the callback and then releases the interop reference, so the callback must
    /// not keep the collection after LoseFocus returns.
    /// </summary>
    public void LostFocus()
    {
      treeHasFocus = false;

      if (treeViewCallback != null && ViewModelRootObject != null)
      {
        if (ViewModelRootObject.SourceInterface is INavigatorRootItem rootItemBaseModel)
        {
          var selectedItems = new NavigatorItems();
          var selectedItemBase = (IDSNavigatorItems)selectedItems;
          NavigatorItemBaseModel.AddSelectedItemsToList(rootItemBaseModel, ref selectedItemBase, false);

          treeViewCallback.LoseFocus(selectedItems);
          Marshal.ReleaseComObject(selectedItemBase);
        }
      }
    }

    /// <summary>
    /// Mirrors LostFocus. It enables shortcut handling by the root item and reports the current
    /// selection through GainFocus.
    /// </summary>
    public void GotFocus()
    {
      treeHasFocus = true;

      if (treeViewCallback != null && ViewModelRootObject != null)
      {
        if (ViewModelRootObject.SourceInterface is INavigatorRootItem rootItemBaseModel)
        {
          var selectedItems = new NavigatorItems();
          var selectedItemBase = (IDSNavigatorItems)selectedItems;
          NavigatorItemBaseModel.AddSelectedItemsToList(rootItemBaseModel, ref selectedItemBase, false);

          treeViewCallback.GainFocus(selectedItems);
          Marshal.ReleaseComObject(selectedItemBase);
        }
      }
    }


    /// <summary>
    /// Suppressed in checkbox mode. When a filtered view is open anywhere, only the filtered
    /// instance reports, so a selection is not reported twice.
    /// </summary>
    public void NotifySelectionChanged(int selectedItemsCount, NavigatorItemBaseViewModel newSelectedItem)
    {
      if (treeViewCallback != null && IsCheckBoxMode == false)
      {
        if ((IsFilteredViewOpen == false) || IsFiltered)
          treeViewCallback.NotifySelectedStateChanged(selectedItemsCount, ((NavigatorItemBaseModel)newSelectedItem.SourceInterface)?.NavigatorItemInterface);
      }
    }

    /// <summary>
    /// Passes firstSelection as the short 1 or 0 that the callback expects.
    /// </summary>
    public void NotifyClicked(bool firstSelection, NavigatorItemBaseViewModel itemClicked) 
    {
      if (treeViewCallback != null)
        treeViewCallback.ItemClicked(((NavigatorItemBaseModel)itemClicked.SourceInterface)?.NavigatorItemInterface, firstSelection == true ? (short)1 : (short)0);
    }

    /// <summary>
    /// An uncheck is reported with a count of 0, whatever checkedItemsCount holds.
    /// </summary>
    public void NotifyCheckedStateChanged(int checkedItemsCount, NavigatorItemBaseViewModel checkedItem, bool isUnchecked)
    {
      if (treeViewCallback != null && checkedItem != null && checkedItem.SourceInterface != null)
      {
        treeViewCallback.NotifyCheckedStateChanged(isUnchecked ? 0 : checkedItemsCount, ((NavigatorItemBaseModel)checkedItem.SourceInterface)?.NavigatorItemInterface); 
      }
    }

    public Point ContextMenuPosition
    {
      get { return contextMenuPosition; }
      // Every assignment, even of the same point, asks for the context menu commands at that
      // position.
      set { contextMenuPosition = value; ProvideCommandsForSelectedItems(contextMenuPosition.X, contextMenuPosition.Y); }
    }

    public bool IsContextMenuOpen {get; set; }

    public Point DragContextMenuPosition { get; set; }

    public GridResizeDirection Orientation
    {
      get
      {
        return orientation;
      }
      // Tells the callback Rows as 1 and Columns as 0. It does not resize the panes itself; that
      // happens on the next Height or Width change.
      set
      {
        orientation = value;
        OnPropertyChanged("Orientation");
        treeViewCallback?.UpdateSplitterOrientation(orientation == GridResizeDirection.Rows ? (short)1 : (short)0);
      }
    }

    /// <summary>
    /// Offers the menu to the root item first, with the selected models when there are any. The
    /// callback is asked only when there is no root item or the root item reports that it has not
    /// shown a menu.
    /// </summary>
    public void ProvideCommandsForSelectedItems(double menuPositionX, double menuPositionY)
    {
      bool alreadyShowed = false;
      List<INavigatorItemBase> selectedItemsCollection = null;

      if (ViewModelRootObject != null)
      {
        if (ViewModelRootObject.SourceInterface is INavigatorRootItem rootItem)
        {
          if (MultiSelectionList.Count > 0)
          {
            // View models without a model are dropped, so the root item can receive fewer items
            // than MultiSelectionList holds.
            selectedItemsCollection = MultiSelectionList
              .Where(selectedViewModelItem => selectedViewModelItem.SourceInterface != null).Select(selectedViewModelItem => selectedViewModelItem.SourceInterface).ToList();
            alreadyShowed = rootItem.ProvideCommandsForSelectedItems(menuPositionX, menuPositionY, selectedItemsCollection);
          }
          else
          {
            alreadyShowed = rootItem.ProvideCommandsForSelectedItems(menuPositionX, menuPositionY);
          }
        }
      }

      if (treeViewCallback != null && !alreadyShowed)
      {
        var selectedItems = new NavigatorItems();
        // The callback always receives a new, empty NavigatorItems here rather than the current
        // selection.
        treeViewCallback.ProvideCommandsForSelectedItems(selectedItems, menuPositionX, menuPositionY);
      }

      if (selectedItemsCollection != null && selectedItemsCollection is NavigatorItems)
      {
        // release via interop if it was allocated there
        Marshal.ReleaseComObject(selectedItemsCollection);
      }
    }

    /// <summary>
    /// Returns true when a command ran. The root item only gets the message while the tree has
    /// focus; otherwise, or when it declines, the callback decides, and only a return of 1 counts
    /// as handled.
    /// </summary>
    public bool HandleContextCommandShortcuts(uint wParam, uint lParam, int msg)
    {
      var commandExecuted = false;

      if (ViewModelRootObject != null)
      {
        // If a root exists but its model is not an INavigatorRootItem, the result stays true and
        // the callback is not consulted.
        commandExecuted = true;
        if (ViewModelRootObject.SourceInterface is INavigatorRootItem rootItem)
        {
          commandExecuted = treeHasFocus && rootItem.HandleContextCommandShortcuts(wParam, lParam, msg);
        }
      }

      if (!commandExecuted && treeViewCallback != null)
      {
        var selectedItems = new NavigatorItems();
        commandExecuted = treeViewCallback.HandleContextCommandShortcuts(selectedItems, wParam, lParam, msg) == 1;
      }

      return commandExecuted;
    }

    /// <summary>
    /// Does nothing unless a root exists and its model is an INavigatorRootItem.
    /// </summary>
    public void ToggleView()
    {
      if (ViewModelRootObject != null)
      {
        if (ViewModelRootObject.SourceInterface is  INavigatorRootItem rootItem)
        {
           rootItem.ToggleView();
        }
      }
    }

    /// <summary>
    /// Width is set before Height, and the setters scale the integers by the DPI factors. In
    /// filtered mode, the info field is then reset to 20% of the scaled height: for example, Height
    /// 500 stores 100 with target Tree and horizontal orientation.
    /// </summary>
    public void SetSize(int windowWidth, int windowheight)
    {
      Width = windowWidth;
      Height = windowheight;

      if (IsFiltered)
      {
        SetItemInfoSize((int)(Height * 0.2), (int)SplitterPositionTarget.Tree, true);
      }
    }

    /// <summary>
    /// Applies the orientation first, then stores the given value as both initialItemInfoSize and
    /// ItemInfoSize without converting it through the target. A splitterPositionTarget of 0 means
    /// InfoField, and any other value means Tree.
    /// </summary>
    public void SetItemInfoSize(int windowheight, int splitterPositionTarget, bool horizontal)
    {
      SetIsHorizontalSplitterOrientation(horizontal);
      initialItemInfoSize = new GridLength(windowheight);
      ItemInfoSize = initialItemInfoSize;
      PositionTarget = splitterPositionTarget == 0 ? SplitterPositionTarget.InfoField : SplitterPositionTarget.Tree;
    }

    /// <summary>
    /// The inverse of GetItemInfoSize. For target Tree the caller's size is turned into the tree's
    /// size, for example Height 600 and newSize 150 store 450. While the relevant extent is 0 the
    /// value is stored unchanged, and non-positive results become 6.
    /// </summary>
    public void SetTargetSize(int newSize)
    {
      var size = newSize;
      if (Orientation == GridResizeDirection.Columns)
      {
        if (Width > 0)
          size = PositionTarget == SplitterPositionTarget.InfoField ? newSize : (int)(Width - newSize);
      }
      else
      {
        if (Height > 0)
          size = PositionTarget == SplitterPositionTarget.InfoField ? newSize : (int)(Height - newSize);
      }

      if (size <= 0)
        size = 6;

      ItemInfoSize = new GridLength(size);
    }

    public void SetIsHorizontalSplitterOrientation(bool horizontal)
    {
      Orientation = horizontal ? GridResizeDirection.Rows : GridResizeDirection.Columns;
    }

    public bool IsHorizontalSplitterOrientation()
    {
      return Orientation == GridResizeDirection.Rows;
    }

    /// <summary>
    /// Converts ItemInfoSize back into the caller's terms using Orientation and PositionTarget. For
    /// example, Tree with Height 600 and ItemInfoSize 450 returns 150. Results of 0 or less become
    /// 6, so the callback never receives a non-positive size.
    /// </summary>
    public int GetItemInfoSize()
    {
      var size = (int)ItemInfoSize.Value;
      if (Orientation == GridResizeDirection.Columns)
      {
        if (Width > 0)
          size = PositionTarget == SplitterPositionTarget.InfoField ? (int)ItemInfoSize.Value : (int)(Width - ItemInfoSize.Value);
      }
      else
      {
        if (Height > 0)
          size = PositionTarget == SplitterPositionTarget.InfoField ? (int)ItemInfoSize.Value : (int)(Height - ItemInfoSize.Value);
      }

      if (size <= 0)
      {
        size = 6;
      }

      return size;
    }

    /// <summary>
    /// Checkbox mode suppresses NotifySelectionChanged, so selection changes are not reported while
    /// items are being checked.
    /// </summary>
    public void SetCheckBoxMode(bool useCheckboxes)
    {
      IsCheckBoxMode = useCheckboxes;
    }

    public bool IsCheckBoxMode
    {
      get
      {
        return isCheckBoxMode;
      }

      set
      {
        if (isCheckBoxMode != value)
        {
          isCheckBoxMode = value;
          OnPropertyChanged("IsCheckBoxMode");
        }
      }
    }

    private GridLength itemInfoSize = new GridLength(200);
    public GridLength ItemInfoSize
    {
      get
      {
        return itemInfoSize;
      }

      // Auto lengths are ignored. Every accepted value is pushed to the callback as
      // GetItemInfoSize(), so Height, Width and Orientation must already be current when this is
      // set.
      set
      {
        if (value != GridLength.Auto)
        {
          itemInfoSize = value;
          OnPropertyChanged("ItemInfoSize");
          treeViewCallback?.UpdateSplitterPosition(GetItemInfoSize());
        }
      }
    }

    public bool SplitterPositionHasChanged { get; set; }

    /// <summary>
    /// Only notifies. ItemInfoSize is not recomputed, so a stored value keeps its old meaning until
    /// the next resize or SetTargetSize.
    /// </summary>
    public SplitterPositionTarget PositionTarget
    {
      get
      {
        return positionTarget;
      }
      set
      {
        positionTarget = value;
        OnPropertyChanged("PositionTarget");
        treeViewCallback?.UpdateSplitterPositionTarget(positionTarget == SplitterPositionTarget.InfoField ? (short)0 : (short)1);
      }
    }

    /// <summary>
    /// Returns a new DragSource on every read. GetConditionalDragEffects and GetDragSourceObjects
    /// decide whether a drag may start and what it carries.
    /// </summary>
    public IDragSource DragSource
    {
      get
      {
        return new DragSource<ProjectsViewModel>(GetConditionalDragEffects, GetDragSourceObjects);
      }
    }

    public bool IsRightMouseDrag { get; set; }

    public bool DropAfterTarget { get; set; }

    public bool DropBeforeTarget { get; set; }

    public bool DropOntoTarget { get; set; }

    public IDropTarget DropTarget
    {
      get
      {
        // Returns a new DropTarget on every read. Internal drags use GetConditionalDropEffects,
        // external data uses GetAnonymousDropEffects, and DoDropAction performs the drop.
        return new DropTarget<DragDropCollection>(GetConditionalDropEffects, GetAnonymousDropEffects, DoDropAction);
      }
    }

    public double DpiX
    {
      get { return dpiX; }
      // Values of 0 or less are ignored, so the scale factor can never zero out or flip a size.
      set { if (value > 0) dpiX = value; }
    }

    public double DpiY
    {
      get { return dpiY; }
      set { if (value > 0) dpiY = value; }
    }

    /// <summary>
    /// Returns null, which carries no drag data, when any selected model is being edited in place.
    /// Otherwise it returns the whole multi-selection, which includes SelectedItem through the
    /// getter's seeding.
    /// </summary>
    private object GetDragSourceObjects(ProjectsViewModel projectsViewModel)
    {
      DragDropCollection navigatorItemBaseViewModels = null;
      if (MultiSelectionList != null)
      {
        var isInInplaceEditingMode = MultiSelectionList.Any(item => item.SourceInterface != null && item.SourceInterface.IsInInplaceEditingMode);
        if (isInInplaceEditingMode == false)
        {
          navigatorItemBaseViewModels = new DragDropCollection(MultiSelectionList);
        }
      }

      return navigatorItemBaseViewModels;
    }

    /// <summary>
    /// Only the first dragged item is checked against the target. The result is Move only when the
    /// root allows the target, the item is not itself the target, the target is active or an
    /// experiment, and the item can be dropped and has a parent; otherwise it is None.
    /// </summary>
    private DragDropEffects GetConditionalDropEffects(DragDropCollection navigatorItemBaseViewModels, object dropTarget)
    {
      var effect = DragDropEffects.None;
      if (navigatorItemBaseViewModels != null)
      {
        if (navigatorItemBaseViewModels.Count > 0)
        {
          var item = navigatorItemBaseViewModels[0];
          if (item != null && dropTarget is NavigatorItemBaseViewModel dropTargetItem)
          {
            if (dropTargetItem.SourceInterface != null)
            {
              // The timer is keyed on the first dragged item, not on the row under the mouse. It
              // starts when a different first item appears, and each time more than 2 s have
              // passed it expands the current target and restarts.
              if ((item is ExperimentViewModel) == false)
              {
                // open the expander after 2 sec hovering over rows which has nodes (node is collapsed/folded)
                if (item != lastDragDestination)
                {
                  lastDragDestination = item;
                  lastDragDestinationTime = DateTime.Now;
                }
                else
                {
                  var span = DateTime.Now.Subtract(lastDragDestinationTime);
                  if (span.TotalSeconds > 2)
                  {
                    dropTargetItem.SourceInterface.IsItemExpanded = true;
                    lastDragDestinationTime = DateTime.Now;
                  }
                }
              }

              if (CanDropSelectedItems(dropTargetItem.SourceInterface) && item != dropTargetItem)
              {
                if (dropTargetItem.SourceInterface.IsActive || (dropTargetItem is ExperimentViewModel))
                {
                  if (item.SourceInterface.CanBeDropped() && item.SourceInterface.Parent != null)
                  {
                    effect = DragDropEffects.Move;
                  }
                }
              }
            }
          }
        }
      }

      return effect;
    }

    /// <summary>
    /// Requires ViewModelRootObject to be set, since it is dereferenced without a check.
    /// </summary>
    public bool CanDropSelectedItems(INavigatorItemBase dropTarget)
    {
      return ViewModelRootObject.RootItemSourceInterface.CanDropSelectedItems(dropTarget);
    }

    /// <summary>
    /// For data from outside the tree, the callback names the data format that the target accepts.
    /// Copy is allowed only when the data object holds data in that format and CanDropData returns
    /// 1.
    /// </summary>
    private DragDropEffects GetAnonymousDropEffects(IDataObject dataObject, object dropTarget)
    {
      var effect = DragDropEffects.None;
      if (dataObject != null)
      {
        if (dropTarget is NavigatorItemBaseViewModel)
        {
          string dataIdentifier;
          ViewModelRootObject.RootItemSourceInterface.TreeViewCallback.GetDataIdentifier(
            ((NavigatorItemBaseModel)((NavigatorItemBaseViewModel)dropTarget).SourceInterface).NavigatorItemInterface, out dataIdentifier);
          if (!string.IsNullOrEmpty(dataIdentifier))
          {
            var acceptData = dataObject.GetData(dataIdentifier);
            if (acceptData != null)
            {
              if (ViewModelRootObject.RootItemSourceInterface.TreeViewCallback.CanDropData(
                  ((NavigatorItemBaseModel)((NavigatorItemBaseViewModel)dropTarget).SourceInterface).NavigatorItemInterface, acceptData) == 1)
              {
                effect = DragDropEffects.Copy;
              }
            }
          }
        }
      }

      return effect;
    }

    /// <summary>
    /// Internal drags go to the root item's DoDrop as an interop collection of the dragged models.
    /// When the root item accepts but has not dropped them itself, they are repositioned here. A
    /// null or empty collection takes the external-data path. Returns true only when a local move
    /// path completed.
    /// </summary>
    private bool DoDropAction(DragDropCollection navigatorItemBaseViewModels, object dropTarget, IDataObject dataObject)
    {
      var handled = false;

      if (dropTarget is NavigatorItemBaseViewModel dropTargetItem)
      {
        if (navigatorItemBaseViewModels != null && navigatorItemBaseViewModels.Count > 0)
        {
          var item = navigatorItemBaseViewModels[0];
          var multiNavigatorItems = new NavigatorItems();
          var multiNavigatorItemsBase = (IDSNavigatorItems)multiNavigatorItems;
          foreach (var vm in navigatorItemBaseViewModels)
          {
            multiNavigatorItemsBase.Add(((NavigatorItemBaseModel) vm.SourceInterface).NavigatorItemInterface, 0);
          }
          try
          {
            // The first dragged item serves as the reference for all of the group and index
            // decisions below.
            if (ViewModelRootObject.RootItemSourceInterface.DoDrop(multiNavigatorItems, dropTargetItem.SourceInterface, IsRightMouseDrag, DragContextMenuPosition.X, DragContextMenuPosition.Y, out var alreadyDropped))
            {
              if (alreadyDropped == false && dropTargetItem.SourceInterface != null)
              {
                // True when every dragged item has the same parent as the target, meaning the drop
                // is a reorder among siblings.
                var allInSameGroup = navigatorItemBaseViewModels.All(viewModel => viewModel.SourceInterface.Parent == dropTargetItem.SourceInterface.Parent);
                // True when the first item and the target share the same NavigatorRootItemParent,
                // despite its name.
                var differentGroups = item.SourceInterface.NavigatorRootItemParent == dropTargetItem.SourceInterface.NavigatorRootItemParent;
                var isGroupOrTestBenchDrag = item.SourceInterface.IsParentOfGroup(dropTargetItem.SourceInterface);
                // A same-type match does not count when the target is a folder or a test sequence.
                var isSameType = dropTargetItem.SourceInterface.IsSameType(item.SourceInterface) && !dropTargetItem.SourceInterface.IsFolder && dropTargetItem.SourceInterface.Type !=  ItemType.ITTestSequence;

                // Items are flagged as dropping only for these cases. The finally block clears the
                // flag for every item, even if DoDrop or a move throws.
                if (isGroupOrTestBenchDrag || allInSameGroup)
                {
                  foreach (var itemInGroupToBeDropped in navigatorItemBaseViewModels)
                  {
                    itemInGroupToBeDropped.IsInDropOperation = true;
                  }
                }

                var isGroupDrop = (dropTargetItem.IsGroup || dropTargetItem.SourceInterface.IsFolder);

                if (DropOntoTarget)
                {
                  // On a group or folder, non-folder items go to the front (index 0); otherwise
                  // they take the target's index. insertAt grows per item, so two items dropped
                  // onto a group end up at 0 and 1.
                  var insertAt = isGroupDrop && item.SourceInterface.IsFolder == false ? 0 : dropTargetItem.SourceInterface.IndexOf();

                  foreach (var itemToBeDropped in navigatorItemBaseViewModels)
                  {
                    itemToBeDropped.IsMultiSelected = false;
                    if (isGroupDrop || !allInSameGroup)
                    {
                      // Folders and items whose parent is already the target stay where they are;
                      // the others are moved into the group, or into the target's parent. IsMoving
                      // is set only for the duration of MoveTo.
                      if (itemToBeDropped.SourceInterface.IsFolder == false && itemToBeDropped.Parent != dropTarget)
                      {
                        itemToBeDropped.SourceInterface.IsMoving = true;
                        itemToBeDropped.SourceInterface.MoveTo(isGroupDrop ? dropTargetItem.SourceInterface : dropTargetItem.Parent.SourceInterface);
                        itemToBeDropped.SourceInterface.IsMoving = false;
                      }
                    }

                    var sourceIndex = itemToBeDropped.SourceInterface.IndexOf();
                    itemToBeDropped.SourceInterface.Move(sourceIndex, insertAt++, true, false);
                  }

                  handled = true;
                }
                else
                {
                  var isDropForTablelayout = true;

                  // && binds tighter than ||, so each item passes when it is an in-group move
                  // involving a group or has the same Type as the target. The loop stops at the
                  // first failure, so the final value is true only if every item passes.
                  foreach (var drag in navigatorItemBaseViewModels)
                  {
                    isDropForTablelayout = allInSameGroup && (dropTargetItem.IsGroup || drag.IsGroup) || dropTargetItem.SourceInterface.Type == drag.SourceInterface.Type;
                    if (isDropForTablelayout == false)
                      break;
                  }

                  var dropItem = dropTargetItem;
                  // For a group target that is not a table-layout drop and not a drop after, the
                  // destination becomes the group's parent. insertAt is still taken from dropItem,
                  // the original group row.
                  if (dropTargetItem.IsGroup && this.DropAfterTarget == false && isDropForTablelayout == false)
                    dropTargetItem = dropTargetItem.Parent;

                  bool targetIncludesGroupItems = dropTargetItem.IsGroup && navigatorItemBaseViewModels.Any(viewModel => viewModel.IsGroup);
                  bool tablelayoutOperation = dropTargetItem.SourceInterface.IsFolder && navigatorItemBaseViewModels[0].SourceInterface.IsFolder;


                  // Index 0 is used only for a group or folder target outside table-layout cases
                  // and not dropping before it. Otherwise the original target's index is used.
                  var insertAt = isGroupDrop && !tablelayoutOperation && !isDropForTablelayout && !DropBeforeTarget ? 0 : dropItem.SourceInterface.IndexOf();
                  var sourceItemPosition = navigatorItemBaseViewModels[0].SourceInterface.IndexOf();
                  var orgInsertAt = insertAt;

                  if (differentGroups || targetIncludesGroupItems)
                  {
                    // Adjusts for the gap that removing the source leaves. For source 1 and target
                    // 4: dropping after keeps 4, which is after the target once it shifts to 3;
                    // dropping before gives 3. A source after the target keeps the target index
                    // when dropping before and adds 1 when dropping after.
                    if (allInSameGroup)
                    {
                      // Drop into tablelayout
                      insertAt = (DropAfterTarget) ? 
                                  ((sourceItemPosition < orgInsertAt) ? insertAt : insertAt + 1) : 
                                  ((sourceItemPosition > orgInsertAt) ? insertAt : insertAt - 1);
                    }
                    else if (DropAfterTarget && !tablelayoutOperation && !dropTargetItem.SourceInterface.IsFolder == true)
                      insertAt++;
                  }

                  // Each item is moved into the destination, then placed at successive indexes
                  // from insertAt.
                  if (isGroupOrTestBenchDrag && isDropForTablelayout == false)
                  {
                    // Drag internally, between groups or testbench for example, not possible for tables and instrument layout
                    foreach (var dragItem in navigatorItemBaseViewModels)
                    {
                      dragItem.IsMultiSelected = false;
                      dragItem.SourceInterface.IsMoving = true;
                      dragItem.SourceInterface.MoveTo(dropTargetItem.SourceInterface);
                      dragItem.SourceInterface.IsMoving = false;
                      var sourcePosition = dragItem.SourceInterface.IndexOf();
                      dragItem.SourceInterface.Move(sourcePosition, insertAt++, true, false);
                      // After the increment, insertAt equal to 1 means the item was just placed at
                      // index 0, so its dependency order position is reset to 0.
                      if (1 == insertAt)
                      {
                        ((NavigatorItemBaseModel)dragItem.SourceInterface).NavigatorItemInterface.DependencyOrderPosition = 0;
                      }
                    }
                  }
                  else if (allInSameGroup)
                  {
                    // Drag within tablelayout
                    if (dropTargetItem.SourceInterface != null)
                    {
                      foreach (var dragItem in navigatorItemBaseViewModels)
                      {
                        if (dragItem.SourceInterface != null)
                        {
                          var sourceIndex = dragItem.SourceInterface.IndexOf();
                          // Moves whose source or destination index falls outside the target
                          // parent's child count are skipped silently, but handled is still set.
                          if (sourceIndex >= 0 && sourceIndex < dropTargetItem.SourceInterface.Parent.Children.Count &&
                              insertAt >= 0 && insertAt < dropTargetItem.SourceInterface.Parent.Children.Count)
                          {
                            dragItem.SourceInterface.Move(sourceIndex, insertAt, true, false);
                          }

                          // insertAt advances only when the first item came from below the target.
                          // When moving down, each removal shifts the target up, so reusing the
                          // same index keeps the items in order.
                          if (sourceItemPosition > orgInsertAt)
                            insertAt++;
                        }
                      }
                      handled = true;
                    }
                  }
                  else
                  {
                    // The cross-group path needs the target's parent model, because items are
                    // moved into that parent and placed at successive indexes from insertAt.
                    if ((isSameType && differentGroups || targetIncludesGroupItems) &&
                        dropTargetItem.Parent != null && dropTargetItem.Parent.SourceInterface != null)
                    {
                      foreach (var dragItem in navigatorItemBaseViewModels)
                      {
                        dragItem.IsMultiSelected = false;
                        // Items are reparented unless the target includes groups and all items
                        // already share its parent; in that case they are only reordered.
                        if (!(targetIncludesGroupItems && allInSameGroup))
                        {
                          dragItem.SourceInterface.IsMoving = true;
                          dragItem.SourceInterface.MoveTo(dropTargetItem.Parent.SourceInterface);
                          dragItem.SourceInterface.IsMoving = false;
                        }
                        var sourcePosition = dragItem.SourceInterface.IndexOf();
                        dragItem.SourceInterface.Move(sourcePosition, insertAt++, true, true);

                        // drag into group founded, set the order position to 0
                        if (1 == insertAt)
                        {
                          ((NavigatorItemBaseModel)dragItem.SourceInterface).NavigatorItemInterface.DependencyOrderPosition = 0;
                        }
                      }
                      handled = true;
                    }
                  }
                }
              }
            }
          }
          finally
          {
            // Runs even if DoDrop or a move throws, so no item is left flagged as being in a drop
            // operation.
            foreach (var droppedItem in navigatorItemBaseViewModels)
            {
              droppedItem.IsInDropOperation = false;
            }
          }
        }
        else
        {
          // External data is looked up in the format named by the callback and passed to the root
          // item. This path never sets handled, so it returns false.
          string dataIdentifier;
          ViewModelRootObject.RootItemSourceInterface.TreeViewCallback.GetDataIdentifier(
            ((NavigatorItemBaseModel)dropTargetItem.SourceInterface).NavigatorItemInterface, out dataIdentifier);
          if (!string.IsNullOrEmpty(dataIdentifier))
          {
            var convertedData = dataObject.GetData(dataIdentifier);
            if (convertedData != null)
            {
              ViewModelRootObject.RootItemSourceInterface.DoDropData(dropTargetItem.SourceInterface, convertedData, IsRightMouseDrag, DragContextMenuPosition.X, DragContextMenuPosition.Y);
            }
          }
        }
      }

      return handled;
    }

    /// <summary>
    /// Offers Copy and Move only if the root item allows dragging and every selected item is active
    /// or an experiment. MultiSelectionList's seeding means a lone SelectedItem also counts.
    /// </summary>
    private DragDropEffects GetConditionalDragEffects(ProjectsViewModel viewModel)
    {
      var effect = DragDropEffects.None;

      if (ViewModelRootObject.RootItemSourceInterface.CanDragSelectedItems() && 0 < MultiSelectionList.Count)
      {
        if (MultiSelectionList.All(item => item.SourceInterface.IsActive || (item is ExperimentViewModel)))
        { 
          effect = DragDropEffects.Copy | DragDropEffects.Move;
        }
      }

      return effect;
    }

    /// <summary>
    /// Uses the first child as root when the collection has items; this gives null if that child is
    /// not a ProjectViewModel. Otherwise it creates a ProjectViewModel from the argument, which is
    /// not added to children.
    /// </summary>
    public void Initialize(IProject projectModelInterface)
    {
      ViewModelRootObject = children.Count > 0 ? children[0] as ProjectViewModel : new ProjectViewModel(projectModelInterface);
      OnPropertyChanged("Children");
    }

    /// <summary>
    /// Expects Initialize to have run, since the root is used without a null check. The first child
    /// is also torn down before the collection is cleared.
    /// </summary>
    public void Uninitialize()
    {
      ViewModelRootObject.Uninitialize();
      ViewModelRootObject.Dispose();
      ViewModelRootObject = null;
      if (children.Count > 0)
      {
        children[0].Uninitialize();
        children[0].Dispose();
        children.Clear();
      }
    }

    /// <summary>
    /// The disposed flag makes repeated calls do nothing. Only an explicit Dispose call tears down
    /// the view models and the toggle command.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          // dispose managed state (managed objects).
          Uninitialize();
          ToggleViewCommand.Dispose();
          ToggleViewCommand = null;
        }
        disposed = true;
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // Remove C# destructor from the Finalizer queue because already disposed explicitly, so further GC action is not needed and to improve performance
      GC.SuppressFinalize(this);
    }

    private void ExecuteToggleViewCommand(object parameter)
    {
      ToggleView();
    }

    private bool CanExecuteToggleViewCommand(object parameter)
    {
      return false;
    }
  }
}
