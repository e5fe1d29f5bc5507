namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System;
  using System.Windows;

  /// <summary>
  /// Defines a general implementation for a drop target.
  /// </summary>
  /// <typeparam name="T">The type of items supported by this drop target.</typeparam>
  internal class DropTarget<T> : IDropTarget
  {
    /// <summary>
    /// Method for the drag event effects.
    /// </summary>
    private readonly Func<T, object, DragDropEffects> getEffects;

    /// <summary>
    /// Method for the drag event anonymous effects.
    /// </summary>
    private readonly Func<IDataObject, object, DragDropEffects> getAnonymousEffects;

    /// <summary>
    /// Method for the drop event.
    /// </summary>
    private readonly Func<T, object, IDataObject, bool> drop;

    /// <summary>
    /// Initializes a new instance of the <see cref="DropTarget{T}"/> class.
    /// </summary>
    /// <param name="getEffects">The method to get the drag effect from the data.</param>
    /// <param name="getAnonymousEffects">The method to get the anonymous drag effect from the data.</param>
    /// <param name="drop">The method to drop the data.</param>
    public DropTarget(Func<T, object, DragDropEffects> getEffects, Func<IDataObject, object, DragDropEffects> getAnonymousEffects, Func<T, object, IDataObject, bool> drop)
    {
      // All three delegates are checked here, so the later calls never test them for null.
      if (getEffects == null)
      {
        throw new ArgumentNullException(nameof(getEffects));
      }

      if (getAnonymousEffects == null)
      {
        throw new ArgumentNullException(nameof(getAnonymousEffects));
      }

      if (drop == null)
      {
        throw new ArgumentNullException(nameof(drop));
      }

      // Once they are stored the delegates never change, so a single instance can serve every drag
      // over the tree.
      this.getEffects = getEffects;
      this.getAnonymousEffects = getAnonymousEffects;
      this.drop = drop;
    }

    /// <summary>
    /// Executes the drop operation.
    /// </summary>
    /// <param name="dataObject">The data to drop.</param>
    /// <param name="dropTarget">The drop target.</param>
    public void Drop(IDataObject dataObject, object dropTarget) =>
        this.drop((T)dataObject.GetData(typeof(T)), dropTarget, dataObject);

    /// <summary>
    /// Retrieves the drop effects.
    /// </summary>
    /// <param name="dataObject">The data to drop.</param>
    /// <param name="dropTarget">The drop target.</param>
    /// <returns>The drop effects.</returns>
    public DragDropEffects GetDropEffects(IDataObject dataObject, object dropTarget)
    {
      // If the data has no entry in the format of T, the anonymous delegate decides from the raw
      // data object, so drags carrying other formats can still get an effect.
      if (!dataObject.GetDataPresent(typeof(T)))
      {
        return this.getAnonymousEffects(dataObject, dropTarget);
      }

      // The cast only runs when the format of T is present, but a stored value of another type
      // would still throw here.
      return this.getEffects((T)dataObject.GetData(typeof(T)), dropTarget);
    }
  }
}
