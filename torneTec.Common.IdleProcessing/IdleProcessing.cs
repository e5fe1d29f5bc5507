using System.Runtime.InteropServices;

namespace torneTec.Common.IdleProcessing
{
    /// <summary>A sink called while the frame is idle.</summary>
    [Guid("0F0C7D55-2E5B-4C6B-9B0A-7F1E3C2D4A11")]
    public interface IIdleProcessingEvents
    {
        /// <summary>Does a piece of idle work; true when more is to do.</summary>
        bool DoIdleWork(int countIdleLoops);
    }

    /// <summary>The frame's idle loop, a service: sinks advise it to get idle time.</summary>
    [Guid("0F0C7D55-2E5B-4C6B-9B0A-7F1E3C2D4A12")]
    public interface IIdleProcessingEventSource
    {
        int AdviseIdleProcessingEvents(IIdleProcessingEvents sink);
        void UnadviseIdleProcessingEvents(int cookie);
    }
}
