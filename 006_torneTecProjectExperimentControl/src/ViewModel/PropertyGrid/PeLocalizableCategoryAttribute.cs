namespace torneTec.ProjectExperimentControls.ViewModel.PropertyGrid
{
  using System;

  /// <summary>
  /// Extends base localizable display name attribute class
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class PeLocalizableCategoryAttribute : Visualization.PropertyGrid.LocalizableCategoryAttribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PeLocalizableCategoryAttribute"/> class.
    /// </summary>
    /// <param name="resourceKey">The resouce key.</param>
    public PeLocalizableCategoryAttribute(string resourceKey) : base(resourceKey, "torneTec.ProjectExperimentControls.Resources.Resources", "ProjectExperimentControls")
    {
    }

    /// <summary>
    /// Returns localized string for given value.
    /// </summary>
    /// <param name="value">Value</param>
    /// <returns>Localized string</returns>
    protected override string GetLocalizedString(string value)
    {
      // Looks up the key in this assembly's Resources class directly rather than through the names
      // passed to the base. A missing key yields null.
      return Resources.Resources.ResourceManager.GetString(value);
    }
  }
}
