using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.Common.Automation.Logging
{
    /// <summary>Severity of a script log message; the values equal those of the message handler's Severity.</summary>
    public enum LogMessageSeverity
    {
        Information = 1,
        Warning = 2,
        Error = 3,
    }

    /// <summary>The script object "Log": writes messages to the message viewer and clears it.</summary>
    [ComVisible(true)]
    [Guid("3f5f6d38-b55f-43b0-a1d4-11d0d2183a08")]
    public interface ILoLog
    {
        void WriteError(string Message);
        void WriteWarning(string Message);
        void WriteInformation(string Message);
        void WriteMessage(LogMessageSeverity Severity, string Message);
        void ClearMessages();
    }
}

namespace torneTec.Common.Automation.Html
{
    /// <summary>The script object of the HTML view component.</summary>
    [ComVisible(true)]
    [Guid("563f12b5-965d-413e-84a2-686efc81f662")]
    public interface IHvHtmlViewManagement
    {
        IHvHtmlViews Views { get; }
    }

    /// <summary>The open HTML views, by index or URL.</summary>
    [ComVisible(true)]
    [Guid("5ceecfb8-8410-42e8-b1e8-74dd8edcceed")]
    public interface IHvHtmlViews
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IHvHtmlView Item(object Index);
        bool Contains(string Url);
        IHvHtmlView Open(string Url);
        IHvHtmlView New();
    }

    /// <summary>One HTML view.</summary>
    [ComVisible(true)]
    [Guid("ec9d77a6-c38e-4550-959f-9661e2522e49")]
    public interface IHvHtmlView
    {
        string Url { get; set; }
        void Refresh();
        void Activate();
        void Close();
    }
}

namespace torneTec.Common.AutomationBase
{
    /// <summary>The default COM interface of the HTML view component.</summary>
    [ComVisible(true)]
    [Guid("10dba515-7454-442d-8cfd-319442fb49d2")]
    public interface IHtmlViewComponent
    {
    }
}
