// Stand-in for the frame host program (the outside XDesk frame): creates components by ProgId,
// hands each its site, builds their user interface, shows their WinForms windows as tabs of a form
// (tool windows on the right, documents on the left), opens documents and executes commands, serves
// its help manager and keeps the backstage windows of its ribbon. Everything it does is recorded in
// Record.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.FrameComponent;
using torneTec.Common.HelpAccess;
using torneTec.Common.ServiceProvider;

namespace torneTec.XDeskFrameLib2
{
    public partial class XDeskFrame : IPredefinedCommands
    {
        public const int EditCopyId = 57634;
        public const int DocumentCloseId = 57602;

        private readonly Dictionary<int, FrameCommand> commands = new Dictionary<int, FrameCommand>();
        private readonly List<ComponentSite> sites = new List<ComponentSite>();
        private readonly List<DocumentType> documentTypes = new List<DocumentType>();
        private readonly List<WindowSite> windows = new List<WindowSite>();
        private readonly Dictionary<int, Func<int, object>> backstageFactories = new Dictionary<int, Func<int, object>>();
        private readonly Dictionary<int, IBackstageWindow> backstageWindows = new Dictionary<int, IBackstageWindow>();

        public XDeskFrame()
        {
            Form = new Form { Text = "XDesk frame (stand-in)", Size = new Size(900, 600) };
            application.Commands = GetCommand;
            ToolTabs = new TabControl { Dock = DockStyle.Right, Width = 300 };
            DocumentTabs = new TabControl { Dock = DockStyle.Fill, ShowToolTips = true };
            Form.Controls.Add(DocumentTabs);
            Form.Controls.Add(ToolTabs);
            // the frame's services, found by the components through the service provider
            new ServiceProvider().RegisterService(new FrameHelpManager(this), typeof(IHelpManager).GUID);
        }

        public Form Form { get; private set; }
        public TabControl DocumentTabs { get; private set; }
        public TabControl ToolTabs { get; private set; }
        public List<string> Record { get; } = new List<string>();
        public IEnumerable<IDocumentType> DocumentTypes { get { return documentTypes; } }
        public WindowSite ActiveWindow { get; private set; }

        public IFrameCommand EditCopy { get { return Predefined(EditCopyId, "Copy"); } }
        public IFrameCommand DocumentClose { get { return Predefined(DocumentCloseId, "Close"); } }

        private IFrameCommand Predefined(int id, string caption)
        {
            IFrameCommand command = GetCommand(id);
            command.Caption = command.Caption ?? caption;
            return command;
        }

