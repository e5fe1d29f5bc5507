/*
 * Attached properties turn a TreeView into a drag source. Setting IsDragSource to true hooks the
 * tree's mouse and drag events, and setting it to false unhooks them. A press inside a
 * TreeViewItem records a start point. A later move past the system minimum drag distance, with a
 * button held, asks the attached IDragSource for effects and data. That data is wrapped in a
 * DataObject and passed to DoDragDrop. While drag data keyed by DragDropCollection passes over the
 * tree, one DragAdorner built from DragDropTemplate follows the pointer, and the view scrolls near
 * its top and bottom edges. The start point and the adorner are static, so every tree view using
 * this behavior shares them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
    /// <summary>
    /// This class implements simple dragging using a drag adorner on a TreeView
    /// </summary>
    internal class TreeViewDragSourceBehavior : TreeViewHelper
    {

        /// <summary>
        /// The change callback runs only when the value actually changes, so setting true twice in
        /// a row does not subscribe the handlers twice.
        /// </summary>
        public static readonly DependencyProperty IsDragSourceProperty =
                                   DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(TreeViewDragSourceBehavior),
                                       new PropertyMetadata(false, new PropertyChangedCallback(OnDragSourcePropertyChanged)));

        /// <summary>
        /// Written on the tree view when a drag starts: true when the right button was held at that
        /// moment, false otherwise.
        /// </summary>
        public static readonly DependencyProperty IsRightMouseDragProperty =
            DependencyProperty.RegisterAttached("IsRightMouseDrag", typeof(bool), typeof(TreeViewDragSourceBehavior));

        /// <summary>
        /// Supplies the drag effects and the dragged data when a drag starts, and the content of
        /// the adorner when it is created.
        /// </summary>
        public static readonly DependencyProperty DragSourceProperty =
             DependencyProperty.RegisterAttached("DragSource", typeof(IDragSource), typeof(TreeViewDragSourceBehavior));

        /// <summary>
        /// Template the DragAdorner uses to render the dragged data; it defaults to null.
        /// </summary>
        public static readonly DependencyProperty DragDropTemplateProperty =
                   DependencyProperty.RegisterAttached("DragDropTemplate", typeof(DataTemplate), typeof(TreeViewDragSourceBehavior),
                                                       new UIPropertyMetadata(null));

        /// <summary>
        /// Set when a press lands inside a TreeViewItem and cleared when the pointer leaves a tree
        /// view; while it is null, mouse moves start no drag.
        /// </summary>
        private static Point? startPoint;
        /// <summary>
        /// Created lazily by ShowDragAdorner and cleared by RemoveDragAdorner, so at most one
        /// adorner exists across all trees.
        /// </summary>
        private static DragAdorner treeViewDragAdorner;

        public static IDragSource GetDragSource(TreeView treeView)
        {
            return (IDragSource)treeView.GetValue(DragSourceProperty);
        }

        public static void SetDragSource(TreeView treeView, IDragSource value)
        {
            treeView.SetValue(DragSourceProperty, value);
        }

        public static bool GetIsRightMouseDrag(TreeView treeView)
        {
            return (bool)treeView.GetValue(IsRightMouseDragProperty);
        }

        public static void SetIsRightMouseDrag(TreeView treeView, bool value)
        {
            treeView.SetValue(IsRightMouseDragProperty, value);
        }

        public static DataTemplate GetDragDropTemplate(DependencyObject obj)
        {
            return (DataTemplate)obj.GetValue(DragDropTemplateProperty);
        }

        public static void SetDragDropTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(DragDropTemplateProperty, value);
        }

        public static bool GetIsDragSource(TreeView treeView)
        {
            return (bool)treeView.GetValue(IsDragSourceProperty);
        }

        public static void SetIsDragSource(TreeView treeView, bool value)
        {
            treeView.SetValue(IsDragSourceProperty, value);
        }

        /// <summary>
        /// Targets that are not TreeViews are ignored, and any new value other than true
        /// unsubscribes the full set.
        /// </summary>
        private static void OnDragSourcePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            TreeView treeView = source as TreeView;
            if (treeView != null)
            {
                if (e.NewValue is bool && (bool)e.NewValue)
                {
                    treeView.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
                    // The right button reuses the left-button handler, so a right press also
                    // records a start point and a right-button drag can begin.
                    treeView.PreviewMouseRightButtonDown += PreviewMouseLeftButtonDown;
                    treeView.PreviewMouseMove += PreviewMouseMove;
                    treeView.MouseLeave += MouseLeave;
                    treeView.PreviewDragLeave += DragLeave;
                    treeView.PreviewDragEnter += PreviewDragEnter;
                    treeView.PreviewDragOver += PreviewDragOver;
                    treeView.PreviewDrop += PreviewDrop;
                }
                else
                {
                    treeView.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
                    treeView.PreviewMouseRightButtonDown -= PreviewMouseLeftButtonDown;
                    treeView.PreviewMouseMove -= PreviewMouseMove;
                    treeView.MouseLeave -= MouseLeave;
                    treeView.PreviewDragLeave -= DragLeave;
                    treeView.PreviewDragOver -= PreviewDragOver;
                    treeView.PreviewDragEnter -= PreviewDragEnter;
                    treeView.PreviewDrop -= PreviewDrop;

                }
            }
        }

        /// <summary>
        /// Only the drag visual is ended here; e.Handled is not set, so the drop keeps routing to
        /// other handlers.
        /// </summary>
        private static void PreviewDrop(object sender, DragEventArgs e)
        {
            RemoveDragAdorner();
        }

        private static void PreviewDragEnter(object sender, DragEventArgs e)
        {
            // Only drags carrying DragDropCollection data get an adorner; other drags pass over
            // the tree with no visual.
            if (IsValidDragEvent(e))
            {
                ItemsControl treeView = (ItemsControl)sender;
                ShowDragAdorner(e, e.GetPosition(treeView));
            }
        }

        private static void PreviewDragOver(object sender, DragEventArgs e)
        {
            if (IsValidDragEvent(e))
            {
                ItemsControl treeView = (ItemsControl)sender;
                // The ScrollViewer is looked up again on every drag-over event by walking the
                // tree's visual children.
                var scrollViewer = FindScrollViewer(treeView);
                ShowDragAdorner(e, e.GetPosition(treeView));

                if (scrollViewer != null)
                {
                    // Auto-scroll: within 10 units of the top the offset drops by 3 per event, and
                    // within 10 of the bottom it rises by 3. For example, with ActualHeight 200, Y
                    // = 195 is above 190 and scrolls down, while Y = 100 does not scroll.
                    double currentPosition = e.GetPosition(treeView).Y;

                    if (currentPosition < 10)
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 3);
                    }
                    else if (currentPosition > treeView.ActualHeight - 10)
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 3);
                    }
                }
            }
        }

        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press outside any TreeViewItem does not touch startPoint, so a point recorded by
            // an earlier press stays in place.
            TreeView treeView = sender as TreeView;
            if (treeView != null)
            {
                // The point is relative to the TreeView, which is also where it is hit-tested.
                Point position = e.GetPosition(treeView);
                var hitItem = treeView.InputHitTest(position) as DependencyObject;
                if (hitItem != null)
                {
                    //Item clicked - record point
                    TreeViewItem treeViewItem = FindAnchestor<TreeViewItem>(hitItem);
                    if (treeViewItem != null)
                    {
                        startPoint = position;
                    }
                }
            }
        }

        private static void MouseLeave(object sender, MouseEventArgs e)
        {
            // After the pointer leaves, a drag cannot begin on re-entry until a new press records
            // a fresh start point.
            startPoint = null;
        }

        private static void DragLeave(object sender, DragEventArgs e)
        {
            // The adorner is discarded and then rebuilt; a new one appears only if the event
            // source is a TreeView and the original source lies inside a TreeViewItem.
            if (IsValidDragEvent(e))
            {
                RemoveDragAdorner();
                ItemsControl treeView = (ItemsControl)sender;
                ShowDragAdorner(e, e.GetPosition(treeView));
            }
        }

        private static bool IsValidDragEvent(DragEventArgs e)
        {
            // Validity rests only on the DragDropCollection format entry, which PreviewMouseMove
            // adds to every drag it starts.
            return e.Data != null && e.Data.GetData(typeof(DragDropCollection)) != null;
        }

        /// <summary>
        /// Check if we are far enough away to do a drag
        /// </summary>
        private static void PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // e.Source is used rather than sender; when it is not a TreeView, the else branch
            // below removes any adorner.
            TreeView currenTreeView = e.Source as TreeView;
            // The position is relative to the TreeView, like the start point, so the distance
            // checked below uses one coordinate system.
            Point position = e.GetPosition(currenTreeView);
            if (startPoint.HasValue && currenTreeView != null)
            {
                //You need to register dragging even if the user hovered over a new item
                var hitItem = currenTreeView.InputHitTest(position) as DependencyObject;
                if (hitItem != null)
                {
                    TreeViewItem treeViewItem = FindAnchestor<TreeViewItem>(hitItem);
                    if (treeViewItem != null)
                    {
                        // The drag starts when either absolute component exceeds its
                        // SystemParameters minimum. For example, start (50,40) and current (55,41)
                        // give diff (−5,−1), and |−5| beats a horizontal minimum of 4.
                        Vector diff = startPoint.Value - position;
                        if ((e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed) &&
                            (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
                        {
                            var source = e.OriginalSource as DependencyObject;
                            if (source != null)
                            {
                                // The drag source receives the tree view's DataContext, not the
                                // clicked item, and both must be non-null to proceed.
                                object dataContext = currenTreeView.GetValue(FrameworkElement.DataContextProperty);
                                IDragSource dragSource = GetDragSource(currenTreeView);
                                if (dragSource != null && dataContext != null)
                                {
                                    try
                                    {
                                        bool isRightMouseDrag = (e.RightButton == MouseButtonState.Pressed);
                                        // Stored before DoDragDrop, so the value is in place on
                                        // the tree view for the whole drag.
                                        SetIsRightMouseDrag(currenTreeView, isRightMouseDrag);
                                        DragDropEffects dragEffects = dragSource.GetDragEffects(dataContext);
                                        object dataToDrag = dragSource.GetData(dataContext);
                                        if (dataToDrag != null)
                                        {
                                            // The data goes in under two keys: the
                                            // DragDropCollection type key that IsValidDragEvent
                                            // checks, and plain text from the data's ToString.
                                            var data = new DataObject();
                                            data.SetData(typeof(DragDropCollection), dataToDrag);
                                            data.SetData(DataFormats.Text, dataToDrag.ToString());
                                            // DoDragDrop returns only when the drag ends, so the
                                            // adorner removal below follows the end of the
                                            // operation.
                                            DragDrop.DoDragDrop(source, data, dragEffects);
                                        }
                                    }
                                    catch (ArgumentException) { }
                                    catch (COMException) { }
                                    RemoveDragAdorner();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With no recorded start point, or with a source that is not a TreeView, any
                // leftover adorner is removed.
                RemoveDragAdorner();
            }
        }

        /// <summary>
        /// When no dragSource is passed, the tree's attached DragSource is used, and the adorner
        /// content is that source's GetData of the tree's DataContext.
        /// </summary>
        private static void ShowDragAdorner(RoutedEventArgs e, Point currentPosition, IDragSource dragSource = null)
        {
            TreeView tv = e.Source as TreeView;
            TreeViewItem tvi = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);

            // Create drag visualization only when we are above a TreeViewItem
            if (treeViewDragAdorner == null && tv != null && tvi != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(tv);
                object dataContext = tv.GetValue(FrameworkElement.DataContextProperty);

                if (dragSource == null)
                {
                    dragSource = GetDragSource(tv);
                }

                if (dragSource != null)
                {
                    treeViewDragAdorner = new DragAdorner(dragSource.GetData(dataContext), GetDragDropTemplate(tv), tv, layer);
                }
            }

            // Creation needs a TreeViewItem under the pointer, but an existing adorner is moved on
            // every call wherever the pointer is.
            if (treeViewDragAdorner != null)
            {
                treeViewDragAdorner.SetPosition(currentPosition.X, currentPosition.Y);
            }
        }

        /// <summary>
        /// Detach takes the adorner off its layer, and clearing the field lets the next
        /// ShowDragAdorner build a fresh one; with no adorner, this does nothing.
        /// </summary>
        private static void RemoveDragAdorner()
        {
            if (treeViewDragAdorner != null)
            {
                treeViewDragAdorner.Detach();
                treeViewDragAdorner = null;
            }
        }
    }
}
