// Stand-in for the frame host library (XDeskFrameLib2) of the outside frame program: the interface
// through which the frame hands messages to its log viewer and gets the viewer's script object.
namespace torneTec.XDeskFrameLib2
{
    public interface IXFLogViewerAccess
    {
        void AddMessage(object message);
        object ToolAutomation { get; }
    }
}
