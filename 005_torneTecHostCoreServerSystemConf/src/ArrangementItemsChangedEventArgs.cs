namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that an arrangement has been changed.
  /// </summary>
  public class ArrangementItemsChangedEventArgs : EventArgs
  {
    #region Fields
    private readonly IArrangement arrangement;
    private Dictionary<IPort, bool> addedPorts;
    private Dictionary<IPort, bool> removedPorts;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ArrangementItemsChangedEventArgs"/> class.
    /// </summary>
    /// <param name="arrangement">The arrangement that has been changed.</param>
    /// <param name="addedPorts">The ports that have been added.</param>
    /// <param name="removedPorts">The ports that have been removed.</param>
    public ArrangementItemsChangedEventArgs(IArrangement arrangement,
                                            ICollection<IPort> addedPorts,
                                            ICollection<IPort> removedPorts)
    {
      this.arrangement = arrangement;
      // A null collection leaves the dictionary unset; the property getter fills in an empty one
      // later.
      if (addedPorts != null)
      {
        this.addedPorts = new Dictionary<IPort, bool>(addedPorts.Count);
        foreach (IPort port in addedPorts)
        {
          // Dictionary.Add throws ArgumentException on a duplicate port, so each port may appear
          // only once in each list.
          this.addedPorts.Add(port, true);
        }
      }

      if (removedPorts != null)
      {
        this.removedPorts = new Dictionary<IPort, bool>(removedPorts.Count);
        foreach (IPort port in removedPorts)
        {
          this.removedPorts.Add(port, true);
        }
      }
    }

    /// <summary>
    /// Gets the arrangement that has been changed.
    /// </summary>
    /// <value>The arrangement that has been changed.</value>
    public IArrangement Arrangement
    {
      get { return this.arrangement; }
    }

    /// <summary>
    /// Gets the ports that have been added.
    /// </summary>
    /// <value>The collection of ports that have been added.</value>
    public ICollection<IPort> AddedPorts
    {
      get
      {
        // This getter creates the dictionary on first access, so a null constructor argument still
        // yields an empty, non-null collection.
        if (this.addedPorts == null)
        {
          this.addedPorts = new Dictionary<IPort, bool>(0);
        }

        // The Keys view of the dictionary is returned, so callers cannot add to it, and its order
        // is not guaranteed.
        return this.addedPorts.Keys;
      }
    }

    /// <summary>
    /// Gets the ports that have been removed.
    /// </summary>
    /// <value>The collection of ports that have been removed.</value>
    public ICollection<IPort> RemovedPorts
    {
      get
      {
        if (this.removedPorts == null)
        {
          this.removedPorts = new Dictionary<IPort, bool>(0);
        }

        return this.removedPorts.Keys;
      }
    }
  }
}
