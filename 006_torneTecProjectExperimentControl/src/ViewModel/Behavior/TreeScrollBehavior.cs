namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Scroll behavior for Treeview.
  /// </summary>
  internal class TreeScrollBehavior : TreeViewHelper
  {
    /// <summary>
    /// Dependency property to enable or disable the automatic horizontal scrolling.
    /// </summary>
    public static readonly DependencyProperty EnableAutoScrollToRightProperty = DependencyProperty.RegisterAttached(
        "EnableAutoScrollToRight",
        typeof(bool?),
        typeof(TreeScrollBehavior),
        new PropertyMetadata(true, OnEnableAutoScrollToRightChanged));

    /// <summary>
    /// The horizontal scroll position.
    /// </summary>
    private static double horizontalScrollPosition;

    /// <summary>
    /// Flag to reset the horizontal scroll position.
    /// </summary>
    private static bool resetHorizontalScrollPosition;

    /// <summary>
    /// Flag to check if its 1st call.
    /// </summary>
    private static bool firstCall = false;

    /// <summary>
    /// The scroll viewer.
    /// </summary>
    private static ScrollViewer treeViewScrollViewer;

    /// <summary>
    /// Gets a value indicating whether the treeview should scroll horizontally automatically.
    /// </summary>
    /// <param name="treeView">The treeview.</param>
    /// <returns>The value.</returns>
    public static bool GetEnableAutoScrollToRight(TreeView treeView)
    {
      return (bool)treeView.GetValue(EnableAutoScrollToRightProperty);
    }

    /// <summary>
    /// Sets a value indicating whether the treeview should scroll horizontally automatically.
    /// </summary>
    /// <param name="treeView">The treeview.</param>
    /// <param name="value">The value.</param>
    public static void SetEnableAutoScrollToRight(TreeView treeView, bool value)
    {
      treeView.SetValue(EnableAutoScrollToRightProperty, value);
    }

    /// <summary>
    /// Handles the request for bringing the item into the view.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private static void TreeViewItemRequestBringIntoView(
      object sender,
      RequestBringIntoViewEventArgs e)
    {
      // find the scroll viewer of the tree view and attach the scroll changed handler.
      if (treeViewScrollViewer == null || firstCall)
      {
        // Clearing the flag means that later requests look the viewer up again only after it has
        // been cleared to null.
        firstCall = false;
        // The handler is attached to the tree view, so the sender is the tree view and not the
        // item that asked to be brought into view.
        treeViewScrollViewer = FindScrollViewer(sender as TreeView);
        if (treeViewScrollViewer != null)
        {
          treeViewScrollViewer.ScrollChanged += ScrollViewerOnScrollChanged;
        }
      }

      // if scroll viewer found set flag to reset horizontal scroll position and keep the current
      // scroll position as this will be what should be reset to.
      if (treeViewScrollViewer != null)
      {
        // These fields are static, so all tree views that use this behavior share one viewer and
        // one saved offset. The offset is taken before the bring-into-view scroll, and the next
        // ScrollChanged puts it back, so only the vertical movement remains.
        resetHorizontalScrollPosition = true;
        horizontalScrollPosition = treeViewScrollViewer.HorizontalOffset;
      }
    }

    /// <summary>
    /// Numeric keypad Multiply expands and Divide collapses the selected item together with its
    /// whole subtree.
    /// </summary>
    private static void TreeViewOnKeyDown(object sender, KeyEventArgs e)
    {
      if (sender is TreeView tree)
      {
        var selectedItem = tree.SelectedItem as NavigatorItemBaseViewModel;
        // The view item is found from the origin of the event, not from the selection, and both
        // must be present or the key passes through.
        var selectedViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);

        var handleKey = false;
        if (selectedItem != null && selectedViewItem != null)
        {
          switch (e.Key)
          {
            case Key.Multiply:
              selectedItem.IsItemExpanded = true;
              ExpandOrCollapseAll(selectedItem.Children);
              handleKey = true;
              break;
            case Key.Divide:
              selectedItem.IsItemExpanded = false;
              ExpandOrCollapseAll(selectedItem.Children, false);
              handleKey = true;
              break;
          }
        }

        // Only the two handled keys are marked, so every other key keeps the default TreeView
        // navigation.
        e.Handled = handleKey;
        if (handleKey)
        {
          // Bringing the item into view raises RequestBringIntoView, so the saved horizontal
          // offset can be restored afterwards.
          selectedViewItem.BringIntoView();
        }
      }
    }

    /// <summary>
    /// This goes depth first and sets every descendant, leaves included. The depth of recursion
    /// equals the depth of the tree.
    /// </summary>
    private static void ExpandOrCollapseAll(ViewModelCollectionBase<NavigatorItemBaseViewModel, Interfaces.INavigatorItemBase> collection, bool expand = true)
    {
      foreach (var element in collection)
      {
        element.IsItemExpanded = expand;
        if (element.Children.Count > 0)
        {
          ExpandOrCollapseAll(element.Children, expand);
        }
      }
    }

    /// <summary>
    /// Handles the change of the automatic scroll property.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">The event args.</param>
    private static void OnEnableAutoScrollToRightChanged(
      DependencyObject source,
      DependencyPropertyChangedEventArgs e)
    {
      if (source is TreeView treeView)
      {
        // Keyboard expand and collapse is hooked whatever the new value is.
        treeView.PreviewKeyDown += TreeViewOnKeyDown;
        if (e.NewValue != null)
        {
          // False attaches the handlers that keep the horizontal offset, and true detaches them
          // and drops the cached viewer.
          if (!(bool)e.NewValue)
          {
            // This forces the next request to look up the viewer again, even if one from an
            // earlier tree is still cached.
            firstCall = true;
            treeView.RequestBringIntoView += TreeViewItemRequestBringIntoView;
            treeView.Unloaded += TreeViewUnloaded;
          }
          else
          {
            treeView.RequestBringIntoView -= TreeViewItemRequestBringIntoView;
            treeView.Unloaded -= TreeViewUnloaded;
            ClearScrollviewer();
          }
        }
      }
    }

    /// <summary>
    /// Handle unloading of treeview.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="routedEventArgs">Event args.</param>
    private static void TreeViewUnloaded(object sender, RoutedEventArgs routedEventArgs)
    {
      // After unloading, the cached viewer belongs to no live tree, so it is released together
      // with its ScrollChanged handler.
      ClearScrollviewer();
      if (sender is TreeView treeView)
      {
        treeView.PreviewKeyDown -= TreeViewOnKeyDown;
        treeView.Loaded -= TreeViewLoaded;
        treeView.Loaded += TreeViewLoaded;
      }
    }

    /// <summary>
    /// Handle reloading of treeview.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="routedEventArgs">Event args.</param>
    private static void TreeViewLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      if (sender is TreeView treeView)
      {
        treeView.Loaded -= TreeViewLoaded;
        treeView.PreviewKeyDown -= TreeViewOnKeyDown;
        treeView.PreviewKeyDown += TreeViewOnKeyDown;
      }
    }

    /// <summary>
    /// Clear scrollviewer.
    /// </summary>
    private static void ClearScrollviewer()
    {
      if (treeViewScrollViewer != null)
      {
        treeViewScrollViewer.ScrollChanged -= ScrollViewerOnScrollChanged;
        treeViewScrollViewer = null;
      }
    }

    /// <summary>
    /// Runs when scroll has changed to update the horizontal position.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="scrollChangedEventArgs">The scroll event args.</param>
    private static void ScrollViewerOnScrollChanged(
      object sender,
      ScrollChangedEventArgs scrollChangedEventArgs)
    {
      // The restore runs once for each request and then clears the flag, so the ScrollChanged
      // raised by ScrollToHorizontalOffset and later user scrolling are left alone.
      if (sender is ScrollViewer && resetHorizontalScrollPosition)
      {
        ((ScrollViewer)sender).ScrollToHorizontalOffset(horizontalScrollPosition);
        resetHorizontalScrollPosition = false;
      }
    }
  }
}
