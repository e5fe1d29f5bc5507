/*
 * Read-only pair of a link state and its information strings. The constructor copies the strings
 * into its own list, so later changes to the source are not seen.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  internal class LinkStateInforamtion : ILinkStateInformation
  {
    private LinkState state;
    private List<string> information;

    internal LinkStateInforamtion(LinkState state, IEnumerable<string> linkInformation)
    {
      this.state = state;
      this.information = new List<string>(linkInformation);
    }

    public LinkState State => this.state;

    public IEnumerable<string> LinkInformation => (IEnumerable<string>) this.information;
  }
}
