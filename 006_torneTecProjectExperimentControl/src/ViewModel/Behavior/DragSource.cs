namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System;
  using System.Windows;

  /// <summary>
  /// Defines a general implementation for a drag source.
  /// </summary>
  /// <typeparam name="T">The type for the sources data items.</typeparam>
  internal class DragSource<T> : IDragSource
  {
    /// <summary>
    /// Method for the drag event effects.
    /// </summary>
    private readonly Func<T, DragDropEffects> getSupportedEffects;

    /// <summary>
    /// Method for the drag event data.
    /// </summary>
    private readonly Func<T, object> getData;

    /// <summary>
    /// Initializes a new instance of the <see cref="DragSource{T}"/> class.
    /// </summary>
    /// <param name="getSupportedEffects">The method to get the supported drag effects from the
    /// data.</param>
    /// <param name="getData">The method to get the drag data.</param>
    public DragSource(Func<T, DragDropEffects> getSupportedEffects, Func<T, object> getData)
    {
      // Both delegates are checked here, so the calls later on never test them for null.
      if (getSupportedEffects == null)
      {
        throw new ArgumentNullException(nameof(getSupportedEffects));
      }

      if (getData == null)
      {
        throw new ArgumentNullException(nameof(getData));
      }

      // Both calls cast dataContext straight to T, so a data context of another type throws. Null
      // passes only when T is a reference or nullable type.
      this.getSupportedEffects = getSupportedEffects;
      this.getData = getData;
    }

    /// <summary>
    /// Gets the data for a dataconext item.
    /// </summary>
    /// <param name="dataContext">The dataContext item.</param>
    /// <returns>The data.</returns>
    public object GetData(object dataContext) => this.getData((T)dataContext);

    /// <summary>
    /// Gets the drag effect for a dataconext item.
    /// </summary>
    /// <param name="dataContext">The dataContext item.</param>
    /// <returns>The drag effects.</returns>
    public DragDropEffects GetDragEffects(object dataContext) => this.getSupportedEffects((T)dataContext);
  }
}
