/*
 * Provides a WPF adorner that draws the dragged data through a ContentPresenter at 0.7 opacity. It
 * also declares the interfaces that supply drag data and effects, handle drops, and read the
 * keyboard. The adorner adds itself to the given layer in its constructor and stays there until
 * Detach removes it. SetPosition stores an offset and asks the layer to update, and
 * GetDesiredTransform then appends that offset as a translation after the base transform.
 */
namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Media;

  /// <summary>
  /// Shows the dragged data, drawn with the tree's drag template, under the mouse while dragging.
  /// </summary>
  internal class DragAdorner : Adorner
  {
    private readonly ContentPresenter contentPresenter;

    private readonly AdornerLayer adornerLayer;

    private double left;

    private double top;

    public DragAdorner(object data, DataTemplate dataTemplate, UIElement adornedElement, AdornerLayer adornerLayer) : base(adornedElement)
    {
      this.adornerLayer = adornerLayer;
      this.contentPresenter = new ContentPresenter { Content = data, ContentTemplate = dataTemplate, Opacity = 0.7 };
      // The adorner sits under the mouse, so it is excluded from hit testing. Otherwise it would
      // receive the drag events meant for the elements beneath it.
      this.IsHitTestVisible = false;
      this.adornerLayer.Add(this);
    }

    protected override int VisualChildrenCount => 1;

    public void SetPosition(double x, double y)
    {
      this.left = x;
      this.top = y;
      this.adornerLayer?.Update(this.AdornedElement);
    }

    public void Detach()
    {
      this.adornerLayer.Remove(this);
    }

    public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
    {
      var result = new GeneralTransformGroup();
      result.Children.Add(base.GetDesiredTransform(transform));
      // Because the offset is added after the base transform, SetPosition(10, 5) shifts the drawn
      // data 10 units right and 5 down from where the base transform places it.
      result.Children.Add(new TranslateTransform(this.left, this.top));
      return result;
    }

    /// <summary>
    /// There is exactly one visual child, so the index is ignored and the presenter is always
    /// returned.
    /// </summary>
    protected override Visual GetVisualChild(int index) => this.contentPresenter;

    protected override Size MeasureOverride(Size constraint)
    {
      this.contentPresenter.Measure(constraint);
      return this.contentPresenter.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
      // The presenter is arranged over the full final size, which the measure pass took from its
      // own desired size.
      this.contentPresenter.Arrange(new Rect(finalSize));
      return finalSize;
    }
  }

  /// <summary>The data and allowed effects of a drag started in the tree.</summary>
  public interface IDragSource
  {
    object GetData(object dataContext);

    DragDropEffects GetDragEffects(object dataContext);
  }

  /// <summary>What a drop on the tree does.</summary>
  public interface IDropTarget
  {
    void Drop(IDataObject dataObject, object dropTarget);

    DragDropEffects GetDropEffects(IDataObject dataObject, object dropTarget);
  }

  /// <summary>The keyboard state the multi-selection reads (replaceable for tests).</summary>
  public interface IKeyBoard
  {
    bool IsKeyDown(System.Windows.Input.Key key);
  }
}
