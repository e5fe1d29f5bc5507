/*
 * Hooks a component into a host frame through its site and turns the site's lifecycle events into
 * setup and teardown steps, most of which are also passed on to the shared
 * BackstageWrapper.Instance. SetSite must come first, because it stores the site and subscribes
 * every handler; the connect event then resolves services, resets one setting and adds icon-only
 * frame commands through Add. The create-UI event registers the application menu commands as
 * SimpleAction objects whose functors call ProjectApplicationAccess, and the remove-UI event
 * unhooks handlers and clears Site. Add sends IDs from 40700 to 40742 to the backstage wrapper and
 * binds any other ID to a host frame command.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Action;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.FrameComponent;
using torneTec.Common.HelpAccess;
using torneTec.Common.ServiceProvider;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <summary>
    /// torneTec .NET Adapter component "ViewManager"
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("torneTec.ConfigurationDesk.ViewManager")]
    public class ViewManager : IFrameComponent
    { 
        #region static constants

        /// <summary>
        /// Returned by the Name property, so the host always sees this fixed component name
        /// whatever application it runs in.
        /// </summary>
        internal static readonly string COMPONENTNAME = "ViewManager";
        internal const string s_category = "";
        #endregion

        #region private member
        private IDocumentType documentType;
        private Control activeToolWindowControl;
        private ServiceProvider serviceProvider;
        private IHelpManager helpManager;
        private FormWindowState windowState;

        // used memory indicator support
        private System.Windows.Forms.Timer memoryUpdate;
        private string memoryFormater;
        #endregion

        #region construction / destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewManager()
        {
            // Site and StatusBar stay null until SetSite runs, so nothing that reads them may run
            // before it.
            Site = null;
            StatusBar = null;
            memoryUpdate = null;
            // The one provider created here is kept for the help manager lookup; the settings
            // reset in the connect handler makes its own provider.
            serviceProvider = new ServiceProvider();
            m_lFrameControls = new List<FrameControlWrapper>();
        }
        #endregion

        #region IFrameComponent implementation

        private string m_Version;
        private string m_Name;
        private List<FrameControlWrapper> m_lFrameControls;

        /// <summary>
        /// Holds the currently active tool window
        /// </summary>
        public Control ActiveToolWindow
        {
            get { return activeToolWindowControl; }
            set { activeToolWindowControl = value; }
        }

        /// <summary>
        /// torneTec.Common.FrameComponentInterfaces.IFrameComponent.Name
        /// </summary>
        public String Name
        {
            get
            {
                return COMPONENTNAME;
            }
        }

        /// <summary>
        /// torneTec.Common.FrameComponentInterfaces.IFrameComponent.SetSite
        /// </summary>
        /// <param name="site"></param>
        public void SetSite(IFrameComponentSite site)
        {
            // Any exception ends setup at that point and is swallowed. A null site, for example,
            // is stored but then throws on the StatusBar line, so no handler is subscribed and the
            // component stays inert.
            try
            {
                Site = site;
                StatusBar = site.Application.StatusBar;

                // add to subscriptions
                BackstageWrapper.Instance.SetSite(site);
                // Every lifecycle handler is attached here, so none of them can run before SetSite
                // has stored Site.
                site.ConnectToOtherComponents += Site_ConnectToOtherComponents;
                site.CreateUserInterface += Site_CreateUserInterface;
                site.RemoveUserInterface += Site_RemoveUserInterface;
                site.StartupCompleted += Site_StartupCompleted;
                site.Disconnect += Site_Disconnect;
                site.FinalizeInitialization += Site_FinalizeInitialization;
                site.RemoveComponentConnections += Site_RemoveComponentConnections;

                // The host application's version and name are cached, and the version is also
                // pushed into ProductEnvironment for other code to read.
                m_Version = site.Application.Version;
                m_Name = site.Application.Name;
                ProductEnvironment.Setter.SetProductVersion(m_Version);
            }
            catch (Exception)
            {
                // caused by the migration from documents to workspace
            }
        }

        /// <summary>
        /// Connects this component to the other frame components.
        /// </summary>
        /// <remarks>
        /// This is the first place for initialization of the RCP GUI.<br/>
        /// The components are initialized in an undefined order before this method
        /// is called. So we have to wait, to create commands for example.<br/>
        /// Here we can create user interface elements as well.
        /// This does NOT include the restoration of states.
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Site_ConnectToOtherComponents(object sender, EventArgs e)
        {
            // Any failure below stops the remaining steps, including the view-set subscription and
            // the icon commands, and only shows the error dialog.
            try
            {
                Init.Apply();
                var guid = typeof(IHelpManager).GUID;
                // The help manager is looked up by the interface GUID; the "as" cast leaves it
                // null if the service is missing or of another type.
                helpManager = serviceProvider.GetService(guid) as IHelpManager;

                // [CDMNExt-661] Resetting cfgparamdesk cache
                var sp = new ServiceProvider();
                object provider = sp.GetService(typeof(torneTec.Common.Configuration.IReadSettings).GUID);
                if (provider != null)
                {
                    torneTec.Common.Configuration.IReadSettings reader = provider as torneTec.Common.Configuration.IReadSettings;
                    int iresetCache = 1;
                    // The default of 1 means a missing value counts as the first startup.
                    iresetCache = reader.ReadInt32("Options\\User_Default\\CustomFunction\\SearchDir", "InitialStartup", 1);
                    // Only a read of 1 leads to a write of 0, so the reset happens once: the next
                    // startup reads 0 and leaves the setting alone.
                    if (iresetCache == 1)
                    {
                        object providerWrite = sp.GetService(typeof(torneTec.Common.Configuration.IWriteSettings).GUID);
                        if (providerWrite != null)
                        {
                            torneTec.Common.Configuration.IWriteSettings writer = providerWrite as torneTec.Common.Configuration.IWriteSettings;
                            writer.WriteInt32("Options\\User_Default\\CustomFunction\\SearchDir", "InitialStartup", 0);
                        }
                    }
                }

                // View-set changes are subscribed here, not in SetSite, because
                // Site.Application.ViewSets is used only once the components are connected;
                // RemoveUserInterface detaches this handler again.
                Site.Application.ViewSets.ActiveViewSetStateChange += ActiveViewSetStateChangeEvent;
                BackstageWrapper.Instance.ConnectToOtherComponents(sender, e);
                // This runs after the backstage wrapper is connected, and Add needs a stored Site,
                // because it casts Site to IFrameCommandManager.
                AddToolCommandsForIconSupport();
            }
            catch (Exception initEx)
            {
                // show an error message if the initialization failed
                var exceptionMessage = String.Format("Exception occurred during component initialization: {0}", initEx.Message);
                MessageBox.Show(exceptionMessage, "ConfigurationDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region internals

        /// <summary>
        /// Given to SimpleAction as the license predicate. The listed action names are available
        /// without a license check; any other name asks ProjectApplicationAccess.CheckLicense on
        /// each call.
        /// </summary>
        private bool IsInformationCurrentlyAvailable(IAction action, string dynEnv)
        {
            switch (dynEnv)
            {
                case "": return true; // menu commands are always visible
                case "OpenApplication|MenuCommands": return true; // must be available always - independent of the license state
                case "SaveApplication|MenuCommands": return true; // must be available always - independent of the license state
                case "ExportApplication|MenuCommands": return true; // must be available always - currently no license; available at all times
                default:
                    return CfgDeskAutomationClrInitializer.ProjectApplicationAccess.CheckLicense();
            }
        }

        #endregion

        /// <summary>
        /// torneTec.Common.FrameComponentInterfaces.IFrameComponent.CreateUserInterface()
        /// </summary>
        /// <remarks>
        /// Creates the user interface for our frame component and adds it to
        /// the named border pane.
        /// </remarks>
        private void Site_CreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
        {
            // The functor is set through the SimpleAction type, so it applies to all actions. It
            // is set before any command below is built, so their availability checks already see
            // it.
            SimpleAction.LicenseInPrincipleAvailableFunctor = IsInformationCurrentlyAvailable;
            // Both application variables are set before the commands exist, so the host has an
            // entry for each from the start.
            UpdateApplicationVariable("updatestatus", "");
            UpdateApplicationVariable("memoryuseage", "");

            InitializeTemplateDocumentType(e.CreateDocumentType(38150)); // 38150 = DocumentType_ViewManager

            // CDMNExt-349 - Application menu commands
            // add command supporting commands to implement reference designer commands

            {
                // Unlike the other commands, New always reports that it makes sense; only the
                // CanDo check asks whether a new application is possible.
                var actionNewApplication = new SimpleAction("NewApplication|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => true,
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsNewApplicationPossible(),
                    DoOpFunctor = s =>
                    {
                        // Create function is part of the application kernel
                        CfgDeskAutomationClrInitializer.ProjectApplicationAccess.CreateNewProjectInteractive();
                        // Do nearly nothing (only the creation of a new solution in the workspace);
                        // the title document "start page" is managed by the view manager
                        return null;
                    }
                };
                // The backstage wrapper gets only the command ID and the action here; all text
                // arguments are empty and the icon is null.
                BackstageWrapper.Instance.AddCommand(tcNewApplication, string.Empty, string.Empty, string.Empty, string.Empty, null, actionNewApplication);
            }

            {
                // Open, Save, Close, Import and Export all use the same ProjectApplicationAccess
                // check for both "makes sense" and "can do", so each is shown and enabled
                // together.
                var actionOpenApplication = new SimpleAction("OpenApplication|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsOpenProjectPossible(),
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsOpenProjectPossible(),
                    DoOpFunctor = s =>
                    {
                        CfgDeskAutomationClrInitializer.ProjectApplicationAccess.OpenProject();
                        return null;
                    }
                };
                BackstageWrapper.Instance.AddCommand(tcOpenApplication, string.Empty, string.Empty, string.Empty, string.Empty, null, actionOpenApplication);
            }

            {
                var actionSaveApplication = new SimpleAction("SaveApplication|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsSaveProjectPossible(),
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsSaveProjectPossible(),
                    DoOpFunctor = s =>
                    {
                        CfgDeskAutomationClrInitializer.ProjectApplicationAccess.SaveProject();
                        return null;
                    }
                };
                BackstageWrapper.Instance.AddCommand(tcSaveApplication, string.Empty, string.Empty, string.Empty, string.Empty, null, actionSaveApplication);
            }

            {
                var actionCloseApplication = new SimpleAction("CloseApplication|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsCloseProjectPossible(),
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsCloseProjectPossible(),
                    DoOpFunctor = s =>
                    {
                        CfgDeskAutomationClrInitializer.ProjectApplicationAccess.CloseProject();
                        return null;
                    }
                };
                BackstageWrapper.Instance.AddCommand(tcCloseApplication, string.Empty, string.Empty, string.Empty, string.Empty, null, actionCloseApplication);
            }

            {
                var actionImportApplication = new SimpleAction("ImportApplication|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsImportApplicationPossible(),
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsImportApplicationPossible(),
                    DoOpFunctor = s =>
                    {
                        CfgDeskAutomationClrInitializer.ProjectApplicationAccess.ImportApplication();
                        return null;
                    }
                };
                BackstageWrapper.Instance.AddCommand(tcImportApplication, string.Empty, string.Empty, string.Empty, string.Empty, null, actionImportApplication);
            }

            {
                var actionExportApplication = new SimpleAction("ExportApplication|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsExportApplicationPossible(),
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsExportApplicationPossible(),
                    DoOpFunctor = s =>
                    {
                        CfgDeskAutomationClrInitializer.ProjectApplicationAccess.ExportApplication();
                        return null;
                    }
                };
                BackstageWrapper.Instance.AddCommand(tcExportApplication, string.Empty, string.Empty, string.Empty, string.Empty, null, actionExportApplication);
            }

            {
                // The recent-projects entry has no operation of its own; its DoOp returns null at
                // once, and its two subcommands follow below.
                var actionRecentProjects = new SimpleAction("RecentProjects|MenuCommands", "MenuCommands") {
                    OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsRecentProjectsPossible(),
                    CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsRecentProjectsPossible(),
                    DoOpFunctor = s => null // No action to do
                };
                BackstageWrapper.Instance.AddCommand(tcRecentProjects, string.Empty, string.Empty, string.Empty, string.Empty, null, actionRecentProjects);

                {
                    var actionRemoveFromRecentProjectsList = new SimpleAction("RemoveFromRecentProjectsList|MenuCommands", "MenuCommands") { 
                        OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsRecentProjectsPossible(),
                        CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsRecentProjectsPossible()
                    };
                    // DoOpFunctor is assigned after construction because the lambda captures
                    // actionRemoveFromRecentProjectsList itself, and C# does not allow a local to
                    // be read inside its own object initializer.
                    actionRemoveFromRecentProjectsList.DoOpFunctor = s =>
                    {
                        // The selected project names come from the action's "Projects" item. If
                        // the action does not provide that item, or the item is not an
                        // IEnumerable<string>, nothing is removed.
                        var v = (actionRemoveFromRecentProjectsList as IAdditionalInformation)?.AdditionalInformation("Projects") as System.Collections.Generic.IEnumerable<string>;
                        if (v != null)
                        {
                            CfgDeskAutomationClrInitializer.ProjectApplicationAccess.RemoveFromRecentProjects(v);
                        }
                        return null;
                    };
                    BackstageWrapper.Instance.AddCommand(tcRemoveFromRecentList, string.Empty, string.Empty, string.Empty, string.Empty, null, actionRemoveFromRecentProjectsList);

                    var actionClearRecentList = new SimpleAction("ClearRecentProjectsList|MenuCommands", "MenuCommands") {
                        OpMakesSenseFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsRecentProjectsPossible(),
                        CanDoOpFunctor = s => CfgDeskAutomationClrInitializer.ProjectApplicationAccess.IsRecentProjectsPossible(),
                        DoOpFunctor = s =>
                        {
                            // The clear command calls the same removal method as the remove
                            // command, passing a new empty list instead of names taken from the
                            // action.
                            CfgDeskAutomationClrInitializer.ProjectApplicationAccess.RemoveFromRecentProjects(new System.Collections.Generic.List<string>());
                            return null;
                        }
                    };
                    BackstageWrapper.Instance.AddCommand(tcClearRecentList, string.Empty, string.Empty, string.Empty, string.Empty, null, actionClearRecentList);
                }
                
                // Has to be the last one as used for the configuration of the view separator line
                BackstageWrapper.Instance.CreateUserInterface(sender, e);
            }
        }


        /// <summary>
        /// This initialization call configures the status bar wiht memory indicator, if necessary
        /// </summary>
        private void ÍnitializeUsedMemoryIndicator()
        {
            bool bShowMemoryUsage = false;
            int iInterval = 2000;
            try
            {
                bShowMemoryUsage = (bool)ProductEnvironment.GetGenericInformation("ShowMemoryUsage");
            }
            catch (NullReferenceException)
            {
                // ignore
            }
            
            try
            {
                iInterval = (int)ProductEnvironment.GetGenericInformation("MemoryUsageInterval");
                if (iInterval <= 500 || iInterval > 1000000)
                {
                    iInterval = 2000;
                    // ignore
                }
            }
            catch (NullReferenceException)
            {
                iInterval = 2000;
                // ignore
            }
            

            try
            {
                int iMemoryUsagePrecision = (int)ProductEnvironment.GetGenericInformation("MemoryUsagePrecision");
                if (iMemoryUsagePrecision < 0 || iMemoryUsagePrecision > 2)
                {
                    iMemoryUsagePrecision = 0;
                }
                switch (iMemoryUsagePrecision)
                {
                    case 0:
                        memoryFormater = "0";
                        break;
                    case 1:
                        memoryFormater = "0.0";
                        break;
                    case 2:
                        memoryFormater = "0.00";
                        break;
                    default:
                        memoryFormater = "0";
                        break;
                }
            }
            catch (NullReferenceException)
            {
                memoryFormater = "0";
                // ignore
            }

            if (bShowMemoryUsage)
            {
                memoryUpdate = new System.Windows.Forms.Timer();
                memoryUpdate.Interval = iInterval;
                memoryUpdate.Tick += memoryUsage_Tick;
                memoryUpdate.Start();
            }
        }

        /// <summary>
        /// torneTec.Common.FrameComponentInterfaces.IFrameComponent.RemoveUserInterface()
        /// </summary>
        /// <remarks>
        /// Removes the user interface from the container.
        /// </remarks>
        private void Site_RemoveUserInterface(object sender, EventArgs e)
        {
            // Any exception while unhooking is swallowed, so the steps after the failing one,
            // including clearing Site, are skipped.
            try
            {
                // Stop timer
                if (memoryUpdate != null)
                {
                    // The timer is only created when memory display is turned on, so it may still
                    // be null here.
                    memoryUpdate.Stop();
                }

                Site.CreateUserInterface -= Site_CreateUserInterface;
                Site.RemoveUserInterface -= Site_RemoveUserInterface;
                Site.ConnectToOtherComponents -= Site_ConnectToOtherComponents;
                Site.StartupCompleted -= Site_StartupCompleted;
                Site.Application.ViewSets.ActiveViewSetStateChange -= ActiveViewSetStateChangeEvent;

                // Once Site is null, later calls such as UpdateApplicationVariable throw inside
                // their own try blocks and do nothing.
                StatusBar = null;
                Site = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// torneTec.Common.FrameComponentInterfaces.IFrameComponent.StartupCompleted()
        /// </summary>
        /// <remarks>
        /// Startup is called after CreateUserInterface method if all components are connected.
        /// </remarks>
        private void Site_StartupCompleted(object sender, EventArgs e)
        {
            // These four handlers only forward the site's event, with the same sender and
            // arguments, to the shared backstage wrapper.
            BackstageWrapper.Instance.StartupCompleted(sender, e);
        }

        private void Site_RemoveComponentConnections(object sender, EventArgs e)
        {
            BackstageWrapper.Instance.RemoveComponentConnections(sender, e);
        }

        private void Site_FinalizeInitialization(object sender, EventArgs e)
        {
            BackstageWrapper.Instance.FinalizeInitialization(sender, e);
        }

        private void Site_Disconnect(object sender, EventArgs e)
        {
            BackstageWrapper.Instance.Disconnect(sender, e);
        }

        /// <summary>
        /// ActiveViewSetChanged not necessary anymore because each view has its own viewSetId
        /// </summary>
        private void ActiveViewSetChangedEvent(object sender, ActiveViewSetChangedEventArgs e)
        {
        }

        private void ActiveViewSetStateChangeEvent(object sender, ActiveViewSetChangedEventArgs e)
        {
            // Any reason not listed in the switch is ignored.
            switch (e.StateChangeReason)
            {
                case ViewSetStateChangeReason.Activated:
                    // The view-set ID is kept in upper case, so the same view set always produces
                    // the same key text.
                    this.activeViewSetGUID = e.ActiveViewSet.ViewSetID.ToString().ToUpper();
                    InitializeToolWindows(false);
                    break;
                case ViewSetStateChangeReason.Deactivating:
                    this.SerializeToolWindows(true);
                    break;
                case ViewSetStateChangeReason.DeactivatedNotRecoverable:
                    InitializeToolWindows(true);
                    break;
                case ViewSetStateChangeReason.Deactivated:
                    this.SerializeToolWindows(false);
                    break;
            }
        }
        readonly string viewSetXmlPath = "Options\\User_Default\\AdditionalViewSetData\\";
        private string activeViewSetGUID = "";

        private void InitializeToolWindows(bool fromDefaultState)
        {
            // Toolwindows are currently not supported
        }

        private void SerializeToolWindows(bool toDefaultState)
        {
            // Toolwindows are currently not supported
        }

        private string GetViewSetsPath(bool defaultState)
        {
            if (defaultState)
            {
                return viewSetXmlPath + activeViewSetGUID + "\\DefaultState";
            }
            return viewSetXmlPath + activeViewSetGUID + "\\CurrentState";
        }

        #endregion

        #region internals


        /// <summary>
        /// The document type may only be closed: creating, opening, saving, saving under another
        /// name and printing are all turned off. The configured instance is then kept in the
        /// documentType field.
        /// </summary>
        private void InitializeTemplateDocumentType(IDocumentType documentType)
        {
            documentType.UnsavedDocumentTitle = "";
            documentType.CanBeCreated = false;
            documentType.CanBeOpened = false;
            documentType.CanBeClosed = true;
            documentType.CanBeSaved = false;
            documentType.CanBeSavedAs = false;
            documentType.CanBePrinted = false;
            this.documentType = documentType;
        }

        /// <summary>
        /// Registers one command. IDs from tcNewApplication (40700) to tcClearRecentList (40742) go
        /// to the backstage wrapper; any other ID is bound to the matching host frame command. For
        /// example, 40741 goes to the backstage wrapper, while 40743 and 55170 take the
        /// frame-command path.
        /// </summary>
        public void Add(int id, string caption, string tooltip, string description, string category, Bitmap icon, IAction action)
        {
            try
            {
                // CDMNExt-349 - Application menu commands
                // add command supporting commands to implement reference designer commands
                // Reroute the content of this function for the command with the Id range for BS-Commands
                if ((id >= tcNewApplication) && (id <= tcClearRecentList))
                {
                    BackstageWrapper.Instance.AddCommand(id, caption, tooltip, description, category, icon, action);
                    return;
                }

                // match command 
                var fCmd = ((IFrameCommandManager)Site).GetCommand(id);
                fCmd.Caption = caption;
                fCmd.Tooltip = tooltip;
                fCmd.Description = description;
                fCmd.Category = category;

                // set optional icon
                if (icon != null)
                {
                    ((IIconHolder)fCmd).Bitmap = icon;
                }

                // create a command binding for the view manager command
                var fcb = new FrameCommandBinding(fCmd);

                // register onto Executed-event of frame command
                fcb.Executed += (sender, e) => { action.DoOp(null); };

                // register onto UpdateCommandState-event of frame command
                fcb.UpdateCommandState += (sender, e) =>
                {
                    // The host asks for this state whenever it refreshes the command. Enabled
                    // follows CanDoOp; the checked mark changes only if the action offers a
                    // "CheckState" item of type Functor<bool>.
                    e.IsEnabled = action.CanDoOp(null);
                    var adInfo = action as IAdditionalInformation;
                    if (null != adInfo)
                    {
                        var checkInfo = adInfo.AdditionalInformation("CheckState") as Functor<bool>;
                        if (null != checkInfo)
                        {
                            e.IsChecked = checkInfo.Invoke();
                        }
                    }
                };

                // register / connect the command binding 
                Site.Commands.Add(fcb);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Failures are ignored. For example, after RemoveUserInterface has cleared Site, the Site
        /// dereference throws and is caught, so the value is simply not set.
        /// </summary>
        public void UpdateApplicationVariable(string name, string value)
        {
            try
            {
                Site.Application.ApplicationVariables.SetValue(name, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// used memory indicator support
        /// </summary>
        private void memoryUsage_Tick(object sender, EventArgs e)
        {
            var p = Process.GetCurrentProcess();
            if (p != null)
            {
                p.Refresh();
                string info = string.Format("{0} MB", (Convert.ToDouble(p.WorkingSet64) / 1024 / 1024).ToString(memoryFormater));
                UpdateApplicationVariable("memoryuseage", info);
            }
        }
        // CDMNExt-1851 / CDMNExt-349
        // Interim solution in order to make the icons appear in the backstage menu
        private void AddToolCommandsForIconSupport()
        {
            // command 55170 has an icon and has been added as a Backstage command;
            // we add it as a null command later on
            {
                // Each of the four placeholder actions does nothing and reports false for "makes
                // sense" and "can do", so the frame command shows its icon but stays disabled.
                var action = new SimpleAction("InsertScript|MenuCommands", "MenuCommands");
                action.DoOpFunctor = (x => null); // No action to do
                action.OpMakesSenseFunctor = (x => false);
                action.CanDoOpFunctor = (x => false);
                Add(55170 /* BS-Command InsertScript*/, string.Empty, string.Empty, string.Empty, "", torneTec.ConfigurationDesk.ViewManager.Properties.Resources.InsertScript_32, action);
            }
            {
                var action = new SimpleAction("CloseProject|MenuCommands", "MenuCommands");
                action.DoOpFunctor = (x => null); // No action to do
                action.OpMakesSenseFunctor = (x => false);
                action.CanDoOpFunctor = (x => false);
                // 40743 lies just above tcClearRecentList (40742), so Add binds it to a frame
                // command instead of sending it to the backstage wrapper.
                Add(40743 /* BS-Command CloseProject*/, string.Empty, string.Empty, string.Empty, "", torneTec.ConfigurationDesk.ViewManager.Properties.Resources.CloseProject_16, action);
            }
            {
                var action = new SimpleAction("Settings|MenuCommands", "MenuCommands");
                action.DoOpFunctor = (x => null); // No action to do
                action.OpMakesSenseFunctor = (x => false);
                action.CanDoOpFunctor = (x => false);
                Add(55171 /* BS-Command Settings*/, string.Empty, string.Empty, string.Empty, "", torneTec.ConfigurationDesk.ViewManager.Properties.Resources.Settings_16, action);
            }
            {
                var action = new SimpleAction("RefreshPlatform|MenuCommands", "MenuCommands");
                action.DoOpFunctor = (x => null); // No action to do
                action.OpMakesSenseFunctor = (x => false);
                action.CanDoOpFunctor = (x => false);
                Add(41016 /* BS-Command RefreshPlatform */, string.Empty, string.Empty, string.Empty, "", torneTec.ConfigurationDesk.ViewManager.Properties.Resources.Default_16, action);
            }
        }

        #endregion

        /// <summary>
        /// Only stores the window state that callers set; nothing in this class reads it.
        /// </summary>
        public FormWindowState DocWindowState
        {
            get { return windowState; }
            set { windowState = value; }
        }

        /// <summary>
        /// Set by SetSite and cleared by RemoveUserInterface. Most members read it without a null
        /// check and rely on their own try blocks.
        /// </summary>
        private torneTec.Common.FrameComponent.IFrameComponentSite Site { get; set; }

        private torneTec.Common.FrameComponent.IStatusBar StatusBar { get; set; }

        public bool IsWindowCovered(object control)
        {
            var c = control as Control;

            do
            {
                c = c?.Parent;
            } while (c != null);
            return false;
        }

        #region Command IDs

        /// <summary>
        /// Add uses the values from tcNewApplication to tcClearRecentList as the backstage ID
        /// range. That range is checked numerically, not by declaration order, so 40748 falls
        /// outside it even though it is declared before tcClearRecentList.
        /// </summary>
        private const int tcNewApplication = 40700;
        private const int tcOpenApplication = 40701;
        private const int tcSaveApplication = 40702;
        private const int tcCloseApplication = 40703;
        private const int tcImportApplication = 40710;
        private const int tcExportApplication = 40713;
        private const int tcRecentProjects = 40720;
        private const int tcOpenFromDataBase = 40733;
        private const int tcSubmitToDataBase = 40734;
        private const int tcRemoveFromRecentList = 40741;
        private const int tcProjectApplicationNewBackstageWindow = 40748;
        private const int tcClearRecentList = 40742;
        #endregion
        
        #region PresentationFoundation Support

         /// <summary>
         /// Without a Detail, only the label is submitted. Otherwise the detail is wrapped in one
         /// pair keyed by Info, or by the label when Info is empty. For example,
         /// SubmitMessage("Load", "", ex) submits the pair ("Load", ex).
         /// </summary>
         internal static void SubmitMessage(string label, string Info = "", object Detail = null) {
            if (Detail == null) {
                MessageHandling.Instance.SubmitMessage(label);
            } else {
                var p = new Pair<string, object>(string.IsNullOrEmpty(Info) ? label : Info, Detail);
                MessageHandling.Instance.SubmitMessage(label, new[] { p } );
            }
        }

        /// <summary>
        /// Passes a prepared array of key/detail pairs straight to the shared message handler.
        /// </summary>
        internal static void SubmitMessage(string label, Pair<string, object>[] infos) {
            MessageHandling.Instance.SubmitMessage(label, infos);
        }

        #endregion
    }
}
