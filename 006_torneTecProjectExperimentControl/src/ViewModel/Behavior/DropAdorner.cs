namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System.Windows;
  using System.Windows.Documents;
  using System.Windows.Media;

  using TextBlock = System.Windows.Controls.TextBlock;
  using TreeViewItem = System.Windows.Controls.TreeViewItem;

  /// <summary>
  /// Element to visualize the drop location inside the tree view.
  /// </summary>
  internal class DropAdorner : Adorner
  {
    /// <summary>
    /// The pen which should be used for visualization of the drop point.
    /// </summary>
    private static readonly Pen RenderPen = new Pen(new SolidColorBrush(Colors.Gray), 1.5);

    /// <summary>
    /// The flag if the drop location is below the TreeViewItem.
    /// </summary>
    private readonly bool isDraggedDown;

    /// <summary>
    /// Initializes a new instance of the <see cref="DropAdorner"/> class.
    /// </summary>
    /// <param name="adornedElement">The adornd element.</param>
    /// <param name="draggedDown">Flag if the drop is below the TreeViewItem.</param>
    public DropAdorner(UIElement adornedElement, bool draggedDown) : base(adornedElement)
    {
      // The side is fixed per instance, so a change of side takes a new adorner rather than an
      // update to this one.
      this.isDraggedDown = draggedDown;
      // The line must not catch hit tests, or the drag events meant for the tree item beneath it
      // would go to the adorner.
      this.IsHitTestVisible = false;
    }

    /// <summary>
    /// Upon redraw.
    /// </summary>
    /// <param name="drawingContext">The drawing context.</param>
    protected override void OnRender(DrawingContext drawingContext)
    {
      // For an expanded TreeViewItem the desired size includes its children, so the width is taken
      // from here but the lower edge comes from the header height.
      var renderSize = new Rect(this.AdornedElement.DesiredSize);
      Point renderPosition = renderSize.TopLeft;
      Point renderPositionY = renderSize.TopRight;
      double actualHeight = 0;

      // For any other element the height stays 0, so the line is always drawn along the top edge.
      if (this.AdornedElement is TreeViewItem treeViewItem)
      {
        actualHeight = TreeViewHelper.GetHeaderControl(treeViewItem).ActualHeight;
      }

      // Example: with a header 20 px high, a downward drop draws the line at Y = 20 across the
      // full width.
      if (this.isDraggedDown)
      {
        renderPosition.Y += actualHeight;
        renderPositionY.Y += actualHeight;
      }

      drawingContext.DrawLine(RenderPen, renderPosition, renderPositionY);
    }
  }
}
