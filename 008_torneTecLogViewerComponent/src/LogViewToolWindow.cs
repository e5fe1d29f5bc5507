/*
 * Wraps a message browser control as a tool window that lists messages passed in by the component.
 * The constructor shows the filter panel, hides the message count, restores settings from the
 * LogViewer\\Messages section and installs a filter that hides property-grid messages. SetSite
 * gives the site its caption, icon, help handler and keyboard context, and binds copy and
 * filter-panel commands. RemoveUserInterface saves the browser settings and clears the filter.
 * OnDestroyingWindow only clears the filter.
 */
using torneTec.Common.Configuration;
using torneTec.Common.FrameComponent;
using torneTec.Common.MessageHandler;
using torneTec.LogViewerComponent.LogFileView;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace torneTec.LogViewerComponent
{
    internal class LogViewToolWindow : UserControl, IToolWindow
    {
        private const string MessagesViewSection = "LogViewer\\Messages";

        private readonly FrameCommandBindings commands = new FrameCommandBindings();
        private readonly IMessageBrowser messageBrowser;
        private IKeyboardContext keyboardContext;

        /// <summary>
        /// Passes every message except those whose DialogInfo is PropertyGrid. The component
        /// applies the same test to messages it buffers before this window exists.
        /// </summary>
        private static bool MessageBrowserFilter(IMessage message) => message.DialogInfo != DialogFormat.PropertyGrid;

        /// <summary>
        /// Null until SetSite, so Activate and IsClosed fall back to no-ops or defaults before
        /// then.
        /// </summary>
        private IToolWindowSite WindowSite { get; set; }

        internal LogViewToolWindow()
        {
            Name = "LogViewToolWindow";
            WindowSite = null;

            messageBrowser = MessageDialogService.CreateMessageBrowserControl();

            var panel = new Grid();
            panel.Children.Add(messageBrowser as UserControl);
            base.Content = panel;
            
            messageBrowser.ShowFilterPanel = true;
            messageBrowser.ShowMessageCount = false;

            var environmentAccessor = new EnvironmentAccessor();
            messageBrowser.ReadSettings(environmentAccessor.ReadSettings, MessagesViewSection);

            Loaded += OnLoaded;

            messageBrowser.SetMessageFilter(MessageBrowserFilter);
        }

        /// <summary>
        /// Adds the focus-on-click hook once the control is loaded into an HwndSource. SetSite
        /// tries the same hook at the point it runs.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            (PresentationSource.FromDependencyObject(this) as HwndSource)?.AddHook(WpfHelper.SetFocusOnClickHook);
        }

        internal void ClearBrowserMessages()
        {
            messageBrowser.ClearMessages();
        }

        internal void AddMessage(IMessage message)
        {
            // Wraps the single message in a one-element array so it goes through the same
            // AddMessages path.
            messageBrowser.AddMessages(new IMessage[] { message });
        }

        internal void AddMessages(IEnumerable<IMessage> messages)
        {
            messageBrowser.AddMessages(messages);
        }

        /// <summary>
        /// Has the event-handler signature so the component can subscribe it directly to the site's
        /// RemoveUserInterface event.
        /// </summary>
        internal void RemoveUserInterface(object sender, EventArgs eventArgs)
        {
            var settings = new EnvironmentAccessor();
            messageBrowser.WriteSettings(settings.WriteSettings, MessagesViewSection);
            messageBrowser.ClearMessageFilter();
        }

        private void OnDestroyingWindow(object sender, EventArgs eventArgs)
        {
            messageBrowser.ClearMessageFilter();
        }

        private void OnHelpRequested(object sender, HelpRequestedEventArgs eventArgs)
        {
            eventArgs.HelpID = 39802;
            eventArgs.Handled = messageBrowser.OpenHelp();
        }

        internal void Activate()
        {
            WindowSite?.Activate();
        }

        /// <summary>
        /// Reports closed while there is no site. Setting true closes the site's window, while
        /// setting false reopens it by activating the site rather than by clearing IsClosed. Both
        /// are ignored before SetSite.
        /// </summary>
        internal bool IsClosed
        {
            get
            {
                return WindowSite?.IsClosed ?? true;
            }
            set
            {
                if (WindowSite != null) {
                    if (value) {
                        WindowSite.IsClosed = true;
                    }
                    else {
                        WindowSite.Activate();
                    }
                }
            }
        }

        #region IToolWindow implementation

        public FrameCommandBindings Commands
        {
            get
            {
                return commands;
            }
        }

        public IKeyboardContext KeyboardContext
        {
            get
            {
                return keyboardContext;
            }
        }

        /// <summary>
        /// The filter binding reuses the shared ShowFilterPanel command, so Command.DefineCommands
        /// must have run before the frame calls this.
        /// </summary>
        public void SetSite(IToolWindowSite site)
        {
            WindowSite = site;

            site.Caption = Properties.Resources.MessageViewerCaption;
            site.Bitmap = Properties.Resources.LogViewIcon;
            site.HelpRequested += OnHelpRequested;

            site.Destroying += OnDestroyingWindow;

            keyboardContext = site.CreateKeyboardContext("MessagesView");

            var bnd = new FrameCommandBinding(site.PredefinedCommands.EditCopy);
            bnd.Executed += (sender, args) => messageBrowser.CopyMessages();
            // Copy is enabled only while the browser reports something copyable.
            bnd.UpdateCommandState += (sender, args) => args.IsEnabled = messageBrowser.CanCopyMessages();
            commands.Add(bnd);

            bnd = new FrameCommandBinding(Command.ShowFilterPanel);
            bnd.Executed += OnShowFilterPanelExecuted;
            bnd.UpdateCommandState += OnUpdateShowFilterPanelCommandState;
            commands.Add(bnd);

            (PresentationSource.FromDependencyObject(this) as HwndSource)?.AddHook(WpfHelper.SetFocusOnClickHook);
        }

        /// <summary>
        /// Constant identity of this tool window, built anew with the same value on each read.
        /// </summary>
        public Guid Guid
        {
            get { return new Guid("4D193A77-655E-4C51-B992-047BC0347EC3"); }
        }
        #endregion

        private void OnShowFilterPanelExecuted(object o, EventArgs eventArgs)
        {
            messageBrowser.ShowFilterPanel = !messageBrowser.ShowFilterPanel;
        }

        private void OnUpdateShowFilterPanelCommandState(object o, UpdateCommandStateEventArgs eventArgs)
        {
            // Always enabled, and checked while the browser shows its filter panel.
            eventArgs.IsEnabled = true;
            eventArgs.IsChecked = messageBrowser.ShowFilterPanel;
        }
    }
}
