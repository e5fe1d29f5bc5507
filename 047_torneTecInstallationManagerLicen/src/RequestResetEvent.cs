using Prism.Events;
using System;

namespace torneTec.InstallationManager.Licensing
{
    /// <summary>
    /// Event requesting a reset; the payload is a type.
    /// </summary>
    public class RequestResetEvent : PubSubEvent<Type>
    {
    }
}
