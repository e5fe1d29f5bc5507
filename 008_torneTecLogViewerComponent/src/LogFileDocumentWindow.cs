/*
 * Hosts a log file view control as a document window in the frame. The constructor builds the
 * view, shows its filter panel, and restores the saved placement string and view settings from the
 * LogViewer\\Log section. SetSite then gives the site that placement, a caption and a keyboard
 * context, and binds close, copy and filter-panel commands. When the site is destroyed,
 * OnDestroying writes the placement and view settings back and raises Closing so the owner can
 * drop its reference. Loading starts session observation, and unloading disposes the view.
 */
using torneTec.Common.Configuration;
using torneTec.Common.FrameComponent;
using torneTec.Common.MessageHandler;
using torneTec.LogViewerComponent.LogFileView;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace torneTec.LogViewerComponent
{
    internal class LogFileDocumentWindow : UserControl, IDocumentWindow
    {
        private const string LogFileViewSection = "LogViewer\\Log";
        private const string PlacementKey = "Placement";

        private IDocumentWindowSite WindowSite { get; set; }
        private ILogFileView View { get; }
        /// <summary>
        /// Read once in the constructor and handed to the site in SetSite; it is empty when no
        /// placement was stored.
        /// </summary>
        private readonly string initialPlacement;
        private readonly FrameCommandBindings commands = new FrameCommandBindings();
        /// <summary>
        /// Null until SetSite runs.
        /// </summary>
        private IKeyboardContext keyboardContext;

        internal LogFileDocumentWindow()
        {
            WindowSite = null;

            View = MessageDialogService.CreateLogFileViewControl();
            View.ShowFilterPanel = true;

            var panel = new Grid();
            // The cast assumes the view control derives from UserControl.
            panel.Children.Add(View as UserControl);
            base.Content = panel;

            var environmentAccessor = new EnvironmentAccessor();
            var readSettings = environmentAccessor.ReadSettings;
            initialPlacement = readSettings.ReadString(LogFileViewSection, PlacementKey, string.Empty);
            View.ReadSettings(readSettings, LogFileViewSection);

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Adds the focus-on-click hook once the control has an HwndSource; otherwise the hook is
        /// skipped. The view then starts following sessions.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            (PresentationSource.FromDependencyObject(this) as HwndSource)?.AddHook(WpfHelper.SetFocusOnClickHook);
            View.ObserveSessions = true;
        }

        private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Disposes the view whenever the control leaves the visual tree.
            View.Dispose();
        }

        internal void Activate()
        {
            // Does nothing before SetSite has assigned a site.
            WindowSite?.Activate();
        }

        /// <summary>
        /// Raised at the end of OnDestroying; LogViewerComponent uses it to forget this window.
        /// </summary>
        internal event EventHandler Closing;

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

        public void SetSite(IDocumentWindowSite site)
        {
            WindowSite = site;
            site.DocumentKey = "LogViewerComponent|LogFile";
            // The placement read at construction goes to the site before the caption and command
            // bindings are set up.
            site.Placement = initialPlacement;
            site.Caption = Properties.Resources.torneTecLogWindowCaption;
            keyboardContext = site.CreateKeyboardContext("LogWindow");

            FrameCommandBinding binding;

            binding = new FrameCommandBinding(site.PredefinedCommands.DocumentClose);
            binding.Executed += CloseExecuted;
            commands.Add(binding);

            binding = new FrameCommandBinding(site.PredefinedCommands.EditCopy);
            binding.Executed += (sender, args) => View.CopyMessages();
            // Copy is enabled only while the view reports it can copy.
            binding.UpdateCommandState += (sender, args) => args.IsEnabled = View.CanCopyMessages();
            commands.Add(binding);

            binding = new FrameCommandBinding(Command.ShowFilterPanel);
            binding.Executed += OnShowFilterPanelExecuted;
            binding.UpdateCommandState += OnUpdateShowFilterPanelCommandState;
            commands.Add(binding);

            site.HelpRequested += OnHelpRequested;
            site.Destroying += OnDestroying;
        }

        private void OnHelpRequested(object sender, HelpRequestedEventArgs eventArgs)
        {
            eventArgs.HelpID = 39800;
            eventArgs.Handled = View.OpenHelp();
        }

        private void OnDestroying(object sender, EventArgs eventArgs)
        {
            // WindowSite was assigned in SetSite, which also subscribed this handler.
            string placement = WindowSite.Placement;

            var settings = new EnvironmentAccessor().WriteSettings;
            // An empty placement is not written, so the previously stored value stays in the
            // settings.
            if (!string.IsNullOrEmpty(placement)) {
                settings.WriteString(LogFileViewSection, PlacementKey, placement);
            }
            View.WriteSettings(settings, LogFileViewSection);

            // Raised last, after both the placement and the view settings are persisted.
            Closing?.Invoke(this, EventArgs.Empty);
        }

        private void CloseExecuted(object sender, EventArgs e)
        {
            WindowSite.DestroyWindow();
        }

        /// <summary>
        /// The window is never loaded from a file. SaveChanges reports success because there is
        /// nothing to save.
        /// </summary>
        public bool ReadDocumentFile(string fileName) => false;

        public bool SaveChanges(SaveBehavior saveBehavior) => true;

        private void OnShowFilterPanelExecuted(object o, EventArgs eventArgs)
        {
            // Toggles the panel; the update handler below keeps the command's check mark matching
            // the view.
            View.ShowFilterPanel = !View.ShowFilterPanel;
        }

        private void OnUpdateShowFilterPanelCommandState(object o, UpdateCommandStateEventArgs eventArgs)
        {
            eventArgs.IsEnabled = true;
            eventArgs.IsChecked = View.ShowFilterPanel;
        }
    }
}
