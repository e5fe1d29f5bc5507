namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that an arrangement has been changed.
  /// </summary>
  [Serializable]
  public class ArrangementsChangedEventArgs : EventArgs
  {
    #region Fields

    /// <summary>
    /// This one shared, empty list backs the read-only empty result of every obsolete getter, so it
    /// must never be filled.
    /// </summary>
    private static List<IArrangement> emptyList = new List<IArrangement>(0);

    /// <summary>
    /// The group dictionaries are always created and never null; the arrangement dictionaries stay
    /// null when their input is null.
    /// </summary>
    private Dictionary<IArrangementGroup, bool> createdGroups = new Dictionary<IArrangementGroup, bool>();
    private Dictionary<IArrangement, bool> createdArrangements;

    private Dictionary<IArrangementGroup, bool> deletedGroups = new Dictionary<IArrangementGroup, bool>();
    private Dictionary<IArrangement, bool> deletedArrangements;

    private Dictionary<IArrangementGroup, bool> renamedGroups = new Dictionary<IArrangementGroup, bool>();
    private Dictionary<IArrangement, bool> modifiedArrangements;

    private Dictionary<IArrangementGroup, bool> hasChildrenChanged = new Dictionary<IArrangementGroup, bool>();
    private bool structureChanged;
    private bool hasRootChanged;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ArrangementsChangedEventArgs"/> class.
    /// </summary>
    /// <param name="created">The created arrangements.</param>
    /// <param name="deleted">The deleted arrangements.</param>
    /// <param name="renamed">The renamed arrangements.</param>
    public ArrangementsChangedEventArgs(IEnumerable<IArrangementGroup> created,
                                         IEnumerable<IArrangementGroup> deleted,
                                         IEnumerable<IArrangementGroup> renamed)
    {
      if (created != null)
      {
        this.createdArrangements = new Dictionary<IArrangement, bool>();
        foreach (IArrangementGroup newArrangement in created)
        {
          // Any created, deleted or child-changed item sets structureChanged, whereas renames
          // never do.
          this.structureChanged = true;
          // The indexer assignment silently merges duplicates, where Add would throw on them.
          this.createdGroups[newArrangement] = true;
          // Only entries that also implement IArrangement go into the obsolete arrangement-only
          // views; plain groups are still listed under Created.
          IArrangement arrangement = newArrangement as IArrangement;
          if (arrangement != null)
          {
            this.createdArrangements[arrangement] = true;
          }
        }
      }

      if (deleted != null)
      {
        this.deletedArrangements = new Dictionary<IArrangement, bool>();
        foreach (IArrangementGroup deletedItem in deleted)
        {
          this.structureChanged = true;
          this.deletedGroups[deletedItem] = true;
          IArrangement deletedArrangement = deletedItem as IArrangement;
          if (deletedArrangement != null)
          {
            this.deletedArrangements[deletedArrangement] = true;
          }
        }
      }

      if (renamed != null)
      {
        this.modifiedArrangements = new Dictionary<IArrangement, bool>();
        foreach (IArrangementGroup newArrangement in renamed)
        {
          this.renamedGroups[newArrangement] = true;
          IArrangement arrangement = newArrangement as IArrangement;
          if (arrangement != null)
          {
            this.modifiedArrangements[arrangement] = true;
          }
        }
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ArrangementsChangedEventArgs"/> class.
    /// </summary>
    /// <param name="created">The created arrangements.</param>
    /// <param name="deleted">The deleted arrangements.</param>
    /// <param name="renamed">The renamed arrangements.</param>
    /// <param name="childrenChanged">The groups where the children changed.</param>
    /// <param name="hasRootChanged">Root has changed.</param>
    public ArrangementsChangedEventArgs(IEnumerable<IArrangementGroup> created,
                                         IEnumerable<IArrangementGroup> deleted,
                                         IEnumerable<IArrangementGroup> renamed,
                                         IEnumerable<IArrangementGroup> childrenChanged,
                                         bool hasRootChanged)
      : this(created, deleted, renamed)
    {
      // Even with no item lists at all, a changed root alone makes ArrangementStructureChanged
      // true.
      this.hasRootChanged = hasRootChanged;

      if (childrenChanged != null)
      {
        foreach (IArrangementGroup changedGroup in childrenChanged)
        {
          structureChanged = true;
          this.hasChildrenChanged[changedGroup] = true;
        }
      }
    }

    /// <summary>
    /// Gets the collection of created arrangements.
    /// </summary>
    /// <value>The collection of created arrangements.</value>
    [Obsolete("Use Created property instead")]
    public ICollection<IArrangement> CreatedArrangements
    {
      get
      {
        if (this.createdArrangements == null)
        {
          // A null input gives an empty read-only list, whereas an empty input gives an empty Keys
          // collection; in both cases callers get a non-null result.
          return emptyList.AsReadOnly();
        }

        return this.createdArrangements.Keys;
      }
    }

    /// <summary>
    /// Gets the collection of created arrangement groups.
    /// </summary>
    /// <value>The collection of created arrangements.</value>
    public IEnumerable<IArrangementGroup> Created
    {
      get { return this.createdGroups.Keys; }
    }

    /// <summary>
    /// Gets the collection of deleted arrangements.
    /// </summary>
    /// <value>The collection of deleted arrangements.</value>
    [Obsolete("Use Deleted property instead")]
    public ICollection<IArrangement> DeletedArrangements
    {
      get
      {
        if (this.deletedArrangements == null)
        {
          return emptyList.AsReadOnly();
        }

        return this.deletedArrangements.Keys;
      }
    }

    /// <summary>
    /// Gets the collection of deleted arrangement groups.
    /// </summary>
    /// <value>The collection of deleted arrangements.</value>
    public IEnumerable<IArrangementGroup> Deleted
    {
      get { return this.deletedGroups.Keys; }
    }

    /// <summary>
    /// Gets the collection of modified arrangements.
    /// </summary>
    /// <value>The collection of modified arrangements.</value>
    [Obsolete("Use Renamed property instead")]
    public ICollection<IArrangement> RenamedArrangements
    {
      get
      {
        if (this.modifiedArrangements == null)
        {
          return emptyList.AsReadOnly();
        }

        return this.modifiedArrangements.Keys;
      }
    }

    /// <summary>
    /// Gets the collection of modified arrangement groups.
    /// </summary>
    /// <value>The collection of modified arrangements.</value>
    public IEnumerable<IArrangementGroup> Renamed
    {
      get { return this.renamedGroups.Keys; }
    }

    /// <summary>
    /// Arrangement structure changed if created or deleted gruops or arrangements
    /// or if root has changed.
    /// </summary>
    public bool ArrangementStructureChanged
    {
      // As an example, a call with only renamed groups and hasRootChanged false reports false
      // here.
      get { return this.structureChanged || this.hasRootChanged; }
    }

    /// <summary>
    /// Groups where > 0 children have changed.
    /// </summary>
    public IEnumerable<IArrangementGroup> ChildrenChanged
    {
      get { return this.hasChildrenChanged.Keys; }
    }
  }
}
