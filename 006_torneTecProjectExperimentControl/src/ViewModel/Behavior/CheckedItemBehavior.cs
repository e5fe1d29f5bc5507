using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  /// <summary>
  /// This behavior is responsible for adding all text childnodes from the treeview into a list which will be stored using the bindings defined on the attached properties
  /// </summary>
  /// <seealso cref="torneTec.ProjectExperimentControls.ViewModel.Behavior.TreeViewHelper" />
  internal class CheckedItemBehavior : TreeViewHelper
  {
    /// <summary>
    /// The dependency property for checked listbox.
    /// </summary>
    public static readonly DependencyProperty StoreListProperty = DependencyProperty.RegisterAttached(
      "StoreList",
      typeof(bool),
      typeof(CheckedItemBehavior),
      new PropertyMetadata(false, OnStoreListChanged));

    /// <summary>
    /// The dependency property for CheckedList.
    /// </summary>
    public static readonly DependencyProperty CheckedListProperty = DependencyProperty.RegisterAttached(
      "CheckedList",
      typeof(List<NavigatorItemBaseViewModel>),
      typeof(CheckedItemBehavior),
      new PropertyMetadata(null, OnCheckedListChanged));

    /// <summary>
    /// The list storing the checked items.
    /// </summary>
    private static readonly List<NavigatorItemBaseViewModel> CheckedItemList = new List<NavigatorItemBaseViewModel>();

    /// <summary>
    /// The project view model associated with the behavior.
    /// </summary>
    private static ProjectsViewModel viewModel;

    /// <summary>
    /// The treeView associated with the behavior.
    /// </summary>
    private static TreeView targetTreeView;

    /// <summary>
    /// Gets the checked items List from the given TreeView.
    /// </summary>
    /// <param name="treeView">TreeView to be checked.</param>
    /// <returns>Returns the List of checked items as list of NavigatorItemBaseViewModel.</returns>
    public static List<NavigatorItemBaseViewModel> GetCheckedList(TreeView treeView)
    {
      return (List<NavigatorItemBaseViewModel>)treeView.GetValue(CheckedListProperty);
    }

    /// <summary>
    ///  Sets the checked items List from the given TreeView.
    /// </summary>
    /// <param name="treeView">TreeView to be checked.</param>
    /// <param name="checkedList">List of checked items</param>
    public static void SetCheckedList(TreeView treeView, List<NavigatorItemBaseViewModel> checkedList)
    {
      treeView.SetValue(CheckedListProperty, checkedList);
    }

    /// <summary>
    /// Gets the attribute CheckBox Store List
    /// </summary>
    /// <param name="checkBox">CheckBox to get attribute from</param>
    /// <returns>Returns the stored List as bool value.</returns>
    public static bool GetStoreList(CheckBox checkBox)
    {
      return (bool)checkBox.GetValue(StoreListProperty);
    }

    /// <summary>
    /// Sets the attribute CheckBox Store List
    /// </summary>
    /// <param name="checkBox">CheckBox to get attribute from.</param>
    /// <param name="newValue">The new value.</param>
    public static void SetStoreList(CheckBox checkBox, bool newValue)
    {
      checkBox.SetValue(StoreListProperty, newValue);
    }

    /// <summary>
    /// Executed when the StoreListProperty changes.
    /// </summary>
    /// <param name="source">The CheckBox that contains the property changes.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void OnStoreListChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      var checkBox = source as CheckBox;
      if (checkBox != null)
      {
        // A bool value is never null, so setting the property to either true or false attaches the
        // handlers again; repeated sets add duplicate subscriptions.
        if (e.NewValue != null)
        {
          checkBox.Checked += TargetChecked;
          checkBox.Unchecked += TargetUnchecked;
          checkBox.IsVisibleChanged += TargetOnIsVisibleChanged;
        }
        else
        {
          checkBox.Checked -= TargetChecked;
          checkBox.Unchecked -= TargetUnchecked;
          checkBox.IsVisibleChanged -= TargetOnIsVisibleChanged;
        }
      }
    }

    /// <summary>
    /// Occures when the visibility of a containing element has changed.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void TargetOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // When a checked row is hidden, for example by collapsing its parent, it is removed from the
      // list, but its check state is not changed.
      if (!(bool)e.NewValue)
      {
        var cb = sender as CheckBox;
        if (cb != null)
        {
          var navigatorItem = cb.DataContext as NavigatorItemBaseViewModel;
          if ((navigatorItem != null) && (viewModel != null)
            && navigatorItem.IsItemChecked && (navigatorItem.SourceInterface != null))
          {
            CheckedItemList.RemoveAll(item => (item.SourceInterface != null) && (item.SourceInterface.EntityId == navigatorItem.SourceInterface.EntityId));
            SetCheckedList(targetTreeView, CheckedItemList);
          }
        }
      }
      else
      {
        var cb = sender as CheckBox;
        var navigatorItem = (cb != null) ? cb.DataContext as NavigatorItemBaseViewModel : null;
        if ((navigatorItem != null) && (viewModel != null)
          && navigatorItem.IsItemChecked && (navigatorItem.SourceInterface != null)
          && (CheckedItemList.Find(item => (item.SourceInterface != null) && (item.SourceInterface.EntityId == navigatorItem.SourceInterface.EntityId)) == null))
        {
          CheckedItemList.Add(navigatorItem);
          SetCheckedList(targetTreeView, CheckedItemList);
        }
      }
    }

    /// <summary>
    /// Occures when an element is unchecked in the treeview.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private static void TargetUnchecked(object sender, RoutedEventArgs e)
    {
      var cb = sender as CheckBox;
      if (cb != null)
      {
        var navigatorItem = cb.DataContext as NavigatorItemBaseViewModel;
        if ((navigatorItem != null) && (viewModel != null))
        {
          // Notified before removal with the count minus one, which is the expected size
          // afterwards.
          viewModel.NotifyCheckedStateChanged(CheckedItemList.Count - 1, navigatorItem, true);

          // Entries without a source are removed first, so the next removal can read EntityId
          // without a null check.
          CheckedItemList.RemoveAll(item => item.SourceInterface == null);

          CheckedItemList.RemoveAll(item => (navigatorItem.SourceInterface != null) && (item.SourceInterface.EntityId == navigatorItem.SourceInterface.EntityId));

          SetCheckedList(targetTreeView, CheckedItemList);
        }

        Mouse.UpdateCursor();
      }
    }

    /// <summary>
    /// Executed when the items collection of the treeview changes.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
    private static void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      var action = e.Action;
      // Only Reset clears the list; items removed one by one keep their entries.
      if (action == NotifyCollectionChangedAction.Reset)
      {
        CheckedItemList.Clear();
        SetCheckedList(targetTreeView, CheckedItemList);
      }
    }

    /// <summary>
    /// Occures when a new element is checked.
    /// </summary>
    /// <param name="sender">The CheckBox object sending the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private static void TargetChecked(object sender, RoutedEventArgs e)
    {
      var cb = sender as CheckBox;
      if (cb != null)
      {
        var navigatorItem = cb.DataContext as NavigatorItemBaseViewModel;
        if ((navigatorItem != null) && (viewModel != null))
        {
          // Entity ids keep the list free of duplicates when the same item is checked through
          // another row or is recreated.
          if (CheckedItemList.Find(item => (item == navigatorItem) || ((item.SourceInterface != null) && (navigatorItem.SourceInterface != null) && (item.SourceInterface.EntityId == navigatorItem.SourceInterface.EntityId))) == null)
          {
            CheckedItemList.Add(navigatorItem);
            SetCheckedList(targetTreeView, CheckedItemList);
          }

          // Sent even when the item was already listed, with the size after any addition.
          viewModel.NotifyCheckedStateChanged(CheckedItemList.Count, navigatorItem, false);
        }

        Mouse.UpdateCursor();
      }
    }

    /// <summary>
    /// Executed when the CheckedListProperty changes its state.
    /// </summary>
    /// <param name="source">The sender object.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void OnCheckedListChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      var tv = source as TreeView;
      if (tv != null)
      {
        // Each time the list property changes, the handler is subscribed again, so Reset can
        // trigger the clear more than once.
        INotifyCollectionChanged trackingCol = tv.Items;
        trackingCol.CollectionChanged += OnCollectionChanged;

        viewModel = tv.DataContext as ProjectsViewModel;
        targetTreeView = tv;
      }
    }
  }
}
