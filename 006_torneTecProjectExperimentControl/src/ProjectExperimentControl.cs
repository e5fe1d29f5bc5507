#pragma warning disable 1587

///
/// @file   ProjectExperimentControl.cs
///
/// @brief  Implements project and experiment user interface functionality.
///

#pragma warning restore 1587

using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using torneTec.Common.FrameComponent;
using torneTec.ProjectExperimentControls.ViewModel;
using torneTec.ProjectExperimentControls.ViewModel.NavigatorTree;
using torneTec.XDeskFrameLib2;
using torneTec.Common.WindowServices;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls
{
    /// <summary>
    /// Project and experiment user interface control.
    /// </summary>
    public class ProjectExperimentControl : DockPanel, IXFControlbarTabEvents, IToolWindow, IProjectExperimentComponent
    {
        /// <summary>
        /// Shared instance behind Instance; every constructor call overwrites it, so it always
        /// refers to the most recently constructed control.
        /// </summary>
        private static ProjectExperimentControl projectExperimentControl; ///< Holds project and experiment control instance

        private readonly NavigatorTree navigatorTree;
        private IKeyboardContext keyBoardContext;

        /// <summary>
        /// Gets the project and experiment control instance.
        /// </summary>
        public static ProjectExperimentControl Instance
        {
            // Lazily creates the control on first access; the constructor itself stores the new
            // object in the static field, so the assignment here sets the same reference twice.
            get { return projectExperimentControl ?? (projectExperimentControl = new ProjectExperimentControl()); }
        }

        /// <summary>
        /// Gets the navigator tree.
        /// </summary>
        public NavigatorTree NavigatorTree
        {
            get { return navigatorTree; }
        }

        /// <summary>
        /// Construct the project and experiment user interface control.
        /// </summary>
        public ProjectExperimentControl()
        {
            // Registers this object as the shared instance before anything else, so a control
            // created directly with new also becomes what Instance returns.
            projectExperimentControl = this;

            // Stays null until SetSite is called by the host frame; the site handlers depend on
            // that call having happened.
            WindowSite = null;

            // create the tree
            navigatorTree = new NavigatorTree();
            // The tree is the only child of this panel, so it fills the docked area.
            Children.Add(navigatorTree);

            // The view model's Height and Width follow this panel's size. The handler assumes the
            // tree's DataContext is a ProjectsViewModel; if it is anything else, the cast yields
            // null and the handler throws.
            SizeChanged += OnSizeChanged;

            // Commands
            Commands = new FrameCommandBindings();

            // for Automation 
            Name = "ProjectNavigator";
            // The automation id reuses Name, so UI automation finds the panel as
            // "ProjectNavigator". Renaming the control changes that id.
            System.Windows.Automation.AutomationProperties.SetAutomationId(this, Name);
        }

        /// <summary>
        /// Sets the height to the navigator tree.
        /// </summary>
        /// <param name="sender">  Source of the event</param>
        /// <param name="e">       Size changed event information</param>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            (navigatorTree.DataContext as ProjectsViewModel).Height = e.NewSize.Height;
            (navigatorTree.DataContext as ProjectsViewModel).Width = e.NewSize.Width;
        }

        #region IToolWindow Members

        /// <summary>
        /// Gets or sets site.
        /// </summary>
        public IToolWindowSite WindowSite { get; set; }

        #endregion

        #region IXFControlbarTabEvents Members

        /// <summary>
        /// Called when tab state changes.
        /// </summary>
        /// <param name="tab">   tab instance.</param>
        /// <param name="state"> tab state.</param>
        public void TabStateChanged(IXFControlbarTab tab, EXFControlbarTabStateChange state)
        {
            // Every tab state is accepted and ignored; the frame only needs the callback to exist.
            switch (state)
            {
                case EXFControlbarTabStateChange.xfctscNone:
                    break;
                case EXFControlbarTabStateChange.xfctscModeless:
                    break;
                case EXFControlbarTabStateChange.xfctscModal:
                    break;
                case EXFControlbarTabStateChange.xfctscFloating:
                    break;
                case EXFControlbarTabStateChange.xfctscDocked:
                    break;
                case EXFControlbarTabStateChange.xfctscIconic:
                    break;
                case EXFControlbarTabStateChange.xfctscMinimized:
                    break;
                case EXFControlbarTabStateChange.xfctscMaximized:
                    break;
                case EXFControlbarTabStateChange.xfctscCollapsed:
                    break;
                case EXFControlbarTabStateChange.xfctscExpanded:
                    break;
                case EXFControlbarTabStateChange.xfctscHidden:
                    break;
                case EXFControlbarTabStateChange.xfctscVisible:
                    break;
                case EXFControlbarTabStateChange.xfctscActive:
                    break;
            }
        }

        #endregion
        #region IWindow Members

        /// <summary>
        /// Gets the command bindings.
        /// </summary>
        public FrameCommandBindings Commands
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the keyboard context.
        /// </summary>
        public IKeyboardContext KeyboardContext
        {
            get { return keyBoardContext; }
        }

        /// <summary>
        /// Sets site.
        /// </summary>
        /// <param name="site"> The site.</param>
        public void SetSite(IToolWindowSite site)
        {
            // Order matters here: the site must be stored first, because the bitmap, caption,
            // handlers and keyboard context below are all set through WindowSite. A null site
            // throws on the next line.
            WindowSite = site;

            WindowSite.Bitmap = Properties.Resource.ProjectExperiment_32;
            WindowSite.Caption = "Project";

            // These four subscriptions are removed again in OnSiteDestroying. Keep both lists in
            // step when adding or removing a handler.
            WindowSite.HelpRequested += OnHelpRequested;
            WindowSite.Activated += OnSiteActivated;
            WindowSite.Deactivating += OnSiteDeactivated;
            WindowSite.Destroying += OnSiteDestroying;

            // The keyboard context is created only here, so KeyboardContext returns null until
            // SetSite has run.
            keyBoardContext = WindowSite.CreateKeyboardContext("ProjectNavigator");

            IOwnerWindowProvider ownerWindowProvider = torneTec.Common.Types.Utilities.ServiceAccess.GetService<IOwnerWindowProvider>();
            if (ownerWindowProvider != null)
            {
                IntPtr handle = ownerWindowProvider.GetDefaultOwnerWindowHandle();
                // The tree is reparented only when a real owner window handle exists; otherwise it
                // keeps its current parent.
                if ((handle != IntPtr.Zero))
                {
                    navigatorTree.SetParent(handle);
                }
            }
        }

        /// <summary>
        /// Gets windows handle.
        /// </summary>
        /// <returns>The windows handle.</returns>
        public IntPtr GetWindowHandle()
        {
            // Returns IntPtr.Zero when no owner window provider is registered, and the provider's
            // handle otherwise.
            IntPtr handle = IntPtr.Zero;

            IOwnerWindowProvider ownerWindowProvider = torneTec.Common.Types.Utilities.ServiceAccess.GetService<IOwnerWindowProvider>();
            if (ownerWindowProvider != null)
            {
                handle = ownerWindowProvider.GetDefaultOwnerWindowHandle();
            }

            return handle;
        }

        #endregion

        /// <summary>
        /// Hands the callback to the tree's ProjectsViewModel. Like OnSizeChanged, this assumes
        /// that DataContext type.
        /// </summary>
        public void SetCallback(ProjectExperimentInternalLib5.INavigatorTreeCallback treeCallback)
        {
            (navigatorTree.DataContext as ProjectsViewModel).SetCallback(treeCallback);
        }

        public ProjectExperimentInternalLib5.INavigatorTreeCallback GetCallback()
        {
            return (navigatorTree.DataContext as ProjectsViewModel).GetCallback();
        }

        #region HelpRequested Member

        /// <summary>
        /// Called when help requested.
        /// </summary>
        /// <param name="sender">                  Source of the event.</param>
        /// <param name="helpRequestedEventArgs">  Event information to send to registered event handlers.</param>
        private void OnHelpRequested(object sender, HelpRequestedEventArgs helpRequestedEventArgs)
        {
            // Fixed help topic id for this panel.
            helpRequestedEventArgs.HelpID = 2614;
        }

        #endregion

        #region IWindow Members

        /// <summary>
        /// Called when site activated.
        /// </summary>
        /// <param name="sender">   The sender.</param>
        /// <param name="e">        Event information to send to registered event handlers.</param>
        private void OnSiteActivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when site deactivated.
        /// </summary>
        /// <param name="sender">   The sender.</param>
        /// <param name="e">        Event information to send to registered event handlers.</param>
        private void OnSiteDeactivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when site destroying.
        /// </summary>
        /// <param name="sender">   Source of the event.</param>
        /// <param name="e">        Event information to send to registered event handlers.</param>
        private void OnSiteDestroying(object sender, EventArgs e)
        {
            // Mirrors the subscriptions made in SetSite, so the site no longer holds references to
            // this control after it is destroyed.
            WindowSite.HelpRequested -= OnHelpRequested;
            WindowSite.Activated -= OnSiteActivated;
            WindowSite.Deactivating -= OnSiteDeactivated;
            WindowSite.Destroying -= OnSiteDestroying;
        }
        #endregion

        /// <summary>
        /// Gets the GUID.
        /// </summary>
        public Guid Guid
        {
            // A new Guid is built from the same constant on each call, so the value is always
            // identical and can serve as a stable identity for this component.
            get { return new Guid("{5CEF4469-A99C-4119-91F5-C7F301781C3E}"); }
        }
    }
}
