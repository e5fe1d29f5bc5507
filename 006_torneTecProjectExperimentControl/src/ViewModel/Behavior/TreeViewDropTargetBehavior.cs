namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Input;
  using System.Windows.Media;

  /// <summary>
  /// Dependency properties of tree view.
  /// </summary>
  internal class TreeViewDropTargetBehavior : TreeViewHelper
  {
    /// <summary>
    /// Dependency property for the drop target.
    /// </summary>
    public static readonly DependencyProperty DropTargetProperty = DependencyProperty.RegisterAttached(
        "DropTarget",
        typeof(IDropTarget),
        typeof(TreeViewDropTargetBehavior),
        new PropertyMetadata(null, OnDropTargetPropertyChanged));

    /// <summary>
    /// Dependency property for the drag source.
    /// </summary>
    public static readonly DependencyProperty DragSourceProperty = DependencyProperty.RegisterAttached(
       "DragSource",
       typeof(IDragSource),
       typeof(TreeViewDropTargetBehavior));

    /// <summary>
    /// Dependency property to identify the value if the drop target is active or not.
    /// </summary>
    public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
        "IsDropTarget",
        typeof(bool),
        typeof(TreeViewDropTargetBehavior),
        new PropertyMetadata(false, OnDropTargetPropertyChanged));

    /// <summary>
    /// Dependency property for the position of the context menu shown after a drop.
    /// </summary>
    public static readonly DependencyProperty DragContextMenuPositionProperty = DependencyProperty.RegisterAttached(
        "DragContextMenuPosition",
        typeof(Point),
        typeof(TreeViewDropTargetBehavior));

    /// <summary>
    /// Dependency property to identify the value if the drop target is over the area of the
    /// item after it or not.
    /// </summary>
    public static readonly DependencyProperty DropAfterTargetProperty = DependencyProperty.RegisterAttached(
        "DropAfterTarget",
        typeof(bool),
        typeof(TreeViewDropTargetBehavior));

    /// <summary>
    /// Dependency property to identify the value if the drop target is over the area of the
    /// item before it.
    /// </summary>
    public static readonly DependencyProperty DropBeforeTargetProperty = DependencyProperty.RegisterAttached(
        "DropBeforeTarget",
        typeof(bool),
        typeof(TreeViewDropTargetBehavior));

    /// <summary>
    /// Dependency property to identify the value if the drop target is over the context of the
    /// item or not.
    /// </summary>
    public static readonly DependencyProperty DropOntoTargetProperty = DependencyProperty.RegisterAttached(
        "DropOntoTarget",
        typeof(bool),
        typeof(TreeViewDropTargetBehavior));

    /// <summary>
    /// Enum to identify that the hit position of the item.
    /// </summary>
    public enum ItemHitPosition
    {
      /// <summary>
      /// Over the top third of the item.
      /// </summary>
      TopThird,

      /// <summary>
      /// In middle of the item.
      /// </summary>
      Middle,

      /// <summary>
      /// Over the bottom third of the item.
      /// </summary>
      BottomThird
    }

    /// <summary>
    /// Gets the drag source.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The drag source info.</returns>
    public static IDragSource GetDragSource(TreeView treeView)
    {
      return (IDragSource)treeView.GetValue(DragSourceProperty);
    }

    /// <summary>
    /// Sets the drag source.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value info.</param>
    public static void SetDragSource(TreeView treeView, IDragSource value)
    {
      treeView.SetValue(DragSourceProperty, value);
    }

    /// <summary>
    /// Gets the drop target.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The drop target.</returns>
    public static IDropTarget GetDropTarget(TreeView treeView)
    {
      return (IDropTarget)treeView.GetValue(DropTargetProperty);
    }

    /// <summary>
    /// Sets the drop target.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value info.</param>
    public static void SetDropTarget(TreeView treeView, IDropTarget value)
    {
      treeView.SetValue(DropTargetProperty, value);
    }

    /// <summary>
    /// Gets the drop target after value.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The drop target after value.</returns>
    public static bool GetDropAfterTarget(TreeView treeView)
    {
      return (bool)treeView.GetValue(DropAfterTargetProperty);
    }

    /// <summary>
    /// Sets the drop target after value.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value info.</param>
    public static void SetDropAfterTarget(TreeView treeView, bool value)
    {
      treeView.SetValue(DropAfterTargetProperty, value);
    }

    /// <summary>
    /// Gets the drop target before value.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The drop target before value.</returns>
    public static bool GetDropBeforeTarget(TreeView treeView)
    {
      return (bool)treeView.GetValue(DropBeforeTargetProperty);
    }

    /// <summary>
    /// Sets the drop target before value.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value info.</param>
    public static void SetDropBeforeTarget(TreeView treeView, bool value)
    {
      treeView.SetValue(DropBeforeTargetProperty, value);
    }

    /// <summary>
    /// Gets the drop target onto value.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The drop target onto value.</returns>
    public static bool GetDropOntoTarget(TreeView treeView)
    {
      return (bool)treeView.GetValue(DropOntoTargetProperty);
    }

    /// <summary>
    /// Sets the drop target onto value.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value info.</param>
    public static void SetDropOntoTarget(TreeView treeView, bool value)
    {
      treeView.SetValue(DropOntoTargetProperty, value);
    }

    /// <summary>
    /// Gets a value indicating whether the control is a drop target.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The value info.</returns>
    public static bool GetIsDropTarget(TreeView treeView)
    {
      return (bool)treeView.GetValue(IsDropTargetProperty);
    }

    /// <summary>
    /// Sets a value indicating whether the control is a drop target.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The value info.</param>
    public static void SetIsDropTarget(TreeView treeView, bool value)
    {
      treeView.SetValue(IsDropTargetProperty, value);
    }

    /// <summary>
    /// Gets the position for the context menu to be shown.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <returns>The position for the context menu to be shown.</returns>
    public static Point GetDragContextMenuPosition(TreeView treeView)
    {
      return (Point)treeView.GetValue(DragContextMenuPositionProperty);
    }

    /// <summary>
    /// Sets the position for the context menu to be shown.
    /// </summary>
    /// <param name="treeView">The item.</param>
    /// <param name="value">The position for the context menu to be shown.</param>
    public static void SetDragContextMenuPosition(TreeView treeView, Point value)
    {
      if (treeView != null)
      {
        treeView.SetValue(DragContextMenuPositionProperty, value);
      }
    }

    /// <summary>
    /// Handles the change of the drop target property.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">The event args.</param>
    private static void OnDropTargetPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      // Handlers are attached once for any non-null new value other than false, and removed when
      // the value becomes null or false.
      if (source is TreeView treeView)
      {
        if (e.NewValue != null && !Equals(e.NewValue, false))
        {
          treeView.Drop -= Drop;
          treeView.DragEnter -= DragEnter;
          treeView.DragLeave -= DragLeave;
          treeView.DragOver -= DragOver;
          treeView.GiveFeedback -= OnGiveFeedback;

          treeView.Drop += Drop;
          treeView.DragEnter += DragEnter;
          treeView.DragLeave += DragLeave;
          treeView.DragOver += DragOver;

          treeView.GiveFeedback += OnGiveFeedback;
        }
        else
        {
          treeView.Drop -= Drop;
          treeView.DragEnter -= DragEnter;
          treeView.DragLeave -= DragLeave;
          treeView.DragOver -= DragOver;

          treeView.GiveFeedback -= OnGiveFeedback;
        }
      }
    }

    /// <summary>
    /// Gives cursor feedback.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event args.</param>
    private static void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
      // For Move or Copy the event is left unhandled so WPF shows its default cursors. Any other
      // effect is handled here and shows the No cursor.
      e.Handled = true;

      if (e.Effects.HasFlag(DragDropEffects.Move))
      {
        e.Handled = false;
        return;
      }

      if (e.Effects.HasFlag(DragDropEffects.Copy))
      {
        e.Handled = false;
        return;
      }

      Mouse.SetCursor(Cursors.No);
    }

    /// <summary>
    /// Handles the drag over event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private static void DragOver(object sender, DragEventArgs e)
    {
      e.Handled = false;
      // This fills in e.Effects before the check for None below.
      GetDropEffects(e);

      // Only a DragDropCollection payload gets position feedback. Other payloads only get their
      // effects.
      var data = e.Data.GetData(typeof(DragDropCollection)) as DragDropCollection;
      var target = GetTarget(e) as NavigatorItemBaseViewModel;

      if (data != null && e.Effects != DragDropEffects.None)
      {
        if (e.Source is TreeView treeView)
        {
          var point = e.GetPosition(treeView);

          var treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);

          var sourceItem = default(NavigatorItemBaseViewModel);

          // Only the first dragged item is used for the parent comparison below.
          if (data.Count > 0)
          {
            sourceItem = data[0];
          }

          if (treeViewItem != null && sourceItem != null && target != null &&
            target.SourceInterface != null && sourceItem.SourceInterface != null)
          {
            // The point is converted to item coordinates so that Y is measured from the top of the
            // item header.
            point = treeView.TranslatePoint(point, treeViewItem);

            // Example: with a header 24 px high, Y < 8 is TopThird, Y from 8 up to 16 is Middle, Y
            // >= 16 is BottomThird, and the halves split at Y = 12.
            var itemHitPosition = GetHitPosition(treeViewItem, point);
            // inFirstHalf is true when Y lies at or below the middle of the header, and
            // inFirstThird is true when Y lies above it.
            var inFirstHalf = !IsInFirstHalf(treeViewItem, point);
            var inFirstThird = IsInFirstHalf(treeViewItem, point);

            // Every DragOver adds a new adorner, so the earlier line and highlight on this item
            // are removed first.
            ShowAdorner(e, false, true);

            SetDropAfterTarget(treeView, inFirstHalf);

            // The middle zone always means onto. The lower half also means onto when the target is
            // already the parent of the source, and before is set only for the upper half when the
            // drop is not onto.
            var dropOntoTarget = (itemHitPosition == ItemHitPosition.Middle) || (inFirstHalf && (sourceItem.Parent == target));
            SetDropOntoTarget(treeView, dropOntoTarget);
            SetDropBeforeTarget(treeView, inFirstThird && !dropOntoTarget);

            // The outer thirds draw a line above or below the header, while the middle zone
            // highlights the whole item instead.
            if (itemHitPosition != ItemHitPosition.Middle)
            {
              ShowAdorner(e, true, inFirstHalf);
            }
            else
            {
              // If the style has no brush under this key, the background becomes null. ShowAdorner
              // with show set to false clears this local value again.
              treeViewItem.Background = treeViewItem.Style.Resources[SystemColors.GradientActiveCaptionBrushKey] as Brush;
            }
          }
        }
      }

      // The event is always marked handled so the effects set here are not overridden further up
      // the route.
      e.Handled = true;
    }

    /// <summary>
    /// Handles the drop event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private static void Drop(object sender, DragEventArgs e)
    {
      e.Handled = false;

      if (e.Source is TreeView treeView)
      {
        var dropTarget = GetDropTarget(treeView);

        if (dropTarget != null)
        {
          // Get the mouse position in window
          var windowMousePosition = e.GetPosition(treeView);

          // Transform it to screen coordinates:
          windowMousePosition = treeView.PointToScreen(windowMousePosition);

          // Save the position for the contextmenu in the xaml:
          SetDragContextMenuPosition(treeView, windowMousePosition);

          // The screen position is saved before the drop callback runs, so a context menu opened
          // by the drop sees the current point.
          dropTarget.Drop(e.Data, GetTarget(e));
          e.Handled = true;
          // This removes the line and highlight left by the last DragOver on the item that was
          // dropped on.
          ShowAdorner(e, false, true);
          Mouse.UpdateCursor();
        }
      }
    }

    /// <summary>
    /// Handles the drag enter event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private static void DragEnter(object sender, DragEventArgs e)
    {
      e.Handled = false;
      // The effects are set on entry so the cursor is already right before the first DragOver.
      GetDropEffects(e);
    }

    /// <summary>
    /// Checks if the <see cref="TreeViewItem"/> is in the first half.
    /// </summary>
    /// <param name="treeViewItem">The <see cref="TreeViewItem"/>.</param>
    /// <param name="clickedPoint">The clicked point.</param>
    /// <returns>If first half or not.</returns>
    public static bool IsInFirstHalf(
      TreeViewItem treeViewItem,
      Point clickedPoint)
    {
      var retVal = false;

      if (treeViewItem != null)
      {
        // The header height is used, so expanded children do not move the midpoint. A null item
        // gives false.
        retVal = clickedPoint.Y < (TreeViewHelper.GetHeaderControl(treeViewItem).ActualHeight / 2);
      }

      return retVal;
    }

    /// <summary>
    /// Returns the position information.
    /// </summary>
    /// <param name="treeViewItem">The tree view item.</param>
    /// <param name="clickedPoint">The clickded point.</param>
    /// <returns>The position information.</returns>
    public static ItemHitPosition GetHitPosition(TreeViewItem treeViewItem, Point clickedPoint)
    {
      // A null item counts as Middle. A Y exactly on the first boundary is Middle, and a Y exactly
      // on the second is BottomThird.
      var retVal = ItemHitPosition.Middle;

      if (treeViewItem != null)
      {
        var height = TreeViewHelper.GetHeaderControl(treeViewItem).ActualHeight;
        var topThird = height / 3;
        var bottomThird = 2 * height / 3;

        if (clickedPoint.Y < topThird)
        {
          retVal = ItemHitPosition.TopThird;
        }
        else if (clickedPoint.Y >= bottomThird)
        {
          retVal = ItemHitPosition.BottomThird;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Handles the drag leave event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private static void DragLeave(object sender, DragEventArgs e)
    {
      e.Handled = false;
      GetDropEffects(e);

      // Feedback is only drawn while the effects are not None, so only then is there anything to
      // remove.
      if (e.Effects != DragDropEffects.None)
      {
        ShowAdorner(e, false, true);
      }
    }

    /// <summary>
    /// Gets the drop effects from current drop target.
    /// </summary>
    /// <param name="e">The event args.</param>
    private static void GetDropEffects(DragEventArgs e)
    {
      if (e.Source is TreeView treeView)
      {
        var dropTarget = GetDropTarget(treeView);

        // Without a drop target, e.Effects is left as WPF supplied it.
        if (dropTarget != null)
        {
          e.Effects = dropTarget.GetDropEffects(e.Data, GetTarget(e));
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Gets the drop target data item.
    /// </summary>
    /// <param name="e">The event args.</param>
    /// <returns>The item.</returns>
    private static object GetTarget(DragEventArgs e)
    {
      object target = null;

      if (e.OriginalSource is DependencyObject source)
      {
        var item = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
        if (item != null)
        {
          // Only a header that is a navigator view model counts as a target, and any other header
          // gives null.
          target = item.Header as NavigatorItemBaseViewModel;
        }
      }

      return target;
    }

    /// <summary>
    /// Shows the adorner.
    /// </summary>
    /// <param name="e">The event args.</param>
    /// <param name="show">If the adorner should be visisble or not.</param>
    /// <param name="draggedDown">Flag if the adorner should displayed below the item or not.</param>
    private static void ShowAdorner(DragEventArgs e, bool show, bool draggedDown = true)
    {
      var item = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
      if (item != null)
      {
        // The layer is null when no adorner decorator is above the item, and then no feedback is
        // shown.
        var layer = AdornerLayer.GetAdornerLayer(item);
        if (layer != null)
        {
          if (show)
          {
            // Each call adds another adorner, so callers clear the old ones first.
            layer.Add(new DropAdorner(item, draggedDown));
          }
          else
          {
            // This also resets the background that a middle-zone drag set.
            item.ClearValue(TreeViewItem.BackgroundProperty);

            // Don't cache the Adorners array. It doesn't always get updated
            // during the drag-and-drop operation.
            var adorners = layer.GetAdorners(item);
            if (adorners != null)
            {
              foreach (var adorner in adorners.OfType<DropAdorner>())
              {
                layer.Remove(adorner);
              }
            }
          }
        }
      }
    }
  }
}
