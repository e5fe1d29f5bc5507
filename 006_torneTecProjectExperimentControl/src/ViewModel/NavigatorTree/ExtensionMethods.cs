namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
  using System;
  using System.Windows;
  using System.Windows.Threading;

  /// <summary>
  /// Extension methods
  /// </summary>
  public static class ExtensionMethods
  {
    /// <summary>
    /// A action to set an empty delegate.
    /// </summary>
    private static readonly Action EmptyDelegate = delegate { };

    /// <summary>
    /// Forces a refresh/redraw of the FrameworkElement.
    /// </summary>
    /// <param name="uiElement">The ui element.</param>
    public static void Refresh(this UIElement uiElement)
    {
      // The synchronous Invoke at Render priority returns only after queued work of that priority
      // and higher has run, including layout and rendering.
      uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
    }
  }
}
