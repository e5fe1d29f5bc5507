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
      // GetString yields null for a missing key, which leaves the display name null.
      this.DisplayNameValue = Resources.Resources.ResourceManager.GetString(resourceKey);
    }

    /// <summary>
    /// Initializes a new instance with the text taken from the named resources of the named assembly.
    /// </summary>
    public LocalizableDisplayNameAttribute(string resourceKey, string baseName, string assemblyName)
    {
      // The named assembly is loaded each time the attribute is constructed, so a missing assembly
      // makes the constructor throw.
      this.DisplayNameValue = new System.Resources.ResourceManager(baseName, System.Reflection.Assembly.Load(assemblyName)).GetString(resourceKey);
    }
  }
}
