namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
  using System.Windows;
  using System.Windows.Input;

  /// <summary>
  /// Attached input bindings.
  /// </summary>
  public class AttachedInputBindings
  {
    /// <summary>
    /// Whenever the attached value changes, the element's existing InputBindings are cleared and
    /// replaced by the entries of the new collection. Objects that are not UIElements are ignored.
    /// </summary>
    public static readonly DependencyProperty InputBindingsProperty =
          DependencyProperty.RegisterAttached("InputBindings", typeof(InputBindingCollection), typeof(AttachedInputBindings),
          new FrameworkPropertyMetadata(new InputBindingCollection(), (d, e) =>
          {
            var uiElement = d as UIElement;
            if (uiElement == null)
            {
              return;
            }

            // Items added to the collection later are not picked up, because the callback fires
            // only when the property value itself is replaced.
            uiElement.InputBindings.Clear();
            uiElement.InputBindings.AddRange((InputBindingCollection)e.NewValue);
          }));

    /// <summary>
    /// Gets the input bindings.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>The input binding collection</returns>
    public static InputBindingCollection GetInputBindings(UIElement element)
    {
      return (InputBindingCollection)element.GetValue(InputBindingsProperty);
    }

    /// <summary>
    /// Sets the input bindings.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="inputBindings">The input bindings.</param>
    public static void SetInputBindings(UIElement element, InputBindingCollection inputBindings)
    {
      element.SetValue(InputBindingsProperty, inputBindings);
    }
  }
}
