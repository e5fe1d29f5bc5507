using System;

namespace torneTec.Common.FrameComponent
{
    /// <summary>The frame application as a component sees it.</summary>
    public interface IApplication
    {
        string Name { get; }
        string Version { get; }
        IStatusBar StatusBar { get; }
        IViewSets ViewSets { get; }
        IApplicationVariables ApplicationVariables { get; }
        IRibbon Ribbon { get; }
        IDocumentCommands DocumentCommands { get; }
        void SetIcon(int commandId, System.Drawing.Bitmap bitmap);
    }

    /// <summary>The frame's status bar.</summary>
    public interface IStatusBar
    {
        string Text { get; set; }
    }

    /// <summary>Named values of the application that the frame shows (status bar panes and the like).</summary>
    public interface IApplicationVariables
    {
        void SetValue(string name, string value);
        string GetValue(string name);
    }

    /// <summary>The frame's ribbon, if it has one.</summary>
    public interface IRibbon
    {
        bool Exists { get; }
    }

    /// <summary>The frame's own File commands and its list of recent files.</summary>
    public interface IDocumentCommands
    {
        event EventHandler<EventArgs> RecentFilesChanged;
        string[] RecentFiles { get; }
        int MaximalNumberOfRecentFiles { get; set; }
        void Open();
    }

    /// <summary>A set of windows and their layout that the user switches between.</summary>
    public interface IViewSet
    {
        Guid ViewSetID { get; }
    }

    public interface IViewSets
    {
        event EventHandler<ActiveViewSetChangedEventArgs> ActiveViewSetStateChange;
    }

    public enum ViewSetStateChangeReason
    {
        Activated = 0,
        Deactivating = 1,
        Deactivated = 2,
        DeactivatedNotRecoverable = 3,
    }

    public class ActiveViewSetChangedEventArgs : EventArgs
    {
        public ActiveViewSetChangedEventArgs(IViewSet activeViewSet, ViewSetStateChangeReason stateChangeReason)
        {
            ActiveViewSet = activeViewSet;
            StateChangeReason = stateChangeReason;
        }

        public IViewSet ActiveViewSet { get; private set; }
        public ViewSetStateChangeReason StateChangeReason { get; private set; }
    }

    /// <summary>Gives the frame's commands by id.</summary>
    public interface IFrameCommandManager
    {
        IFrameCommand GetCommand(int id);
    }

    /// <summary>A page of the ribbon's backstage (File tab).</summary>
    public interface IBackstageWindow
    {
        void SetSite(IBackstageWindowSite site);
    }

    public interface IBackstageWindowSite
    {
        int HelpID { get; set; }
        void CloseBackstage();
    }
}
