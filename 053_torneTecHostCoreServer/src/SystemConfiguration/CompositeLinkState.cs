/*
 * Accumulates the outcome of several link checks: the most severe state seen and every message
 * passed in, in arrival order.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  internal class CompositeLinkState : ICoreCompositeLinkState
  {
    private LinkState combinedState = LinkState.Okay;
    private List<ICoreMessageContainer> stateInformation = new List<ICoreMessageContainer>();

    public LinkState CombinedState => this.combinedState;

    public void Combine(LinkState state, ICoreMessageContainer stateInformation)
    {
      // Keeps the higher enum value, so a later milder state never lowers the result.
      if (this.combinedState < state)
        this.combinedState = state;
      this.stateInformation.Add(stateInformation);
    }

    public IEnumerable<ICoreMessageContainer> StateInformation => (IEnumerable<ICoreMessageContainer>) this.stateInformation;
  }
}
