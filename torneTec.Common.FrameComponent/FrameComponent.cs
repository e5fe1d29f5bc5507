using System;
using System.Drawing;

namespace torneTec.Common.FrameComponent
{
    /// <summary>A component of the frame: the frame creates it and hands it its site.</summary>
    public interface IFrameComponent
    {
        void SetSite(IFrameComponentSite site);
        string Name { get; }
    }

    /// <summary>What the frame offers a component: its commands and the life cycle of the user interface.</summary>
    public interface IFrameComponentSite
    {
        event EventHandler<CreateUserInterfaceEventArgs> CreateUserInterface;
        event EventHandler RemoveUserInterface;
        event EventHandler<EventArgs> Disconnect;
        event EventHandler ConnectToOtherComponents;
        event EventHandler FinalizeInitialization;
        event EventHandler StartupCompleted;
        event EventHandler RemoveComponentConnections;
        event EventHandler<ShutdownEventArgs> ShutdownRequest;
        event EventHandler<ShutdownEventArgs> StartShutdown;
        IApplication Application { get; }

        /// <summary>The command with this id; the same id always gives the same command.</summary>
        IFrameCommand GetCommand(int id);

        /// <summary>The component's command bindings, executed whatever window is active.</summary>
        FrameCommandBindings Commands { get; }
    }

    /// <summary>Raised once when the frame builds its user interface: components add tool windows and document types.</summary>
    public abstract class CreateUserInterfaceEventArgs : EventArgs
    {
        public abstract void AddToolWindow(IToolWindow toolWindow);
        public abstract IDocumentType CreateDocumentType(int id);
        public abstract void AddRibbonBackstageWindow(int id, Func<int, object> frameFactory);
    }

    /// <summary>Something that carries a bitmap shown by the frame.</summary>
    public interface IIconHolder
    {
        Bitmap Bitmap { get; set; }
    }

    /// <summary>A command of the frame (menu item, button), identified by its id.</summary>
    public interface IFrameCommand : IIconHolder
    {
        int Id { get; }
        string Caption { get; set; }
        string Tooltip { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        int HelpID { get; set; }
    }

    /// <summary>How sure a document type is that it can open a file.</summary>
    public enum FileOpenConfidence
    {
        None = 0,
        Optional = 1,
        Recommended = 2,
        Exact = 3,
    }

    /// <summary>How a window saves its changes when the frame asks it.</summary>
    public enum SaveBehavior
    {
        Save = 0,
        AskUser = 1,
        Discard = 2,
    }

    /// <summary>A kind of document: the frame creates, opens and saves documents of it.</summary>
    public interface IDocumentType : IIconHolder
    {
        int Id { get; }
        Func<object> CreateDocumentWindow { get; set; }
        Func<string, FileOpenConfidence> TestFileType { get; set; }
        string UnsavedDocumentTitle { get; set; }
        string[] FileExtensions { get; set; }
        string FileFilter { get; set; }
        bool CanBeCreated { get; set; }
        bool CanBeOpened { get; set; }
        bool CanBePrinted { get; set; }
        bool CanBeSaved { get; set; }
        bool CanBeSavedAs { get; set; }
        bool CanBeClosed { get; set; }
        Icon Icon { get; set; }
        event EventHandler<OpeningDocumentFileEventArgs> OpeningDocumentFile;

        /// <summary>Creates a new document window of this type and shows it in the frame.</summary>
        object NewDocument();
    }

    /// <summary>Keyboard shortcuts that are in force while a window is active.</summary>
    public interface IKeyboardContext
    {
        string Name { get; }
    }

    /// <summary>A window shown by the frame.</summary>
    public interface IWindow
    {
        FrameCommandBindings Commands { get; }
        IKeyboardContext KeyboardContext { get; }
    }

    public interface IToolWindow : IWindow
    {
        void SetSite(IToolWindowSite site);
        Guid Guid { get; }
    }

    public interface IDocumentWindow : IWindow
    {
        void SetSite(IDocumentWindowSite site);
        bool ReadDocumentFile(string fileName);
        bool SaveChanges(SaveBehavior saveBehavior);
    }

    /// <summary>The commands every window may bind.</summary>
    public interface IPredefinedCommands
    {
        IFrameCommand EditCopy { get; }
        IFrameCommand DocumentClose { get; }
    }

    /// <summary>What the frame offers a window.</summary>
    public interface IWindowSite
    {
        string Caption { get; set; }
        Bitmap Bitmap { get; set; }
        int HelpID { get; set; }
        IPredefinedCommands PredefinedCommands { get; }
        event EventHandler<HelpRequestedEventArgs> HelpRequested;
        event EventHandler Destroying;
        event EventHandler Activated;
        event EventHandler Deactivating;
        bool IsCovered { get; }
        IWorkbookTab WorkbookTab { get; }
        IKeyboardContext CreateKeyboardContext(string name);
        void Activate();
    }

    public interface IToolWindowSite : IWindowSite
    {
        bool IsClosed { get; set; }
    }

    /// <summary>The menu of a document's workbook tab.</summary>
    public interface IMenuItems
    {
        void AddCommand(IFrameCommand command, bool beginGroup);
    }

    /// <summary>The tab of a document window in the frame's workbook.</summary>
    public interface IWorkbookTab
    {
        string Tooltip { get; set; }
        IMenuItems MenuItems { get; }
    }

    public interface IDocumentWindowSite : IWindowSite
    {
        string DocumentKey { get; set; }
        string Placement { get; set; }
        IWorkbookTab WorkbookTab { get; }
        void DestroyWindow();
    }

    public class HelpRequestedEventArgs : EventArgs
    {
        public int HelpID { get; set; }
        public bool Handled { get; set; }
    }

    public class UpdateCommandStateEventArgs : EventArgs
    {
        public bool IsEnabled { get; set; }
        public bool IsChecked { get; set; }
    }
}
