using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// TimeOut is in milliseconds; WaitForEvents blocks the calling thread until it elapses, and
    /// only events of EventType are returned. Dispose when listening is no longer needed.
    /// </summary>
    public interface IHardwareEventManager : IDisposable
    {
        /// <summary>
        /// The time in ms that is needed until event is raised.
        /// </summary>
        int TimeOut { get; set; }

        /// <summary>
        /// Type of hardware to listen to.
        /// </summary>
        HardwareEventType EventType { get; }

        /// <summary>
        /// It waits for one or more hardware events of the specified type. WaitForEvents blocks current thread until specified time elapsed.
        /// </summary>
        /// <returns>If events has occured, it returns an enumeration of all physical events.</returns>
        IEnumerable<IHardwareEventIndication> WaitForEvents();
    }
}
