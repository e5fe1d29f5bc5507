namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Dependency properties of tree view.
  /// </summary>
  internal class ContextMenuBehavior : TreeViewHelper
  {
    /// <summary>
    /// Dependency property for the position of the context menu.
    /// </summary>
    public static readonly DependencyProperty ContextMenuPositionProperty = DependencyProperty.RegisterAttached(
        "ContextMenuPosition",
        typeof(Point?),
        typeof(ContextMenuBehavior),
        new PropertyMetadata(null, OnPositionChanged));

    /// <summary>
    /// Dependency property to show if the context menu is open or not.
    /// </summary>
    public static readonly DependencyProperty IsContextMenuOpenProperty = DependencyProperty.RegisterAttached(
        "IsContextMenuOpen",
        typeof(bool),
        typeof(ContextMenuBehavior));

    /// <summary>
    /// Gets the position of the Context menu.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The value.</returns>
    public static Point? GetContextMenuPosition(TreeView treeView)
    {
      return (Point?)treeView.GetValue(ContextMenuPositionProperty);
    }

    /// <summary>
    /// Sets the position of the Context menu..
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value.</param>
    public static void SetContextMenuPosition(TreeView treeView, Point? value)
    {
      // Null is ignored, so this setter never returns the property to null and the opening handler
      // stays attached.
      if (treeView != null && value.HasValue)
      {
        treeView.SetValue(ContextMenuPositionProperty, value);
      }
    }

    /// <summary>
    /// Sets a value indicating whether the context menu is open or not.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value.</param>
    public static void SetIsContextMenuOpen(TreeView treeView, bool value)
    {
      if (treeView != null)
      {
        treeView.SetValue(IsContextMenuOpenProperty, value);
      }
    }

    /// <summary>
    /// Gets a value indicating whether the context menu is open or not.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The value.</returns>
    public static bool GetIsContextMenuOpen(TreeView treeView)
    {
      return (bool)treeView.GetValue(IsContextMenuOpenProperty);
    }

    /// <summary>
    /// Handles the context menu opening.  Gets the current screen position of the mouse.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private static void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
      if (sender is TreeView treeView)
      {
        // Setting true and then false gives listeners a change notification for each state within
        // this handler.
        SetIsContextMenuOpen(treeView, true);

        // Put the menu at the mouse position
        var point = new Point(e.CursorLeft, e.CursorTop);

        var fromItem = false;
        var treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);

        // The cursor coordinates are converted from the hit item when there is one. An empty tree
        // or a click beside the items converts them from the tree view.
        if (treeView.HasItems && treeViewItem != null)
        {
          point = treeViewItem.PointToScreen(point);
          fromItem = true;
        }

        if (!fromItem)
        {
          point = treeView.PointToScreen(point);
        }

        SetContextMenuPosition(treeView, point);

        // Keep the menu from popping up on its own
        SetIsContextMenuOpen(treeView, false);
      }

      // The event is always marked handled, which cancels the opening of the menu by WPF. Only the
      // saved position and the flag are published.
      e.Handled = true;
    }

    /// <summary>
    /// Handles the change of the context menu position.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">The event args.</param>
    private static void OnPositionChanged(
      DependencyObject source,
      DependencyPropertyChangedEventArgs e)
    {
      if (source is TreeView treeView)
      {
        // The handler is attached as soon as a Point is set, and it is removed only if the value
        // stops being a Point.
        if (e.NewValue is Point)
        {
          treeView.ContextMenuOpening -= OnContextMenuOpening;
          treeView.ContextMenuOpening += OnContextMenuOpening;
        }
        else
        {
          treeView.ContextMenuOpening -= OnContextMenuOpening;
        }
      }
    }
  }
}
