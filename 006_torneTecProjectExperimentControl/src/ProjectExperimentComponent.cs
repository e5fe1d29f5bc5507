/*
 * Exposes the project and experiment manager to COM and to the host frame. Most interface members
 * are forwarded to one ProjectExperimentClass instance that SetSite creates and keeps through
 * several interface-typed fields. SetSite subscribes to the site's lifecycle events. The connect
 * handler hands the tool-window control and the application to that instance. The user-interface
 * handler adds the tool window, binds the close, save, new, open and activate commands and
 * registers a project document type, and the remove and disconnect handlers undo these steps and
 * clear the fields. Drag permission is decided here from navigator tree items, a feature flag and
 * the item type, while drops and menus go to the implementation.
 */
using torneTec.Common.DataTypes;
using torneTec.Common.FeatureManager;
using torneTec.Common.FrameComponent;
using torneTec.Common.Serialization;
using torneTec.Common.Types.Utilities;
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentControls.Model;
using torneTec.ProjectExperimentControls.Properties;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.XDeskFrameLib2;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace torneTec.ProjectExperimentControls
{
    /// <summary>
    /// This class implements the project experiment control. It triggers most of the
    /// following actions, like loading and saving a project, create new experiments etc.
    /// This class is COM exposed.
    /// </summary>
    [ProgId("torneTec.ProjectExperiment.6")]
    [ComVisible(true)]
    public class ProjectExperimentComponent : IFrameComponent, IFrameComponentSite, IFrameCommandManager, IDSNavigatorItemDragDropSupport,
                                              IDSProjectManager6, IDSProjectManager5, IDSProjectManager4, IDSProjectManager3, IDSProjectManager2, IDSProjectManager,
                                              IDSProjectExperimentSupport6, IDSProjectExperimentSupport5, IDSProjectExperimentSupport4, IDSProjectExperimentSupport3, IDSProjectExperimentSupport2, IDSProjectExperimentSupport,
                                              IConnectionPointContainer, IDSPEProperties5, IDSPEProperties4, IDSPEProperties3, IDSPEProperties2, IDSPEProperties, _ProjectExperiment,
                                              IDSComponentSupport
    {
        /// <summary>
        /// The context-menu ids and the frame command ids overlap. The new-experiment, open and
        /// save context-menu ids have the same values as the new, open and save project command
        /// ids, so icons set for one group and bindings created for the other use the same numbers.
        /// </summary>
        private const int ExploreContextMenuCommandId = 34812;
        private const int NewExperimentContextMenuCommandId = 34800;
        private const int OpenProjectContextMenuCommandId = 34801;
        private const int SaveProjectContextMenuCommandId = 34802;
        private const int CloseProjectCommandId = 34803;
        private const int SaveProjectCommandId = 34802;
        private const int NewProjectCommandId = 34800;
        private const int OpenProjectCommandId = 34801;
        /// <summary>
        /// Passed to CreateDocumentType in SiteCreateUserInterface to register the project document
        /// type.
        /// </summary>
        private const int ProjectDocumentId = 38114;
        /// <summary>
        /// These bindings are created in SiteCreateUserInterface and are unhooked and set to null
        /// in SiteRemoveUserInterface. That method dereferences them without null checks, so the
        /// create step has to run before the remove step.
        /// </summary>
        private FrameCommandBinding closeProjectBinding;
        private FrameCommandBinding saveProjectBinding;
        private FrameCommandBinding newProjectBinding;
        private FrameCommandBinding openProjectBinding;

        /// <summary>
        /// Holds the first object constructed. Later constructions do not replace it, and Instance
        /// creates one lazily only while the field is still null.
        /// </summary>
        private static ProjectExperimentComponent instanceComponent;

        /// <summary>
        /// The next five fields are views of the single ProjectExperimentClass created in SetSite,
        /// so state changed through one interface is seen through the others. An as cast yields
        /// null for any interface that class does not implement, and SiteDisconnect sets all of
        /// them back to null.
        /// </summary>
        private IProjectExperimentComponentSupport projectExperiment;
        private IDSProjectExperimentSupport6 projectExperimentSupport;
        /// <summary>
        /// Assigned only in SiteConnectToOtherComponents, so the splitter, autosave, filter, MRU
        /// and root-directory members near the end of the class need that handler to have run
        /// first.
        /// </summary>
        private IDSPEProperties5 projectExperimentProperties;
        private IDSNavigatorItemDragDropSupport dragDropSupport;
        private IConnectionPointContainer connectionPointContainer;
        /// <summary>
        /// The target of most project manager and properties forwards. Many callers cast it to an
        /// older manager interface (5, 4, 3, 2 or the base one) before calling the member they
        /// need.
        /// </summary>
        private IDSProjectManager6 projectManager6Implementation;

        /// <summary>
        /// Created in SetSite. SiteConnectToOtherComponents passes it and its window handle to the
        /// implementation, SiteCreateUserInterface adds it as a tool window, and ActivateControlBar
        /// and the drag checks read it directly.
        /// </summary>
        private ProjectExperimentControl projectExperimentControl;
        private readonly IPredefinedFrameCommands predefinedCommands;
        private readonly IApplication application;
        private IDocumentType projectDocumentType;
        /// <summary>
        /// Backing field for the lazily resolved FeatureManager property. CanDragItem reads the
        /// property on each call.
        /// </summary>
        private IDSFeatureManager featureManager;

        public ProjectExperimentComponent()
        {
            // Site stays null until SetSite. The site handlers and SiteCreateUserInterface
            // dereference it, so they rely on SetSite having been called first.
            Site = null;

            // Only the first object constructed becomes the shared instance. Any later object is a
            // separate component that Instance does not return.
            if (instanceComponent == null)
            {
                instanceComponent = this;
            }
        }

        public static ProjectExperimentComponent Instance
        {
            get
            {
                // Trace on first access with no prior construction: the field is null, so a new
                // component is constructed; its constructor finds the field null and stores
                // itself; the assignment then stores the same object again and returns it.
                return instanceComponent ?? (instanceComponent = new ProjectExperimentComponent());
            }
        }

        /// <summary>
        /// Gets or sets the feature manager.
        /// </summary>
        public IDSFeatureManager FeatureManager
        {
            get
            {
                // Resolved from ServiceAccess on the first read while the field is null. A value
                // assigned through the setter is used instead. If the service lookup gives null,
                // the field stays null and the lookup is repeated on the next read.
                if (featureManager == null)
                {
                    FeatureManager = ServiceAccess.GetService<IDSFeatureManager>();
                }
                return featureManager;
            }

            set
            {
                featureManager = value;
            }
        }

        private IFrameComponentSite Site { get; set; }

        /// <summary>
        /// Clears the application reference and the static application variables. SiteDisconnect
        /// calls this as its last step, after all site events have been unhooked. Because
        /// ApplicationVariables is static, clearing it affects every instance.
        /// </summary>
        public void Terminate()
        {
            Application3 = null;
            ApplicationVariables = null;
        }

        public void Initialize()
        {
            // Looks up the frame application service and keeps it only if it also implements
            // _Application3. Otherwise Application3 becomes null, and that null is what
            // SiteConnectToOtherComponents passes to the implementation.
            Application3 = ServiceAccess.GetService<IXFApplication>() as _Application3;
        }

        public _Application3 Application3 { get; private set; }

        public string Name
        {
            get
            {
                // Used as the registration key when this object registers itself for drag-drop and
                // component support at the end of SiteCreateUserInterface.
                return "ProjectExperiment";
            }
        }

        /// <summary>
        /// Static and shared by every instance. It is set from the site's application in SetSite
        /// and cleared in Terminate, so it holds the value from the most recent SetSite.
        /// </summary>
        public static IApplicationVariables ApplicationVariables { get; set; }

        /// <summary>
        /// Internal static so other classes in the assembly can reach the commands. They are filled
        /// in SiteCreateUserInterface from the site's command manager and are null before that
        /// handler runs.
        /// </summary>
        internal static IFrameCommand CloseProject { get; private set; }
        internal static IFrameCommand SaveProject { get; private set; }
        internal static IFrameCommand NewProject { get; private set; }
        internal static IFrameCommand OpenProject { get; private set; }

        /// <summary>
        /// Most other members depend on this method having run. It stores the site, copies the
        /// application variables, subscribes the lifecycle handlers that SiteDisconnect later
        /// removes, builds the implementation and the control, and registers the implementation as
        /// a service.
        /// </summary>
        public void SetSite(IFrameComponentSite site)
        {
            Site = site;
            // Reads Site.Application before any handler is subscribed. A null site or application
            // therefore throws here and leaves no subscriptions behind.
            ApplicationVariables = Site.Application.ApplicationVariables;
            Site.ConnectToOtherComponents += SiteConnectToOtherComponents;
            Site.RemoveComponentConnections += SiteRemoveComponentConnections;

            Site.Disconnect += SiteDisconnect;
            Site.CreateUserInterface += SiteCreateUserInterface;
            Site.RemoveUserInterface += SiteRemoveUserInterface;
            Site.StartupCompleted += SiteStartupCompleted;
            Site.ShutdownRequest += SiteOnShutdownRequest;
            Site.StartShutdown += SiteOnStartShutdown;

            // One object backs all five views below. Each as cast is checked only where the field
            // is later used, not here.
            var projectExperimentClass = new ProjectExperimentClass();
            projectExperiment = projectExperimentClass as IProjectExperimentComponentSupport;
            projectExperimentSupport = projectExperimentClass as IDSProjectExperimentSupport6;
            dragDropSupport = projectExperimentClass as IDSNavigatorItemDragDropSupport;
            projectManager6Implementation = projectExperimentClass as IDSProjectManager6;
            connectionPointContainer = projectExperimentClass as IConnectionPointContainer;

            projectExperimentControl = new ProjectExperimentControl();

            // Registered under IDSProjectManager using the IProjectExperimentComponentSupport view
            // of the implementation. SiteRemoveComponentConnections unregisters it.
            ServiceAccess.RegisterService<IDSProjectManager>(projectExperiment);
        }

        internal void SiteStartupCompleted(object sender, EventArgs e)
        {
            // The null check keeps the handler harmless after SiteDisconnect, and also when the
            // implementation does not provide this view.
            if (projectExperiment != null)
            {
                projectExperiment.StartupCompleted();
            }
        }

        internal void SiteConnectToOtherComponents(object sender, EventArgs e)
        {
            // Initialize runs on the shared instance, which is not necessarily this object. The
            // Application3 read below belongs to this object, so the two match only when this
            // object was the first one constructed.
            ProjectExperimentComponent.Instance.Initialize();

            if (projectExperiment != null)
            {
                // The implementation receives the tool-window control, the application and the
                // control's window handle converted to int. This happens before
                // ConnectToOtherComponents, so the implementation has these values when it
                // connects.
                projectExperiment.SetComponentSupport(projectExperimentControl, Application3, (int)projectExperimentControl.GetWindowHandle());
                projectExperiment.ConnectToOtherComponents();
            }
            // Taken after connecting and even when projectExperiment is null. If projectExperiment
            // is null or lacks IDSPEProperties5, the field stays null and the property members
            // that use it throw NullReferenceException.
            projectExperimentProperties = projectExperiment as IDSPEProperties5;
        }

        internal void SiteRemoveComponentConnections(object sender, EventArgs e)
        {
            if (projectExperiment != null)
            {
                projectExperiment.DisconnectFromOtherComponents();
            }

            // Unregistered even when projectExperiment is null, which mirrors the unconditional
            // registration in SetSite.
            ServiceAccess.UnregisterService<IDSProjectManager>();
        }

        internal void SiteDisconnect(object sender, EventArgs e)
        {
            // Each handler added in SetSite is removed while Site is still set. Removing them
            // after Site = null would throw NullReferenceException.
            Site.CreateUserInterface -= SiteCreateUserInterface;
            Site.RemoveUserInterface -= SiteRemoveUserInterface;
            Site.ConnectToOtherComponents -= SiteConnectToOtherComponents;
            Site.RemoveComponentConnections -= SiteRemoveComponentConnections;
            Site.Disconnect -= SiteDisconnect;
            Site.ShutdownRequest -= SiteOnShutdownRequest;
            Site.StartShutdown -= SiteOnStartShutdown;
            Site.StartupCompleted -= SiteStartupCompleted;

            // After this step, the forwarding members guarded by null checks do nothing or return
            // null, and the unguarded ones throw NullReferenceException.
            Site = null;
            projectExperiment = null;
            projectExperimentSupport = null;
            dragDropSupport = null;
            projectManager6Implementation = null;
            connectionPointContainer = null;
            projectExperimentProperties = null;

            Terminate();
        }

        /// <summary>
        /// Accepts the start-of-shutdown notification without acting on it.
        /// </summary>
        private void SiteOnStartShutdown(object sender, ShutdownEventArgs e)
        {
        }

        private void SiteOnShutdownRequest(object sender, ShutdownEventArgs e)
        {
            // The implementation reports through ret whether shutdown may proceed. A value of 0
            // cancels it. Any other value leaves Cancel as it was, so a cancel set by another
            // subscriber is not undone. projectExperiment is used without a null check.
            int ret;
            projectExperiment.ShutdownRequest(out ret);
            if (ret == 0)
            {
                e.Cancel = true;
            }
        }

        public const int MainModuleNumber = 42;
        public const int SubModuleNumber = 1;
        private const int ActivateCommandId = 34804;
        /// <summary>
        /// Requires SetSite to have run, because it uses the control, Site, the site's command
        /// manager and projectManager6Implementation. It is the only place that creates the four
        /// stored bindings and the project document type.
        /// </summary>
        internal void SiteCreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
        {
            // The tool window is added before InsertGuiElements, so the control is already hosted
            // when the implementation inserts its GUI elements.
            e.AddToolWindow(projectExperimentControl);

            if (projectExperiment != null)
            {
                projectExperiment.InsertGuiElements();
            }

            // Icons are assigned by numeric id. Three of these ids equal the new, open and save
            // command ids used below.
            Site.Application.SetIcon(ExploreContextMenuCommandId, Resource.explore);
            Site.Application.SetIcon(NewExperimentContextMenuCommandId, Resource.NewProject16);
            Site.Application.SetIcon(SaveProjectContextMenuCommandId, Resource.Save);
            Site.Application.SetIcon(OpenProjectContextMenuCommandId, Resource.Open16);

            // Site is cast to IFrameCommandManager. A site that does not implement it throws
            // InvalidCastException here, after the tool window and icons have already been set up.
            CloseProject = ((IFrameCommandManager)Site).GetCommand(CloseProjectCommandId);
            CloseProject.Caption = Resource.CloseProjectCaption;
            CloseProject.Description = Resource.CloseProjectDescription;
            CloseProject.Bitmap = Resource.CloseProject;
            // Each command is wrapped in a binding. Its UpdateCommandState handler decides whether
            // the command is enabled, its Executed handler forwards to the matching interactive
            // method of the implementation, and the binding is then added to Site.Commands.
            closeProjectBinding = new FrameCommandBinding(CloseProject);
            closeProjectBinding.UpdateCommandState += CloseProjectOnUpdateCommandState;
            closeProjectBinding.Executed += CloseProjectOnExecuted;
            Site.Commands.Add(closeProjectBinding);

            SaveProject = ((IFrameCommandManager)Site).GetCommand(SaveProjectCommandId);
            SaveProject.Bitmap = Resource.Save;
            SaveProject.Caption = Resource.SaveProjectCaption;
            SaveProject.Description = Resource.SavesProjectDescription;
            saveProjectBinding = new FrameCommandBinding(SaveProject);
            // The save binding uses the close handler for its state, so save and close are both
            // enabled exactly when CanExecuteSaveProject returns 1.
            saveProjectBinding.UpdateCommandState += CloseProjectOnUpdateCommandState;
            saveProjectBinding.Executed += SaveProjectOnExecuted;
            Site.Commands.Add(saveProjectBinding);

            NewProject = ((IFrameCommandManager)Site).GetCommand(NewProjectCommandId);
            NewProject.Bitmap = Resource.NewProject;
            NewProject.Caption = Resource.NewProjectCaption;
            NewProject.Description = Resource.NewProjectDescription;
            newProjectBinding = new FrameCommandBinding(NewProject);
            newProjectBinding.UpdateCommandState += NewProjectOnUpdateCommandState;
            newProjectBinding.Executed += NewProjectOnExecuted;
            Site.Commands.Add(newProjectBinding);

            OpenProject = ((IFrameCommandManager)Site).GetCommand(OpenProjectCommandId);
            OpenProject.Bitmap = Resource.Open;
            OpenProject.Caption = Resource.OpenProjectCaption;
            OpenProject.Description = Resource.OpenProjectDescription;
            openProjectBinding = new FrameCommandBinding(OpenProject);
            openProjectBinding.UpdateCommandState += OpenProjectOnUpdateCommandState;
            openProjectBinding.Executed += OpenProjectOnExecuted;
            Site.Commands.Add(openProjectBinding);

            // This binding is kept only in a local variable, so SiteRemoveUserInterface does not
            // unhook its handlers. It is added to Site.Commands before its handlers are attached.
            var activateControlBarCommand = new FrameCommandBinding(ActivateCommandId);
            Site.Commands.Add(activateControlBarCommand);
            activateControlBarCommand.Executed += ActivateControlBarOnExecuted;
            activateControlBarCommand.UpdateCommandState += ActivateControlBarOnUpdateCommandState;
            projectDocumentType = e.CreateDocumentType(ProjectDocumentId);
            // The create, close, print, save and save-as flags are all false, so this type is set
            // up only for opening .cdp files through the filter below, and those files are passed
            // to OnOpeningDocumentFile.
            projectDocumentType.CanBeCreated = false;
            projectDocumentType.CanBeClosed = false;
            projectDocumentType.CanBePrinted = false;
            projectDocumentType.Icon = Resource.ProjectExperiment;
            projectDocumentType.CanBeSaved = false;
            projectDocumentType.CanBeSavedAs = false;
            projectDocumentType.FileExtensions = new[] {".cdp"};
            projectDocumentType.FileFilter = "Projects (*.cdp)";
            projectDocumentType.OpeningDocumentFile += OnOpeningDocumentFile;

            // If the implementation lacks IDSComponentSupport, neither registration happens. Both
            // checks test the same value, so either both registrations run or neither does. This
            // object is registered under Name for drag-drop and as a component.
            IDSComponentSupport componentSupport = projectManager6Implementation as IDSComponentSupport;
            if (componentSupport != null)
            {
                componentSupport.AddDragDropSupport(Name, this);
            }
            if (componentSupport != null)
            {
                componentSupport.AddComponent(Name, this);
            }
        }

        private void ActivateControlBarOnUpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
            // Enables the command whenever the sender is a FrameCommandBinding. For any other
            // sender, e is left as it was.
            var command = sender as FrameCommandBinding;
            if (command != null)
            {
                e.IsEnabled = true;
            }
        }

        private void ActivateControlBarOnExecuted(object sender, EventArgs e)
        {
            // Activation is ignored unless the sender is a FrameCommandBinding.
            var command = sender as FrameCommandBinding;
            if (command != null)
            {
                    ActivateControlBar();
            }
        }

        private void OnOpeningDocumentFile(object sender, OpeningDocumentFileEventArgs e)
        {
            // A null file name skips loading entirely but still reaches the cancel below.
            if (e.FileName != null)
            {
                e.AddToRecentFiles = true;

                // Loads with a null experiment argument. Success is judged afterwards:
                // AddToRecentFiles stays true only when GetActiveProject returns a non-null
                // project.
                projectManager6Implementation.LoadExperimentFromURI(e.FileName, null);

                if (projectManager6Implementation.GetActiveProject() == null)
                {
                    e.AddToRecentFiles = false;
                }
            }
            // Cancel is set in every case, including a null file name, after this handler has done
            // its own loading.
            e.Cancel = true;

        }

        private void SaveProjectOnExecuted(object sender, EventArgs e)
        {
            // Like the three handlers that follow, this forwards to the implementation's
            // interactive method with no null check, so a command executed after SiteDisconnect
            // throws NullReferenceException.
            projectManager6Implementation.SaveProjectInteractive();
        }

        private void NewProjectOnExecuted(object sender, EventArgs e)
        {
            projectManager6Implementation.NewProjectAndExperimentInteractive();
        }

        private void OpenProjectOnExecuted(object sender, EventArgs e)
        {
            projectManager6Implementation.LoadProjectAndExperimentInteractive();
        }

        private void CloseProjectOnExecuted(object sender, EventArgs e)
        {
            projectManager6Implementation.CloseProjectInteractive();
        }

        /// <summary>
        /// New and open are always enabled, whether or not a project is loaded.
        /// </summary>
        private void NewProjectOnUpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
            e.IsEnabled = true;
        }

        private void OpenProjectOnUpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
            e.IsEnabled = true;
        }

        private void CloseProjectOnUpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
            // Only a return value of 1 enables the command; 0 or any other value disables it. Both
            // the close and the save bindings use this handler.
            e.IsEnabled = projectManager6Implementation.CanExecuteSaveProject() == 1;
        }

        /// <summary>
        /// Undoes the GUI elements and command bindings from SiteCreateUserInterface. The bindings
        /// are unhooked and dropped here but not removed from Site.Commands, and the activate
        /// binding and the document type handler are left as they are.
        /// </summary>
        internal void SiteRemoveUserInterface(object sender, EventArgs e)
        {
            if (projectExperiment != null)
            {
                projectExperiment.RemoveGuiElements();
            }

            // The save binding's state handler is removed under the close handler's name, because
            // that is the handler it was given.
            saveProjectBinding.UpdateCommandState -= CloseProjectOnUpdateCommandState;
            saveProjectBinding.Executed -= SaveProjectOnExecuted;
            saveProjectBinding = null;

            closeProjectBinding.UpdateCommandState -= CloseProjectOnUpdateCommandState;
            closeProjectBinding.Executed -= CloseProjectOnExecuted;
            closeProjectBinding = null;

            openProjectBinding.UpdateCommandState -= OpenProjectOnUpdateCommandState;
            openProjectBinding.Executed -= OpenProjectOnExecuted;
            openProjectBinding = null;

            newProjectBinding.UpdateCommandState -= NewProjectOnUpdateCommandState;
            newProjectBinding.Executed -= NewProjectOnExecuted;
            newProjectBinding = null;
        }

        /// <summary>
        /// Returns null for every id, so this object offers no commands through
        /// IFrameCommandManager.
        /// </summary>
        public IFrameCommand GetCommand(int commandId)
        {
            return null;
        }

        /// <summary>
        /// The accessors of these site events are empty. Handlers added to them are discarded, and
        /// this object never raises them.
        /// </summary>
        public event EventHandler ConnectToOtherComponents { add { } remove { } }
        public event EventHandler<CreateUserInterfaceEventArgs> CreateUserInterface { add { } remove { } }
        public event EventHandler FinalizeInitialization { add { } remove { } }
        public event EventHandler StartupCompleted { add { } remove { } }

        /// <summary>
        /// ShowControls and HideControls accept the ids and do nothing with them.
        /// </summary>
        public void ShowControls(int[] commandIds)
        {
        }

        public void HideControls(int[] commandIds)
        {
        }

        public event EventHandler<ShutdownEventArgs> ShutdownRequest { add { } remove { } }
        public event EventHandler<ShutdownEventArgs> StartShutdown { add { } remove { } }
        public event EventHandler<StoppedShutdownEventArgs> StoppedShutdown { add { } remove { } }
        public event EventHandler<EventArgs> RemoveNonPersistentUserInterface { add { } remove { } }
        public event EventHandler RemoveUserInterface { add { } remove { } }
        public event EventHandler RemoveComponentConnections { add { } remove { } }
        public event EventHandler<EventArgs> Disconnect { add { } remove { } }

        /// <summary>
        /// Returns an object which can be used to handle predefined frame commands.
        /// </summary>
        public IPredefinedFrameCommands PredefinedCommands
        {
            get
            {
                return predefinedCommands;
            }
        }

        /// <summary>
        /// The frame command bindings registered with the frame component.
        /// </summary>
        public FrameCommandBindings Commands { get; set; }

        /// <summary>
        /// Gets the application of the frame component.
        /// </summary>
        public IApplication Application
        {
            get
            {
                return application;
            }
        }

        #region IDSProjectExperimentSupport2 Members

        /// <summary>
        /// Forwards without a null check, unlike the guarded methods below that test
        /// projectExperimentSupport first. It therefore needs SetSite to have run and
        /// SiteDisconnect not to have run yet.
        /// </summary>
        public int CanHandleFile(string FileName, IDSNavigatorItem ParentItem)
        {
            return projectExperimentSupport.CanHandleFile(FileName, ParentItem);
        }

        public int InsertItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem, int Flags)
        {
            return projectExperimentSupport.InsertItem(Item, ParentItem, Flags);
        }

        public int RemoveItem(IDSNavigatorItem Item)
        {
            return projectExperimentSupport.RemoveItem(Item);
        }

        public void ReloadItemData(IDSNavigatorItem Item)
        {
            // Does nothing when the support view is null.
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.ReloadItemData(Item);
            }
        }

        public void ProvideCommands(IDSNavigatorItem Item, out IStrings Commands, out ILongs IDs, out ILongs Keys, out int Default)
        {
            // The out parameters are preset so callers get null lists and a default of 0 when
            // there is no support view. Otherwise the implementation overwrites all four.
            Commands = null;
            IDs = null;
            Keys = null;
            Default = 0;

            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.ProvideCommands(Item, out Commands, out IDs, out Keys, out Default);
            }
        }

        public void Command(IDSNavigatorItem Item, int CommandID)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.Command(Item, CommandID);
            }
        }

        /// <summary>
        /// Unguarded forward: it throws NullReferenceException when the support view is null.
        /// </summary>
        public IStrings QueryImplicitlyDependentFiles(IDSNavigatorItem Item)
        {
            return projectExperimentSupport.QueryImplicitlyDependentFiles(Item);
        }

        public void SaveItemData(IDSNavigatorItem Item)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.SaveItemData(Item);
            }
        }

        public int ReleaseFileForExternalUse(string FileName)
        {
            return projectExperimentSupport.ReleaseFileForExternalUse(FileName);
        }

        public void SaveExperimentInformation(IDSSerialize Stream)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.SaveExperimentInformation(Stream);
            }
        }

        public void ReadExperimentInformation(IDSSerialize Stream)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.ReadExperimentInformation(Stream);
            }
        }

        public void SaveProjectInformation(IDSSerialize Stream)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.SaveProjectInformation(Stream);
            }
        }

        public void ReadProjectInformation(IDSSerialize Stream)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.ReadProjectInformation(Stream);
            }
        }

        public void GetReportContentProviders(out IStrings DisplayNames, out IStrings Settings)
        {
            // Preset so that both lists are null when there is no support view.
            DisplayNames = null;
            Settings = null;

            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.GetReportContentProviders(out DisplayNames, out Settings);
            }
        }

        public string EditReportSettings(string DisplayName)
        {
            // The null-conditional call returns null when the support view is null.
            return projectExperimentSupport?.EditReportSettings(DisplayName);
        }

        public void CreateReport(string DisplayName, IDSReportCollector ReportStream)
        {
            if (projectExperimentSupport != null)
            {
                projectExperimentSupport.CreateReport(DisplayName, ReportStream);
            }
        }

        #endregion

        #region IDSProjectExperimentSupport3 Members

        /// <summary>
        /// Unguarded forward. The out parameters are set only by the implementation.
        /// </summary>
        public void ProvideWizardPages(WizardType Purpose, out IUnknowns PPGObjects, out ILongs Priorities)
        {
            projectExperimentSupport.ProvideWizardPages(Purpose, out PPGObjects, out Priorities);
        }

        #endregion

        #region IDSProjectExperimentSupport Members

        public void ProvideCommandsMultipleItems(IUnknowns Items, out IStrings Commands, out ILongs IDs, out ILongs Keys, out int Default)
        {
            // The multiple-item methods forward without null checks.
            projectExperimentSupport.ProvideCommandsMultipleItems(Items, out Commands, out IDs, out Keys, out Default);
        }

        public void CommandMultipleItems(IUnknowns Items, int CommandID)
        {
            projectExperimentSupport.CommandMultipleItems(Items, CommandID);
        }

        #endregion

        #region IDSNavigatorItemDragDropSupport Members

        /// <summary>
        /// This method determines if a given item is registered as native drag and drop item.
        /// </summary>
        /// <param name="dragSource">The item which may be dragged within the navigator.</param>
        /// <returns>If item is registered as native drag and drop item, then 1 else 0.</returns>
        public int CanDragItem(IDSNavigatorItem dragSource)
        {
            // The COM item is cast to IDSNavigatorItem6 to read UniqueID, and the item with that
            // id is looked up in the control's navigator tree. An argument that is not
            // IDSNavigatorItem6 throws InvalidCastException, and a null lookup result makes the
            // overload return false. The bool result becomes 1 for true and 0 for false.
            var sourceItem = projectExperimentControl.NavigatorTree.Project.FindItemById(((IDSNavigatorItem6)dragSource).UniqueID);
            return CanDragItem(sourceItem) ? 1 : 0;
        }

        /// <summary>
        /// This method determines if a given source item can be dropped onto a given target item.
        /// </summary>
        /// <param name="dragSource">The item which has to be dropped.</param>
        /// <param name="dropTarget">The item, where the source item should be dropped.</param>
        public int CanDropItem(IDSNavigatorItem dragSource, IDSNavigatorItem dropTarget)
        {
            // Both items are resolved by unique id in the same way, and the decision is made by
            // the static NavigatorRootItemModel.CanDropItem through the overload below.
            var sourceItem = projectExperimentControl.NavigatorTree.Project.FindItemById(((IDSNavigatorItem6)dragSource).UniqueID);
            var targetItem = projectExperimentControl.NavigatorTree.Project.FindItemById(((IDSNavigatorItem6)dropTarget).UniqueID);
            return CanDropItem(sourceItem, targetItem) ? 1 : 0;
        }

        /// <summary>
        /// This method handles the event when a drag and drop operation was performed and ended up in the drop event.
        /// </summary>
        /// <param name="DragSource">The item which should be dropped.</param>
        /// <param name="DropTarget">The item, where the source item was dragged to.</param>
        /// <param name="Action">The requested operation.</param>
        public void ItemDropped(IDSNavigatorItem DragSource, IDSNavigatorItem DropTarget, int Action)
        {
            // Unlike the drag and drop checks above, the drop itself and its context menu are
            // handled by the implementation's drag-drop view, with no null check.
            dragDropSupport.ItemDropped(DragSource, DropTarget, Action);
        }

        /// <summary>
        /// This method provides the context menu for drag and drop operations.
        /// </summary>
        /// <param name="DragSource">The item which should be dropped.</param>
        /// <param name="DropTarget">The item, where the source item was dragged to.</param>
        /// <param name="IDs">The corresponding command IDs to the coresponding menu item texts</param>
        /// <param name="Default">The default menu item.</param>
        public void ProvideDropContextMenu(IDSNavigatorItem DragSource, IDSNavigatorItem DropTarget, out IStrings commands, out ILongs IDs, out int Default)
        {
            // Preset and then overwritten by the forwarded call.
            commands = null;
            IDs = null;
            Default = 0;
            dragDropSupport.ProvideDropContextMenu(DragSource, DropTarget, out commands, out IDs, out Default);
        }

        #endregion

        #region IDSProjectManager2 Members

        public int AddOverlayIcons(object ImageListHandle)
        {
            // The remaining manager members forward to projectManager6Implementation, some
            // directly and some through an older interface cast. Only the members with an explicit
            // null check survive a call made after SiteDisconnect.
            return projectManager6Implementation.AddOverlayIcons(ImageListHandle);
        }

        public int CreateAndDisplayWizard(WizardType Purpose)
        {
            return projectManager6Implementation.CreateAndDisplayWizard(Purpose);
        }

        public void DisplayPropertyFrameModal(object parentHwnd)
        {
            projectManager6Implementation.DisplayPropertyFrameModal(parentHwnd);
        }

        #endregion

        #region IDSPEProperties2 Members

        public void ActivateControlBar()
        {
            // Activates through the control's window site rather than through the implementation,
            // so it needs the control from SetSite but not the implementation.
            projectExperimentControl.WindowSite.Activate();
        }

        public void HideControlBar()
        {
            // Does nothing when there is no implementation, for example after SiteDisconnect.
            if (projectManager6Implementation != null)
            {
                projectManager6Implementation.HideControlBar();
            }
        }

        public void UpdateRecentList(string root, IDSProject project, IDSNavigatorItem item, string modfiedTimestamp, string openedTimestamp)
        {
            if (projectManager6Implementation != null)
            {
                projectManager6Implementation.UpdateRecentList(root, project, item, modfiedTimestamp, openedTimestamp);
            }
        }

        public void LoadRecentProjectWithActiveItem(int Index)
        {
            projectManager6Implementation.LoadRecentProjectWithActiveItem(Index);
        }

        public void LoadProjectAndActivateItem(string root, string projectName, string itemName, int itemType)
        {
            projectManager6Implementation.LoadProjectAndActivateItem(root, projectName, itemName, itemType);
        }

        public IStrings RecentExperiments
        {
            get
            {
                // Returns null instead of throwing when there is no implementation.
                return projectManager6Implementation != null ? projectManager6Implementation.RecentExperiments : null;
            }
        }

        public int RecentExperimentListSize
        {
            get
            {
                // Read and written through the IDSProjectManager5 view of the implementation.
                return ((IDSProjectManager5)projectManager6Implementation).RecentExperimentListSize;
            }

            set
            {
                ((IDSProjectManager5)projectManager6Implementation).RecentExperimentListSize = value;
            }
        }

        public int IsVisible
        {
            get
            {
                return projectManager6Implementation.IsVisible;
            }
        }

        public IStrings RecentExperimentsOpenDates
        {
            get
            {
                return projectManager6Implementation.RecentExperimentsOpenDates;
            }
        }

        #endregion

        #region IDSPEProperties3 Members

        public IStrings RecentExperimentsSavedDates
        {
            get
            {
                return ((IDSProjectManager5)projectManager6Implementation).RecentExperimentsSavedDates;
            }
        }

        #endregion

        #region IDSPEProperties4 Members

        public IStrings RecentExperimentsVersions
        {
            get
            {
                return ((IDSProjectManager5)projectManager6Implementation).RecentExperimentsVersions;
            }
        }

        #endregion

        #region IDSProjectManager5 Members

        public Projects GetAllProjects(string Root)
        {
            return ((IDSProjectManager5)projectManager6Implementation).GetAllProjects(Root);
        }

        public void AddItemInfoElement(string ElementName, string InfoTemplate)
        {
            ((IDSProjectManager5)projectManager6Implementation).AddItemInfoElement(ElementName, InfoTemplate);
        }

        public string GetNameFromBackupProject(string ArchivePathName)
        {
            return ((IDSProjectManager5)projectManager6Implementation).GetNameFromBackupProject(ArchivePathName);
        }

        #endregion

        #region IDSProjectManager5 Members

        public void LoadProjectAndExperimentInteractive()
        {
            projectManager6Implementation.LoadProjectAndExperimentInteractive();
        }

        /// <summary>
        /// Callers holding an IDSProjectManager5 reference reach this explicit implementation,
        /// which calls through the IDSProjectManager5 view. Other references reach the public
        /// method above, which calls through IDSProjectManager6. Both land in the same
        /// implementation object.
        /// </summary>
        void IDSProjectManager5.LoadProjectAndExperimentInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).LoadProjectAndExperimentInteractive();
        }

        public void LoadProjectAndExperimentFromBackupInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).LoadProjectAndExperimentFromBackupInteractive();
        }

        public void ManageProjectsInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).ManageProjectsInteractive();
        }

        public void ImportExperimentInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).ImportExperimentInteractive();
        }

        public void NewProjectAndExperimentInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).NewProjectAndExperimentInteractive();
        }

        public void NewExperimentInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).NewExperimentInteractive();
        }

        public void SaveProjectInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).SaveProjectInteractive();
        }

        public void SaveProjectAsInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).SaveProjectAsInteractive();
        }

        public void CloseProjectInteractive()
        {
            // Called directly on the IDSProjectManager6 field, as the close command's Executed
            // handler also does.
            projectManager6Implementation.CloseProjectInteractive();
        }

        public void BackupProjectInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).BackupProjectInteractive();
        }

        public void ExportExperimentInteractive()
        {
            ((IDSProjectManager5)projectManager6Implementation).ExportExperimentInteractive();
        }

        /// <summary>
        /// Each CanExecute member returns the implementation's int unchanged. The local command
        /// state handler treats only 1 as enabled.
        /// </summary>
        public int CanExecuteLoadProjectAndExperiment()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteLoadProjectAndExperiment();
        }

        public int CanExecuteLoadProjectAndExperimentFromBackup()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteLoadProjectAndExperimentFromBackup();
        }

        public int CanExecuteManageProjects()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteManageProjects();
        }

        public int CanExecuteImportExperiment()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteImportExperiment();
        }

        public int CanExecuteNewProjectAndExperiment()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteNewProjectAndExperiment();
        }

        public int CanExecuteNewExperiment()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteNewExperiment();
        }

        public int CanExecuteSaveProject()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteSaveProject();
        }

        public int CanExecuteSaveProjectAs()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteSaveProjectAs();
        }

        public int CanExecuteBackupProject()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteBackupProject();
        }

        public int CanExecuteExportExperiment()
        {
            return ((IDSProjectManager5)projectManager6Implementation).CanExecuteExportExperiment();
        }

        public void LoadRecentExperiment(int Index)
        {
            ((IDSProjectManager5)projectManager6Implementation).LoadRecentExperiment(Index);
        }

        public void ClearRecentExperimentList()
        {
            ((IDSProjectManager5)projectManager6Implementation).ClearRecentExperimentList();
        }

        public void RemoveFromRecentExperimentList(int Index)
        {
            ((IDSProjectManager5)projectManager6Implementation).RemoveFromRecentExperimentList(Index);
        }

        public void DisplayPropertyFrame()
        {
            ((IDSProjectManager5)projectManager6Implementation).DisplayPropertyFrame();
        }

        /// <summary>
        /// The document-opening handler calls the implementation's LoadExperimentFromURI directly,
        /// not through this member.
        /// </summary>
        public void LoadExperimentFromURI(string Uri, string Experiment)
        {
            ((IDSProjectManager5)projectManager6Implementation).LoadExperimentFromURI(Uri, Experiment);
        }

        #endregion

        #region IDSProjectManager Members

        public int AddOverlayIcon(object IconHandle)
        {
            // Called directly on the IDSProjectManager6 field without a cast.
            return projectManager6Implementation.AddOverlayIcon(IconHandle);
        }

        #endregion

        #region IDSProjectManager4 Members

        /// <summary>
        /// The subset and data-version members go through the IDSProjectManager4 view.
        /// </summary>
        public void ExportSubset(IDSNavigatorItem RootItem, NavigatorItems SelectionList, string FileExtension)
        {
            ((IDSProjectManager4)projectManager6Implementation).ExportSubset(RootItem, SelectionList, FileExtension);
        }

        public void ImportSubset(IDSNavigatorItem RootItem, IDSNavigatorItem PreferredTargetItem, string FileExtension)
        {
            ((IDSProjectManager4)projectManager6Implementation).ImportSubset(RootItem, PreferredTargetItem, FileExtension);
        }

        public void SetRequiredProjectDataVersion(string ComponentName, int RequiredVersion, DataVersionRequirementStrength RequirementStrength)
        {
            ((IDSProjectManager4)projectManager6Implementation).SetRequiredProjectDataVersion(ComponentName, RequiredVersion, RequirementStrength);
        }

        public void SetRequiredExperimentDataVersion(string ComponentName, int RequiredVersion, DataVersionRequirementStrength RequirementStrength)
        {
            ((IDSProjectManager4)projectManager6Implementation).SetRequiredExperimentDataVersion(ComponentName, RequiredVersion, RequirementStrength);
        }

        #endregion

        #region IDSProjectManager3 Members

        /// <summary>
        /// The project creation, copy, rename and removal members go through the IDSProjectManager3
        /// view and return whatever it returns.
        /// </summary>
        public IDSProject CreateProject(string Root, string ProjectName)
        {
            return ((IDSProjectManager3)projectManager6Implementation).CreateProject(Root, ProjectName);
        }

        public IDSProject LoadBackupProject(string ArchivePathName, string Root)
        {
            return ((IDSProjectManager3)projectManager6Implementation).LoadBackupProject(ArchivePathName, Root);
        }

        public void RemoveProject(string Root, string ProjectName)
        {
            ((IDSProjectManager3)projectManager6Implementation).RemoveProject(Root, ProjectName);
        }

        public IDSProject CopyProject(string ProjectToCopy, string NewProjectName)
        {
            return ((IDSProjectManager3)projectManager6Implementation).CopyProject(ProjectToCopy, NewProjectName);
        }

        public void RenameProject(string ProjectToRename, string NewProjectName)
        {
            ((IDSProjectManager3)projectManager6Implementation).RenameProject(ProjectToRename, NewProjectName);
        }

        public void SetDefaultIcon(int ItemType, int Flags, int FlagMask, int Icon)
        {
            ((IDSProjectManager3)projectManager6Implementation).SetDefaultIcon(ItemType, Flags, FlagMask, Icon);
        }

        public void LockGuiUpdates(int Lock)
        {
            ((IDSProjectManager3)projectManager6Implementation).LockGuiUpdates(Lock);
        }

        #endregion

        #region IDSProjectManager2 Members

        public IStrings EnumProjects(string Root)
        {
            return ((IDSProjectManager2)projectManager6Implementation).EnumProjects(Root);
        }

        public IStrings EnumExperiments(string Root)
        {
            return ((IDSProjectManager2)projectManager6Implementation).EnumExperiments(Root);
        }

        public void LoadProjectAndExperiment(string Project, string Experiment, string Root)
        {
            ((IDSProjectManager2)projectManager6Implementation).LoadProjectAndExperiment(Project, Experiment, Root);
        }

        /// <summary>
        /// Read and written through the IDSProjectManager2 view.
        /// </summary>
        public int QuietMode
        {
            get
            {
                return ((IDSProjectManager2)projectManager6Implementation).QuietMode;
            }

            set
            {
                ((IDSProjectManager2)projectManager6Implementation).QuietMode = value;
            }
        }

        public IDSProject GetActiveProject()
        {
            // Also used by OnOpeningDocumentFile, which calls the implementation directly to
            // decide whether the opened file goes into the recent list.
            return ((IDSProjectManager2)projectManager6Implementation).GetActiveProject();
        }

        #endregion

        #region IDSProjectManager Members

        /// <summary>
        /// The base manager members go through the IDSProjectManager view and return its values
        /// unchanged.
        /// </summary>
        public int IsLoading()
        {
            return ((IDSProjectManager)projectManager6Implementation).IsLoading();
        }

        public int AddIcon(object IconHandle)
        {
            return ((IDSProjectManager)projectManager6Implementation).AddIcon(IconHandle);
        }

        public int AddIcons(object ImageListHandle)
        {
            return ((IDSProjectManager)projectManager6Implementation).AddIcons(ImageListHandle);
        }

        public IDSNavigatorItem NewItem()
        {
            return ((IDSProjectManager)projectManager6Implementation).NewItem();
        }

        public int AddStateIcon(object StateIconHandle)
        {
            return ((IDSProjectManager)projectManager6Implementation).AddStateIcon(StateIconHandle);
        }

        public int AddStateIcons(object StateImageListHandle)
        {
            return ((IDSProjectManager)projectManager6Implementation).AddStateIcons(StateImageListHandle);
        }

        public void RefreshViews()
        {
            ((IDSProjectManager)projectManager6Implementation).RefreshViews();
        }
        #endregion

        #region IConnectionPointContainer Members

        public void EnumConnectionPoints(out IEnumConnectionPoints connectionPonts)
        {
            // Connection points come from the implementation's container, so event sinks found
            // through this object are advised on the implementation's connection points. There is
            // no null check, so this needs SetSite to have run.
            connectionPointContainer.EnumConnectionPoints(out connectionPonts);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            connectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
        }

        #endregion

        #region IDSProjectExperimentSupport4 Members

        public int UpdateItem(IDSNavigatorItem Item)
        {
            // Unguarded forward through the support view.
            return projectExperimentSupport.UpdateItem(Item);
        }

        #endregion

        #region IDSProjectExperimentSupport5 Members

        public ArtifactHandlingType AddArtifacts(IDSNavigatorItem Item)
        {
            return projectExperimentSupport.AddArtifacts(Item);
        }

        public MissingFileHandlingType HandleMissingFile(IDSNavigatorItem Item)
        {
            return projectExperimentSupport.HandleMissingFile(Item);
        }

        #endregion

        #region IDSProjectExperimentSupport6 Members

        public void ActivateItemByName(string ItemName)
        {
            projectExperimentSupport.ActivateItemByName(ItemName);
        }

        public string[] GetOpenDocumentKeys()
        {
            return projectExperimentSupport.GetOpenDocumentKeys();
        }

        #endregion

        #region IDSPEProperties5 Members

        public int SplitterPosition
        {
            // This property and the members below it use projectExperimentProperties, which is set
            // only in SiteConnectToOtherComponents and cleared in SiteDisconnect.
            get { return projectExperimentProperties.SplitterPosition; }
            set { projectExperimentProperties.SplitterPosition = value; }
        }

        public SplitterOrientation SplitterOrientation
        {
            get { return projectExperimentProperties.SplitterOrientation; }
            set { projectExperimentProperties.SplitterOrientation = value; }
        }

        public int SplitterPositionTarget
        {
            get { return projectExperimentProperties.SplitterPositionTarget; }
            set { projectExperimentProperties.SplitterPositionTarget = value; }
        }

        public void SetTargetSize(int newVal)
        {
            projectExperimentProperties.SetTargetSize(newVal);
        }

        public void SetAutoSaveSettings(int newVal, int lInterval)
        {
            projectExperimentProperties.SetAutoSaveSettings(newVal, lInterval);
        }

        public int GetAutoSaveSettings(out int pVal)
        {
            // Reads through the IDSPEProperties4 view of the same properties object. The int
            // result and the out value come unchanged from it.
            return ((IDSPEProperties4)projectExperimentProperties).GetAutoSaveSettings(out pVal);
        }

        #endregion

        #region IDSPEProperties4 Members

        public int UseProjectFilter
        {
            // Read and written through the IDSPEProperties4 view.
            get { return ((IDSPEProperties4)projectExperimentProperties).UseProjectFilter; }
            set { ((IDSPEProperties4)projectExperimentProperties).UseProjectFilter = value; }
        }

        #endregion

        #region IDSPEProperties3 Members

        public int AutoLoadMruExperiment
        {
            // Read and written through the IDSPEProperties3 view.
            get { return ((IDSPEProperties3)projectExperimentProperties).AutoLoadMruExperiment; }
            set { ((IDSPEProperties3)projectExperimentProperties).AutoLoadMruExperiment = value; }
        }
        #endregion

        #region IDSPEProperties2 Members

        public IStrings ProjectRootDirs
        {
            // Read and written through the IDSPEProperties2 view.
            get { return ((IDSPEProperties2)projectExperimentProperties).ProjectRootDirs; }
            set { ((IDSPEProperties2)projectExperimentProperties).ProjectRootDirs = value; }
        }
        #endregion

        public bool CanDropItem(INavigatorItemBase dragSource, INavigatorItemBase dropTarget)
        {
            // The drop rule is decided entirely by the static NavigatorRootItemModel method. The
            // COM overload above reaches it after resolving both items by id.
            return NavigatorRootItemModel.CanDropItem(dragSource, dropTarget);
        }

        public bool CanDragItem(INavigatorItemBase dragSourceItem)
        {
            // An item can be dragged only if it is non-null, the ResortFolders feature is enabled,
            // it is active or is a directory, and it is not a project. Example: an inactive
            // directory with the feature on gives true; an active project gives false; any item
            // with the feature off gives false.
            bool isDragable = (dragSourceItem != null) &&
                (FeatureManager.IsFeatureEnabled("ProjectExperiment.ResortFolders")) &&
                    ((dragSourceItem.IsActive) || (dragSourceItem.Type == ItemType.Directory))
                    && (dragSourceItem.Type != ItemType.Project);
            return isDragable;
        }

        public void AddComponent(string componentName, IDSProjectExperimentSupport projectExperimentSupport)
        {
            // Ignored when the implementation does not provide IDSComponentSupport.
            // SiteCreateUserInterface uses the same path to register this object under Name.
            IDSComponentSupport componentSupport = projectManager6Implementation as IDSComponentSupport;
            if (componentSupport != null)
            {
                componentSupport.AddComponent(componentName, projectExperimentSupport);
            }
        }

        public void AddDragDropSupport(string componentName, IDSNavigatorItemDragDropSupport dragDropSupport)
        {
            // Ignored when the implementation does not provide IDSComponentSupport.
            IDSComponentSupport componentSupport = projectManager6Implementation as IDSComponentSupport;
            if (componentSupport != null)
            {
                componentSupport.AddDragDropSupport(componentName, dragDropSupport);
            }
        }

        public void SetConverterMessage(string messageExtension)
        {
            // Ignored when the implementation does not provide IDSComponentSupport. Otherwise the
            // message extension is passed on unchanged.
            IDSComponentSupport componentSupport = projectManager6Implementation as IDSComponentSupport;
            if (componentSupport != null)
            {
                componentSupport.SetConverterMessage(messageExtension);
            }
        }
    }   
}
