// Stand-in for the frame host library (XDeskFrameLib2) of the outside frame program: the frame's
// application object and the control bar tabs a tool window may be shown in.
namespace torneTec.XDeskFrameLib2
{
    public interface IXFApplication
    {
    }

    public interface _Application3 : IXFApplication
    {
    }

    /// <summary>How a control bar tab's state changed.</summary>
    public enum EXFControlbarTabStateChange
    {
        xfctscNone = 0,
        xfctscModeless = 1,
        xfctscModal = 2,
        xfctscFloating = 3,
        xfctscDocked = 4,
        xfctscIconic = 5,
        xfctscMinimized = 6,
        xfctscMaximized = 7,
        xfctscCollapsed = 8,
        xfctscExpanded = 9,
        xfctscHidden = 10,
        xfctscVisible = 11,
        xfctscActive = 12,
    }

    public interface IXFControlbarTab
    {
    }

    /// <summary>Events of a control bar tab, received by the window it shows.</summary>
    public interface IXFControlbarTabEvents
    {
        void TabStateChanged(IXFControlbarTab tab, EXFControlbarTabStateChange state);
    }
}
