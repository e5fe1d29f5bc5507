/*
 * Acts as the COM-visible frame component that owns the message viewer tool window and at most one
 * log file document window. Construction records a static instance, creates a message handler and
 * registers a service object that forwards calls back to that instance. Messages submitted before
 * the user interface exists are buffered under a lock. CreateUserInterface defines the commands,
 * builds the tool window, moves the buffer into it and registers the log file document type.
 * Disconnect unregisters the service and clears the instance and handler.
 */
using torneTec.Common.Automation.Logging;
using torneTec.Common.FrameComponent;
using torneTec.Common.LogViewerComponent;
using torneTec.Common.MessageHandler;
using torneTec.Common.ServiceProvider;
using torneTec.LogViewerComponent.LogFileView;
using torneTec.LogViewerComponent.Properties;
using torneTec.XDeskFrameLib2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;

namespace torneTec.LogViewerComponent
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ILogViewerComponent))]
    [ProgId("torneTec.LogViewerComponent")]
    public class LogViewerComponent : ILogViewerComponent, IFrameComponent, IXFLogViewerAccess
    {
        /// <summary>
        /// Set by the constructor and cleared by Disconnect; LogViewerComponentServices reads it
        /// through Instance.
        /// </summary>
        private static LogViewerComponent instance;
        /// <summary>
        /// Created lazily on the first ToolAutomation read.
        /// </summary>
        private ILoLog log;

        internal static LogViewerComponent Instance => instance;

        internal IMessageHandler MessageHandler { get; private set; }

        private IFrameComponentSite Site { get; set; }
        private LogViewToolWindow LogView { get; set; }
        private IDocumentType LogFileDocumentType { get; set; }
        private LogFileDocumentWindow LogFileWindow { get; set; }

        /// <summary>
        /// Collects messages submitted before CreateUserInterface. The lock keeps the hand-over in
        /// CreateUserInterface from overlapping a submission.
        /// </summary>
        private readonly List<IMessage> startupMessages = new List<IMessage>();
        private readonly object startupMessagesLock = new object();

        public LogViewerComponent()
        {
            Site = null;
            LogView = null;
            LogFileDocumentType = null;
            LogFileWindow = null;
            instance = this;

            InitializeMessageHandler();

            // Keyed by the IDsLogViewerComponent interface GUID and removed again under the same
            // key in Disconnect.
            new ServiceProvider().RegisterService(new LogViewerComponentServices(), typeof(IDsLogViewerComponent).GUID);
        }

        private void InitializeMessageHandler()
        {
            // Installs a dispatcher-based context only when the calling thread has none, so the
            // message handler is created while a context is present.
            if (SynchronizationContext.Current == null) {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
            }

            MessageHandler = MessageHandlerFactory.CreateMessageHandler(MessageHandlerScope.AnyAssembly, 0, "LogViewer");
            MessageHandler.MessagesSubmitted += OnStartupMessagesSubmitted;
        }

        /// <summary>
        /// Ignores a null batch and drops property-grid messages, matching the tool window's
        /// filter. For example, a batch of three containing one PropertyGrid message adds two to
        /// the buffer.
        /// </summary>
        private void OnStartupMessagesSubmitted(IReadOnlyList<IMessage> messages)
        {
            if (messages != null) {
                lock (startupMessagesLock) {
                    startupMessages.AddRange(messages.Where((IMessage m) => m.DialogInfo != DialogFormat.PropertyGrid));
                }
            }
        }

        internal void ClearBrowserMessages()
        {
            LogView?.ClearBrowserMessages();
        }

        internal void ActivateMessageViewer()
        {
            LogView?.Activate();
        }

        /// <summary>
        /// Reports closed while no tool window exists, and setting the value is ignored then.
        /// </summary>
        internal bool IsMessageViewerClosed
        {
            get
            {
                return LogView?.IsClosed ?? true;
            }
            set
            {
                if (LogView != null) {
                    LogView.IsClosed = value;
                }
            }
        }

        #region IFrameComponent implementation

        /// <summary>
        /// Only stores the site and subscribes to its events; commands and windows are built later
        /// in CreateUserInterface.
        /// </summary>
        void IFrameComponent.SetSite(IFrameComponentSite site)
        {
            Site = site;
            site.CreateUserInterface += CreateUserInterface;
            site.Disconnect += Disconnect;
        }

        string IFrameComponent.Name => "LogViewerComponent";

        private void Disconnect(object sender, EventArgs e)
        {
            new ServiceProvider().UnregisterService(typeof(IDsLogViewerComponent).GUID);
            instance = null;
            MessageHandler = null;
        }

        private void CreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
        {
            // Runs first because the bindings below and those made in the windows' SetSite read
            // the static Command properties.
            Command.DefineCommands(Site);

            Command.OpenLogWindow.Bitmap = Resources.LogFileIcon;
            Command.OpenLogWindow.Bitmap = Resources.LogFileBigIcon;

            Command.ShowMessageViewer.Bitmap = Resources.LogViewIcon;

            var showMessageViewerBinding = new FrameCommandBinding(Command.ShowMessageViewer);
            showMessageViewerBinding.Executed += ShowMessageViewerExecuted;
            Site.Commands.Add(showMessageViewerBinding);

            var openLogWindowBinding = new FrameCommandBinding(Command.OpenLogWindow);
            openLogWindowBinding.Executed += OpenLogWindowExecuted;
            Site.Commands.Add(openLogWindowBinding);

            LogView = new LogViewToolWindow();

            // Messages are also redirected to IXFLogViewerAccess.AddMessage (it seems that XDeskFrameLib2 expects something like this here)
            MessageHandler.MessagesSubmitted -= OnStartupMessagesSubmitted;
            // The handler was unsubscribed just before this, so no further batch reaches the
            // buffer. After this block every startup message sits in the tool window and the
            // buffer is empty.
            lock (startupMessagesLock) {
                LogView.AddMessages(startupMessages);
                startupMessages.Clear();
            }

            // The tool window saves its settings when the frame removes the user interface.
            Site.RemoveUserInterface += LogView.RemoveUserInterface;
            e.AddToolWindow(LogView);

            LogFileDocumentType = e.CreateDocumentType(Id.DocumentType.LogFile);
            // Each NewDocument call builds a fresh window through this factory.
            LogFileDocumentType.CreateDocumentWindow = () => new LogFileDocumentWindow();
            LogFileDocumentType.Bitmap = Resources.LogFileIcon;
            // The type is marked as not creatable, openable, printable or savable; its window is
            // opened through OpenLogWindowExecuted.
            LogFileDocumentType.CanBeCreated = false;
            LogFileDocumentType.CanBeOpened = false;
            LogFileDocumentType.CanBePrinted = false;
            LogFileDocumentType.CanBeSaved = false;
            LogFileDocumentType.CanBeSavedAs = false;
        }

        /// <summary>
        /// Keeps at most one log file window. The first execution creates it and hooks Closing;
        /// later executions activate the existing window until Closing clears the reference.
        /// </summary>
        private void OpenLogWindowExecuted(object sender, EventArgs e)
        {
            if (LogFileWindow == null) {
                LogFileWindow = LogFileDocumentType.NewDocument() as LogFileDocumentWindow;
                // If NewDocument returns something other than a LogFileDocumentWindow, the field
                // stays null and the next execution tries again.
                if (LogFileWindow != null) {
                    LogFileWindow.Closing += LogFileWindowClosing;
                }
            } else {
                LogFileWindow.Activate();
            }
        }

        private void LogFileWindowClosing(object sender, EventArgs e)
        {
            // Window.Destroying and window closing by user pressing the close button are not distinguished
            LogFileWindow.Closing -= LogFileWindowClosing;
            // Clearing the field lets the next OpenLogWindow execution create a new window.
            LogFileWindow = null;
        }

        private void ShowMessageViewerExecuted(object sender, EventArgs e)
        {
            ActivateMessageViewer();
        }

        #endregion

        #region IXFLogViewerAccess implementation

        /// <summary>
        /// Throws InvalidOperationException before CreateUserInterface has built the tool window.
        /// Throws ArgumentException for anything that is not an IMessage, including null.
        /// </summary>
        void IXFLogViewerAccess.AddMessage(object message)
        {
            if (LogView == null) {
                throw new InvalidOperationException("no message browser");
            }

            if (!(message is IMessage validMessage)) {
                throw new ArgumentException("not a valid message");
            }

            LogView.AddMessage(validMessage);
        }

        object IXFLogViewerAccess.ToolAutomation
        {
            get
            {
                // Builds the Log object on first access and returns the same one afterwards.
                return log ?? (log = new Log());
            }
        }

        #endregion
    }
}
