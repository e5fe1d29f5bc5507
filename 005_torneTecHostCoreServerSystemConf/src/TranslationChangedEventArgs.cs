namespace torneTec.HostCoreServer.SystemConfiguration
{
  using torneTec.HostCoreServer.Translation;

  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that translations have been changed.
  /// </summary>
  public class TranslationChangedEventArgs : EventArgs
  {
    private Dictionary<object, List<TranslatableProperty>> changes;

    /// <summary>
    /// Initializes a new instance of the <see cref="TranslationChangedEventArgs"/> class.
    /// </summary>
    /// <param name="changes">The changed properties per entity.</param>
    public TranslationChangedEventArgs(Dictionary<object, List<TranslatableProperty>> changes)
    {
      // The dictionary is kept by reference, and a null argument makes every member throw.
      this.changes = changes;
    }

    /// <summary>
    /// Returns all entites which' translations have changed.
    /// </summary>
    public IEnumerable<object> ChangedEntities
    {
      get { return changes.Keys; }
    }

    /// <summary>
    /// Gets changed properties of an entity.
    /// </summary>
    public IEnumerable<TranslatableProperty> GetChangedProperties(object entity)
    {
      List<TranslatableProperty> changedProperties;

      if (changes.TryGetValue(entity, out changedProperties))
      {
        // An entity that is not in the map gives null, not an empty sequence, so callers must
        // check for it.
        return changedProperties;
      }
      return null;
    }

    /// <summary>
    /// Returns whether the translated value of a specific property has changed.
    /// </summary>
    public bool HasChanged(object entity, TranslatableProperty property)
    {
      // This looks the entity up twice; the property must equal an item in that entity's list.
      return changes.ContainsKey(entity) && changes[entity].Contains(property);
    }
  }
}
