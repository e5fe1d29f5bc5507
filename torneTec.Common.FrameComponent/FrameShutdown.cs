using System;
using System.ComponentModel;

namespace torneTec.Common.FrameComponent
{
    /// <summary>The frame asks whether it may shut down (or tells that it does); a component sets Cancel to keep it running.</summary>
    public class ShutdownEventArgs : CancelEventArgs
    {
    }

    /// <summary>The frame's shutdown was stopped.</summary>
    public class StoppedShutdownEventArgs : EventArgs
    {
    }

    /// <summary>A file of a document type is being opened; Cancel: the type's owner has handled it.</summary>
    public class OpeningDocumentFileEventArgs : CancelEventArgs
    {
        public OpeningDocumentFileEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
        public bool AddToRecentFiles { get; set; }
    }

    /// <summary>The frame's predefined commands as a frame component offers them.</summary>
    public interface IPredefinedFrameCommands : IPredefinedCommands
    {
    }
}
