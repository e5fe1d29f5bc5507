using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  ///<summary>Defines a LinkState to ILink, which is composed of several non-trivial (recognizable, not ambiguity) information</summary>
  public interface ICoreCompositeLinkState
  {
    ///<summary>Gets the computed LinkState from the supporting details</summary>
    LinkState CombinedState { get; }

    ///<summary>Get manager containing all LinkStates responsible for this composite LinkState</summary>
    IEnumerable<ICoreMessageContainer> StateInformation { get; }

    ///<summary>Adds a LinkState to the composite, needed to compute the CombinedState</summary>
    ///<param name="state">Partial LinkState</param>
    ///<param name="stateInformation">Details about partial LinkState</param>
    void Combine(LinkState state, ICoreMessageContainer stateInformation);
  }
}
