namespace torneTec.ProjectExperimentControls.ViewModel.PropertyGrid
{
  /// <summary>
  /// Extends the original display name attribute to become localizable
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property)]
  public class LocalizableDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizableDisplayNameAttribute"/> class.
    /// </summary>
    /// <param name="resourceKey">The resouce key.</param>
    public LocalizableDisplayNameAttribute(string resourceKey)
    {
      this.DisplayNameValue = Resources.Resources.ResourceManager.GetString(resourceKey);
    }
  }
}
