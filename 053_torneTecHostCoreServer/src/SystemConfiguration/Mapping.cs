/*
 * Link between an inner and an outer port, as created by LinkManager, holding both ports and the
 * latest check result; it is always deletable and reports empty link info.
 */
namespace torneTec.HostCoreServer.SystemConfiguration
{
  internal class Mapping : ILink, ISignalChainElement
  {
    private readonly LinkManager linkManager;
    private ICorePort innerPort;
    private ICorePort outerPort;
    private LinkState state;

    public Mapping(ICorePort innerPort, ICorePort outerPort, LinkState state, LinkManager linkManager)
    {
      this.innerPort = innerPort;
      this.outerPort = outerPort;
      this.state = state;
      this.linkManager = linkManager;
    }

    public IPort InnerPort => (IPort) this.innerPort;

    public IPort OuterPort => (IPort) this.outerPort;

    public LinkState State
    {
      get => this.state;
      // Written by LinkManager after a re-check yields a different state.
      internal set => this.state = value;
    }

    public string GetLinkInfo() => string.Empty;

    public bool IsDeletable => true;
  }
}
