namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;

  /// <summary>
  /// This attribute is used to annotate classes that implement link managers.
  /// It allows the AssemblyLoader to load a link manager by its port types.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
  public class LinkManagerExtensionAttribute : Attribute
  {
    #region Fields

    /// <summary>
    /// Both strings are kept exactly as given, with no check for null or empty, and the pair is
    /// what identifies the link manager.
    /// </summary>
    private readonly string innerPortType;
    private readonly string outerPortType;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LinkManagerExtensionAttribute"/> class.
    /// </summary>
    /// <param name="innerPortType">The AssemblyLoader Type string of the inner port.</param>
    /// <param name="outerPortType">The AssemblyLoader Type string of the outer port.</param>
    public LinkManagerExtensionAttribute(string innerPortType, string outerPortType)
    {
      // AllowMultiple lets one class carry several of these, one for each inner and outer port
      // type pair it handles.
      this.innerPortType = innerPortType;
      this.outerPortType = outerPortType;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the AssemblyLoader Type string of the inner port.
    /// </summary>
    public string InnerPortType
    {
      get { return this.innerPortType; }
    }

    /// <summary>
    /// Gets the AssemblyLoader Type string of the outer port.
    /// </summary>
    public string OuterPortType
    {
      get { return this.outerPortType; }
    }

    #endregion
  }
}
