namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A collection of <see cref="EventArgs"/> that indicate that a link has been changed.
  /// </summary>
  public class LinksChangedEventArgs : EventArgs
  {
    private readonly List<ILink> links;

    /// <summary>
    /// Initializes a new instance of the <see cref="LinksChangedEventArgs"/> class.
    /// </summary>
    /// <param name="links">The changed links.</param>
    public LinksChangedEventArgs(IEnumerable<ILink> links)
    {
      // The links are copied, so later changes to the source do not show up here. A null argument
      // throws in AddRange.
      this.links = new List<ILink>();
      this.links.AddRange(links);
    }

    /// <summary>
    /// Gets the changed links.
    /// </summary>
    /// <value>The changed links.</value>
    public IEnumerable<ILink> ChangedLinks
    {
      get { return this.links; }
    }

    /// <summary>
    /// Determines whether the specified link has been changed.
    /// </summary>
    /// <param name="link">The link.</param>
    /// <returns>
    /// 	<c>true</c> if the specified link has been changed; otherwise, <c>false</c>.
    /// </returns>
    public bool Contains(ILink link)
    {
      // This is a linear search that uses the links' own equality.
      return this.links.Contains(link);
    }
  }
}
