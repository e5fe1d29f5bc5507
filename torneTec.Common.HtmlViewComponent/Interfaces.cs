using System.Runtime.InteropServices;

namespace torneTec.Common.HtmlViewComponent
{
    /// <summary>The service of the HTML view component for other components.</summary>
    [ComVisible(true)]
    [Guid("ab366734-519d-453e-8f4e-be4b058e655a")]
    public interface IDsHtmlViewComponent
    {
        IDsHtmlViews Views { get; }
        object AutomationObject { get; }
    }

    /// <summary>The open HTML views.</summary>
    [ComVisible(true)]
    [Guid("facf3c9d-34b6-4f47-8f38-c912499d5ef4")]
    public interface IDsHtmlViews
    {
        IDsHtmlView Item(int index);
        IDsHtmlView Open(string url);
        IDsHtmlView New();
    }

    /// <summary>One HTML view.</summary>
    [ComVisible(true)]
    [Guid("a4444322-8922-4f16-afae-38a413fcf57c")]
    public interface IDsHtmlView
    {
        string Url { get; set; }
        void Refresh();
        void Activate();
        void Close();
    }
}