        /// <summary>Creates the component whose class carries the ProgId, from the assemblies in the folder.</summary>
        public static object CreateComponent(string progId, string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    var attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    if (attribute != null && attribute.Value == progId)
                    {
                        return Activator.CreateInstance(type);
                    }
                }
            }
            // 0x80040154 is the HRESULT COM gives for a class that is not registered
            // (REGDB_E_CLASSNOTREG). Here it means that no type in the folder's loadable
            // assemblies carries the requested ProgId.
            throw new COMException("Class not registered: " + progId, unchecked((int)0x80040154));
        }

        /// <summary>Hands the component its site.</summary>
        public void AddComponent(IFrameComponent component)
        {
            var site = new ComponentSite(this);
            sites.Add(site);
            component.SetSite(site);
            Record.Add("component " + component.Name);
        }

        /// <summary>Lets every component create its user interface, then shows the form.</summary>
        public void CreateUserInterface()
        {
            sites.ForEach(s => s.Raise("ConnectToOtherComponents"));
            foreach (ComponentSite site in sites)
            {
                site.RaiseCreateUserInterface(new UserInterfaceArgs(this));
            }
            sites.ForEach(s => s.Raise("FinalizeInitialization"));
            Form.Show();
            sites.ForEach(s => s.Raise("StartupCompleted"));
        }

        public IFrameCommand GetCommand(int id)
        {
            FrameCommand command;
            if (!commands.TryGetValue(id, out command))
            {
                command = new FrameCommand(id);
                commands.Add(id, command);
                Record.Add("command " + id);
            }
            return command;
        }

        /// <summary>Executes the command through the binding of the active window, else of a component.</summary>
        public bool ExecuteCommand(int id)
        {
            FrameCommandBinding binding = ActiveWindow?.Window.Commands.Find(id)
                ?? sites.Select(s => s.Commands.Find(id)).FirstOrDefault(b => b != null);
            bool executed = binding != null && binding.QueryState().IsEnabled && binding.Execute();
            Record.Add("execute " + id + " (" + GetCommand(id).Caption + "): " + (executed ? "done" : "not bound"));
            return executed;
        }

        /// <summary>Opens the file with the document type that is surest it can, as File/Open does.</summary>
        public IDocumentWindow OpenDocument(string fileName)
        {
            DocumentType best = null;
            FileOpenConfidence bestConfidence = FileOpenConfidence.None;
            foreach (DocumentType type in documentTypes.Where(t => t.CanBeOpened && t.TestFileType != null))
            {
                FileOpenConfidence confidence = type.TestFileType(fileName);
                if (confidence > bestConfidence)
                {
                    best = type;
                    bestConfidence = confidence;
                }
            }
            Record.Add("open " + fileName + ": " + bestConfidence + (best != null ? " by type " + best.Id : ""));
            if (best == null || bestConfidence == FileOpenConfidence.Exact)
            {
                return null;
            }
            return ReadDocument(best, fileName);
        }

        /// <summary>Creates a document of the type and reads the file into it; a window that cannot read it is destroyed.</summary>
        public IDocumentWindow ReadDocument(IDocumentType type, string fileName)
        {
            if ((type as DocumentType)?.RaiseOpening(fileName) == true)
            {
                Record.Add("open " + fileName + ": handled by the type's owner");
                return null;
            }
            var window = type.NewDocument() as IDocumentWindow;
            if (window != null && !window.ReadDocumentFile(fileName))
            {
                Record.Add("read " + fileName + ": failed");
                windows.First(w => w.Window == window).DestroyWindow();
                return null;
            }
            return window;
        }

        /// <summary>Closes the frame: the components remove their user interface and disconnect.</summary>
        public void Shutdown()
        {
            var request = new ShutdownEventArgs();
            sites.ForEach(s => s.RaiseShutdownRequest(request));
            if (request.Cancel)
            {
                Record.Add("shutdown cancelled");
                return;
            }
            foreach (WindowSite window in windows.ToArray())
            {
                window.DestroyWindow();
            }
            foreach (ComponentSite site in sites)
            {
                site.RaiseShutdown();
            }
            new ServiceProvider().UnregisterService(typeof(IHelpManager).GUID);
            Form.Close();
        }

        /// <summary>
        /// The user opens the ribbon's backstage page: its window is made by the component's factory
        /// the first time and gets its site.
        /// </summary>
        public IBackstageWindow ShowBackstage(int id)
        {
            IBackstageWindow window;
            if (!backstageWindows.TryGetValue(id, out window))
            {
                window = (IBackstageWindow)backstageFactories[id](id);
                window.SetSite(new BackstageSite(this));
                backstageWindows.Add(id, window);
            }
            Record.Add("backstage window " + id + " shown");
            return window;
        }

        private void Show(WindowSite site, TabControl tabs)
        {
            windows.Add(site);
            var control = site.Window as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                site.Page.Controls.Add(control);
            }
            tabs.TabPages.Add(site.Page);
            site.Activate();
        }

        private sealed class ComponentSite : IFrameComponentSite, IFrameCommandManager
        {
            private readonly XDeskFrame frame;

            internal ComponentSite(XDeskFrame frame)
            {
                this.frame = frame;
            }

            public event EventHandler<CreateUserInterfaceEventArgs> CreateUserInterface;
            public event EventHandler RemoveUserInterface;
            public event EventHandler<EventArgs> Disconnect;
            public event EventHandler ConnectToOtherComponents;
            public event EventHandler FinalizeInitialization;
            public event EventHandler StartupCompleted;
            public event EventHandler RemoveComponentConnections;

            public IApplication Application { get { return frame.application; } }

            internal void Raise(string name)
            {
                EventHandler handler = name == "ConnectToOtherComponents" ? ConnectToOtherComponents
                    : name == "FinalizeInitialization" ? FinalizeInitialization : StartupCompleted;
                handler?.Invoke(this, EventArgs.Empty);
            }

            public FrameCommandBindings Commands { get; } = new FrameCommandBindings();

            public IFrameCommand GetCommand(int id)
            {
                return frame.GetCommand(id);
            }

            internal void RaiseCreateUserInterface(CreateUserInterfaceEventArgs args)
            {
                CreateUserInterface?.Invoke(this, args);
            }

            public event EventHandler<ShutdownEventArgs> ShutdownRequest;
            public event EventHandler<ShutdownEventArgs> StartShutdown;

            internal void RaiseShutdownRequest(ShutdownEventArgs args)
            {
                ShutdownRequest?.Invoke(this, args);
            }

            internal void RaiseShutdown()
            {
                StartShutdown?.Invoke(this, new ShutdownEventArgs());
                RemoveUserInterface?.Invoke(this, EventArgs.Empty);
                RemoveComponentConnections?.Invoke(this, EventArgs.Empty);
                Disconnect?.Invoke(this, EventArgs.Empty);
            }
        }

        private sealed class UserInterfaceArgs : CreateUserInterfaceEventArgs
        {
            private readonly XDeskFrame frame;

            internal UserInterfaceArgs(XDeskFrame frame)
            {
                this.frame = frame;
            }

            public override void AddToolWindow(IToolWindow toolWindow)
            {
                var site = new ToolWindowSite(frame, toolWindow);
                toolWindow.SetSite(site);
                frame.Show(site, frame.ToolTabs);
                frame.Record.Add("tool window " + toolWindow.Guid + " (" + site.Caption + ")");
            }

            public override IDocumentType CreateDocumentType(int id)
            {
                var type = new DocumentType(frame, id);
                frame.documentTypes.Add(type);
                frame.Record.Add("document type " + id);
                return type;
            }

            /// <summary>The ribbon keeps the factory of the backstage page; the page is made when it is first shown.</summary>
            public override void AddRibbonBackstageWindow(int id, Func<int, object> frameFactory)
            {
                frame.backstageFactories[id] = frameFactory;
                frame.Record.Add("backstage window " + id);
            }
        }

        private sealed class BackstageSite : IBackstageWindowSite
        {
            private readonly XDeskFrame frame;

            internal BackstageSite(XDeskFrame frame)
            {
                this.frame = frame;
            }

            public int HelpID { get; set; }

            public void CloseBackstage()
            {
                frame.Record.Add("backstage closed");
            }
        }

        private sealed class FrameCommand : IFrameCommand
        {
            internal FrameCommand(int id)
            {
                Id = id;
            }

            public int Id { get; private set; }
            public string Caption { get; set; }
            public string Tooltip { get; set; }
            public string Description { get; set; }
            public string Category { get; set; }
            public int HelpID { get; set; }
            public Bitmap Bitmap { get; set; }
        }

        private sealed class DocumentType : IDocumentType
        {
            private readonly XDeskFrame frame;

            internal DocumentType(XDeskFrame frame, int id)
            {
                this.frame = frame;
                Id = id;
                CanBeOpened = true;
            }

            public int Id { get; private set; }
            public Func<object> CreateDocumentWindow { get; set; }
            public Func<string, FileOpenConfidence> TestFileType { get; set; }
            public string UnsavedDocumentTitle { get; set; }
            public string[] FileExtensions { get; set; }
            public string FileFilter { get; set; }
            public bool CanBeCreated { get; set; }
            public bool CanBeOpened { get; set; }
            public bool CanBePrinted { get; set; }
            public bool CanBeSaved { get; set; }
            public bool CanBeSavedAs { get; set; }
            public bool CanBeClosed { get; set; }
            public Bitmap Bitmap { get; set; }
            public Icon Icon { get; set; }
            public event EventHandler<OpeningDocumentFileEventArgs> OpeningDocumentFile;

            /// <summary>Tells the type's owner of the file; true: the owner has handled the opening itself.</summary>
            internal bool RaiseOpening(string fileName)
            {
                var args = new OpeningDocumentFileEventArgs(fileName);
                OpeningDocumentFile?.Invoke(this, args);
                return args.Cancel;
            }

            public object NewDocument()
            {
                var window = CreateDocumentWindow() as IDocumentWindow;
                if (window != null)
                {
                    var site = new DocumentWindowSite(frame, window) { Caption = UnsavedDocumentTitle };
                    window.SetSite(site);
                    frame.Show(site, frame.DocumentTabs);
                    frame.Record.Add("new document of type " + Id);
                }
                return window;
            }
        }

        private sealed class KeyboardContext : IKeyboardContext
        {
            public string Name { get; set; }
        }

        public abstract class WindowSite : IWindowSite
        {
            protected WindowSite(XDeskFrame frame, IWindow window)
            {
                Frame = frame;
                Window = window;
                Page = new TabPage();
            }

            protected XDeskFrame Frame { get; private set; }
            public IWindow Window { get; private set; }
            public TabPage Page { get; private set; }

            public string Caption
            {
                get { return Page.Text; }
                set { Page.Text = value; }
            }

            public Bitmap Bitmap { get; set; }
            public int HelpID { get; set; }
            public IPredefinedCommands PredefinedCommands { get { return Frame; } }
            public event EventHandler<HelpRequestedEventArgs> HelpRequested;
            public event EventHandler Destroying;
            public event EventHandler Activated;
            public event EventHandler Deactivating;
            public bool IsCovered { get { return Page.Parent == null || ((TabControl)Page.Parent).SelectedTab != Page; } }
            public virtual IWorkbookTab WorkbookTab { get { return null; } }

            public IKeyboardContext CreateKeyboardContext(string name)
            {
                return new KeyboardContext { Name = name };
            }

            public virtual void Activate()
            {
                Frame.ActiveWindow?.Deactivating?.Invoke(Frame.ActiveWindow, EventArgs.Empty);
                ((TabControl)Page.Parent).SelectedTab = Page;
                Frame.ActiveWindow = this;
                Activated?.Invoke(this, EventArgs.Empty);
            }

            public void DestroyWindow()
            {
                Destroying?.Invoke(this, EventArgs.Empty);
                Page.Parent?.Controls.Remove(Page);
                Frame.windows.Remove(this);
                if (Frame.ActiveWindow == this)
                {
                    Frame.ActiveWindow = null;
                    Frame.windows.LastOrDefault(w => w.Page.Parent != null)?.Activate();
                }
                Frame.Record.Add("destroyed " + Caption);
            }
        }

        private sealed class ToolWindowSite : WindowSite, IToolWindowSite
        {
            internal ToolWindowSite(XDeskFrame frame, IToolWindow window)
                : base(frame, window)
            {
            }

            public bool IsClosed
            {
                get { return Page.Parent == null; }
                set
                {
                    if (value)
                    {
                        Page.Parent?.Controls.Remove(Page);
                    }
                }
            }

            public override void Activate()
            {
                if (IsClosed)
                {
                    Frame.ToolTabs.TabPages.Add(Page);
                }
                base.Activate();
            }
        }

        public sealed class DocumentWindowSite : WindowSite, IDocumentWindowSite, IWorkbookTab, IMenuItems
        {
            internal DocumentWindowSite(XDeskFrame frame, IDocumentWindow window)
                : base(frame, window)
            {
            }

            public string DocumentKey { get; set; }
            public string Placement { get; set; }
            public override IWorkbookTab WorkbookTab { get { return this; } }
            public IMenuItems MenuItems { get { return this; } }
            public List<IFrameCommand> TabMenu { get; } = new List<IFrameCommand>();

            public string Tooltip
            {
                get { return Page.ToolTipText; }
                set { Page.ToolTipText = value; }
            }

            public void AddCommand(IFrameCommand command, bool beginGroup)
            {
                TabMenu.Add(command);
            }
        }
    }
}
