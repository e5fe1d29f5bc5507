using System.Runtime.InteropServices;

namespace torneTec.Common.LogViewerComponent
{
    /// <summary>The default COM interface of the log viewer component.</summary>
    [ComVisible(true)]
    [Guid("65f68858-d8ea-4214-ada0-0b9606ada91d")]
    public interface ILogViewerComponent
    {
    }

    /// <summary>The service of the log viewer component for other components.</summary>
    [ComVisible(true)]
    [Guid("a9eba8c6-39a7-46ab-bb72-73fdc22a3fd1")]
    public interface IDsLogViewerComponent
    {
        void ActivateMessageViewer();
        void ClearMessageViewer();
        bool IsMessageViewerClosed { get; set; }
        object AutomationObject { get; }
    }
}
