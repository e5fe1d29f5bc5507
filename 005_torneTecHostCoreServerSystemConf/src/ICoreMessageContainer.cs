using System.Collections;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  ///<summary> Describes a nested container for Messages, capturing severity, messageText and subCategories</summary>
  public interface ICoreMessageContainer
  {
    /// <summary>Gets the messageText of this container</summary>
    string MessageText { get; }

    /// <summary>Gets the severity of this container</summary>
    CoreMessageStatus Status { get; }

    /// <summary>Signal end of message and indicate that message should be comitted to state reporting system</summary>
    void Submit();

    /// <summary>Indicates whether the container was submitted to the torneTec message handling system</summary>
    /// <returns>Whether the container since has been submitted to the message handling system</returns>
    bool IsSubmitted { get; }

    ///<summary>Adds a nested container to also report in the classification system</summary>
    void AddSubContainer(ICoreMessageContainer container);

    ///<summary>Gets all children of the current container in a flat list</summary>
    IEnumerable<ICoreMessageContainer> SubContainers { get; }
  }
}
