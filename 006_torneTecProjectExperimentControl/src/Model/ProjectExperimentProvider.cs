namespace torneTec.ProjectExperimentControls.Model
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices.ComTypes;
    using torneTec.Common.Types.Utilities;
    using torneTec.Common.FrameComponent;
    using torneTec.ProjectExperimentControls.Interfaces;
    using torneTec.ProjectExperimentControls;
    using torneTec.ProjectExperimentControls.ViewModel;
    using torneTec.ProjectExperimentInternalLib5;
    using torneTec.Visualization.PropertyGrid;
    using torneTec.Common.FeatureManager;

    /// <summary>
    /// Provides access to model's hierarchy of group items and project items.
    /// </summary>
    public class ProjectExperimentProvider : IDisposable,
        IDSProjectManagerEvents5,
        IDSProjectManagerEvents4,
        IDSProjectManagerEvents3,
        IDSProjectManagerEvents2,
        IDSProjectManagerEvents,
        IDSNavigatorViewEvents
    {
        /// <summary>
        /// Name of the application variable that receives the current project's display name.
        /// </summary>
        private static string PROJECT_APP_VAR = "project";
        private static string EXPERIMENT_APP_VAR = "experiment";
        /// <summary>
        /// Published in place of a name when there is no project or no active experiment.
        /// </summary>
        private static string STD_MISSING_INDICATOR = "-";

        /// <summary>
        /// The disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The connection point cookie
        /// </summary>
        private int connectionPointCookie = -1;

        /// <summary>
        /// The connection point cookie view updates
        /// </summary>
        private int connectionPointCookieViewUpdates = -1;

        /// <summary>
        /// The current project
        /// </summary>
        private ProjectModel currentProject;

        /// <summary>
        /// The connection point
        /// </summary>
        private IConnectionPoint connectionPoint = null;

        /// <summary>
        /// The connection point view updates
        /// </summary>
        private IConnectionPoint connectionPointViewUpdates = null;

        /// <summary>
        /// The item added event locked
        /// </summary>
        private bool itemAddedEventLocked;

        /// <summary>
        /// The is filtered view
        /// </summary>
        private bool isFilteredView;

        /// <summary>
        /// The is importing
        /// </summary>
        private bool isImporting;

        /// <summary>
        /// The item root
        /// </summary>
        private IDSNavigatorItem itemRoot;

        /// <summary>
        /// The is in A move operation
        /// </summary>
        private bool isInAMoveOperation;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectExperimentProvider"/> class.
        /// </summary>
        public ProjectExperimentProvider()
        {
            // Children must exist before the subscription below, because the event handlers read
            // and change this collection.
            this.Children = new ObservableCollection<INavigatorItemBase>();
            AdviseAtProjectManagerEvents();

            // No project is loaded yet, so this publishes the missing indicator for the project
            // and, unless the feature switch is on, for the experiment.
            UpdateApplicationVariables();
        }

        /// <summary>
        /// Occurs when [project loaded].
        /// </summary>
        public event ProjectLoadedDelegate ProjectLoaded;

        /// <summary>
        /// Gets the current project.
        /// </summary>
        /// <value>The current project.</value>
        public IProject CurrentProject
        {
            get
            {
                // Same object as InternalProject, seen through its IProject interface.
                return this.InternalProject;
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public ObservableCollection<INavigatorItemBase> Children { get; private set; }

        /// <summary>
        /// Gets or sets the tree view callback.
        /// </summary>
        /// <value>The tree view callback.</value>
        public INavigatorTreeCallback TreeViewCallback { get; set; }

        /// <summary>
        /// Loads the data from a given dsNavigatorItems object.
        /// </summary>
        /// <param name="newItemRoot">A given dsNavigatorItems object used to load the data.</param>
        public void LoadFromRootItem(IDSNavigatorItem newItemRoot)
        {
            // Clears the tree and the property grid selection first, so a null root leaves an
            // empty tree.
            this.RemoveItems();
            this.itemRoot = newItemRoot;

            if (this.itemRoot != null)
            {
                if (this.itemRoot is IDSProject)
                {
                    // Listeners get null before the reload so they drop the old project, and the
                    // reloaded project afterwards.
                    if (this.ProjectLoaded != null)
                    {
                        this.ProjectLoaded(null);
                    }

                    // An existing ProjectModel is reused and reloaded in place rather than
                    // replaced.
                    if (this.InternalProject == null)
                    {
                        this.InternalProject = new ProjectModel();
                    }
                
                    this.InternalProject.Load(newItemRoot, NavigatorItemBaseModel.ShowAllItems, this.TreeViewCallback, true);
                    this.Children.Add(this.CurrentProject);

                    if (this.ProjectLoaded != null)
                    {
                        this.ProjectLoaded(this.CurrentProject);
                    }
                }
                else
                {
                    // A root that is not a project gets a plain model; CurrentProject is left as
                    // it was.
                    NavigatorItemBaseModel model = new NavigatorItemBaseModel();
                    model.Deserialize(this.itemRoot, NavigatorItemBaseModel.ShowAllItems);
                    this.Children.Add(model);
                }
            }
        }

        /// <summary>
        /// Loads from list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadFromList(IDSNavigatorItems items)
        {
            // Once set, this flag is never cleared in this class; ViewUpdated and ItemRemoved
            // behave differently from then on.
            this.isFilteredView = true;

            if (this.InternalProject == null)
            {
                this.InternalProject = new ProjectModel();
            }

            // InternalProject is non-null from here on, so CurrentProject below is too.
            this.InternalProject.RecursiveFilterFromList(items);

            // If the project itself is not in the filter list, its children are promoted to the
            // top level and the project node is dropped.
            if (items.Find(this.CurrentProject.NavigatorItemInterface) < 0)
            {
                foreach (INavigatorItemBase item in this.CurrentProject.Children)
                {
                    NavigatorItemBaseModel itemBase = (NavigatorItemBaseModel)item;
                    // The Contains check keeps repeated filtering from adding the same child
                    // twice.
                    if (!this.Children.Contains(itemBase))
                    {
                        this.Children.Add(itemBase);
                    }
                }

                this.Children.Remove(this.CurrentProject);
            }
        }

        /// <summary>
        /// Removes the connections.
        /// </summary>
        public void RemoveConnections()
        {
            // Unsubscribes first so that no host event arrives while the tree and project are
            // being torn down.
            this.UnadviseFromEvents();
            this.RemoveItems();
            this.DisposeProject();
        }

        /// <summary>
        /// Callback to receive events when experiment is updated.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="reason">The reason.</param>
        public void ExperimentUpdated(IDSExperiment experiment, UpdateReason reason)
        {
            if (this.InternalProject != null)
            {
                switch (reason)
                {
                    // The imported experiment's model is dropped; ProjectUpdated rebuilds the tree
                    // when the copy is reported.
                    case UpdateReason.eURObjectImportCompleted:
                        this.InternalProject.RemoveExperiment(experiment, false);
                        break;

                    case UpdateReason.eURfinished:
                        // Marks an import in progress; the next project eURObjectCopied event
                        // reloads the tree and clears this flag.
                        this.isImporting = true;
                        this.itemAddedEventLocked = false;
                        break;

                    case UpdateReason.eURFileOpened:
                    case UpdateReason.eURObjectRemoved:
                    case UpdateReason.eURObjectSorted:
                    case UpdateReason.eURObjectRenamed:
                        // These structural changes rebuild the whole tree from the project root
                        // instead of patching it.
                        if (this.InternalProject != null && this.InternalProject.NavigatorItemInterface != null)
                        {
                            this.LoadFromRootItem(this.InternalProject.NavigatorItemInterface);
                        }

                        // The removed experiment is deactivated after the reload, on the rebuilt
                        // model.
                        if (reason == UpdateReason.eURObjectRemoved)
                        {
                            this.InternalProject.DeactivateExperiment(experiment);
                        }

                        // Releases the lock taken in ExperimentUpdating, so single item additions
                        // are handled again.
                        this.itemAddedEventLocked = false;
                        break;

                    case UpdateReason.eURObjectAdded:
                        this.itemAddedEventLocked = false;
                        this.InternalProject.ActivateExperiment(experiment);
                        break;
                }
            }

            // Runs for every reason, even without a project, so the published names always match
            // the current state.
            this.UpdateApplicationVariables();
        }

        /// <summary>
        /// Callback to receive events before experiment is updated.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="reason">The reason.</param>
        public void ExperimentUpdating(IDSExperiment experiment, UpdateReason reason)
        {
            // While these operations run, ItemAdded ignores added items; the reload in
            // ExperimentUpdated rebuilds the tree instead.
            if (this.InternalProject != null)
            {
                switch (reason)
                {
                    case UpdateReason.eURFileOpened:
                    case UpdateReason.eURObjectSorted:
                    case UpdateReason.eURfinished:
                    case UpdateReason.eURObjectRenamed:
                        this.itemAddedEventLocked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Callback to receive events when project is updated.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="reason">The reason.</param>
        public void ProjectUpdated(IDSProject project, UpdateReason reason)
        {
            if (reason == UpdateReason.eURObjectRenamed)
            {
                // Only the name, display name and storage path are copied; the rest of the tree is
                // kept.
                RenameItem(this.CurrentProject, project);
            }
            else if (reason == UpdateReason.eURObjectRemoved)
            {
                // Removal and completed import both clear the tree and dispose the model, which
                // also raises ProjectLoaded with null.
                this.RemoveItems();
                this.DisposeProject();
            }
            else if (reason == UpdateReason.eURObjectCopied)
            {
                // A copy is only reloaded when it belongs to an import, that is after an
                // experiment eURfinished event.
                if (this.isImporting)
                {
                    if (this.InternalProject != null && this.InternalProject.NavigatorItemInterface != null)
                    {
                        this.LoadFromRootItem(this.InternalProject.NavigatorItemInterface);
                    }

                    this.isImporting = false;
                }
            }
            else if (reason == UpdateReason.eURObjectAdded || reason == UpdateReason.eURFileOpened)
            {
                // With all items shown the model is built only now; otherwise ProjectUpdating
                // built it, and only the experiments are added here.
                if (NavigatorItemBaseModel.ShowAllItems)
                {
                    this.LoadProject(project);
                }
                else
                {
                    if (project != null)
                    {
                        for (int i = 0; i < project.ExperimentCount; i++)
                        {
                            IDSExperiment experiment = project.GetExperiment(i);

                            if (experiment != null)
                            {
                                // Relies on ProjectUpdating having created InternalProject for
                                // this project.
                                this.InternalProject.AddExperiment(experiment);
                            }
                        }
                    }
                }
            }
            else if (reason == UpdateReason.eURObjectImportCompleted)
            {
                this.RemoveItems();
                this.DisposeProject();
            }

            this.UpdateApplicationVariables();
        }

        /// <summary>
        /// Callback to receive events before project is updated.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="reason">The reason.</param>
        public void ProjectUpdating(IDSProject project, UpdateReason reason)
        {
            // Clears the tree and tells listeners there is no project before the new one arrives.
            if (reason == UpdateReason.eURObjectAdded || reason == UpdateReason.eURFileOpened)
            {
                if (this.ProjectLoaded != null)
                {
                    this.ProjectLoaded(null);
                }

                this.Children.Clear();

                if (!NavigatorItemBaseModel.ShowAllItems)
                {
                    this.LoadProject(project);
                }
            }
        }

        /// <summary>
        /// Callback to receive events when active project is backup.
        /// </summary>
        /// <param name="fullArchivePath">The full archive path.</param>
        public void ActiveProjectBackedUp(string fullArchivePath)
        {
        }

        /// <summary>
        /// Callback to receive events while active project is backing.
        /// </summary>
        /// <param name="fullArchivePath">The full archive path.</param>
        public void ActiveProjectBackingUp(string fullArchivePath)
        {
        }

        /// <summary>
        /// Callback to receive events when experiment action is finished.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="turn">The turn.</param>
        /// <returns>
        /// Returns 0
        /// </returns>
        public int ExperimentActionFinished(IDSExperiment experiment, UpdateReason reason, int turn)
        {
            return 0;
        }

        /// <summary>
        /// Callback to receive events when an item is in focus.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        /// <param name="cookie">The cookie.</param>
        public void GainFocus(NavigatorItems selectedItems, int cookie)
        {
        }

        /// <summary>
        /// Callback to receive events when item is added.
        /// </summary>
        /// <param name="item">The item.</param>
        public void ItemAdded(IDSNavigatorItem item)
        {
            // Additions are ignored while locked, for parentless items, and when no project is
            // loaded.
            if (this.CurrentProject != null && !this.itemAddedEventLocked && item != null && item.Parent != null)
            {
                INavigatorItemBase parent = this.CurrentProject.FindItemById((item.Parent as IDSNavigatorItem6).UniqueID);

                // Items whose parent is not in the model are not shown.
                if (parent != null)
                {
                    // Operations, projects and experiments are added through the project model;
                    // all other types become plain item models.
                    if (item.Type == (int)ItemType.dsNitOPERATION ||
                        item.Type == (int)ItemType.dsNitPROJECT ||
                        item as IDSExperiment != null)
                    {
                        this.InternalProject.AddExperimentToProject(item);
                    }
                    else
                    {
                        NavigatorItemBaseModel model = new NavigatorItemBaseModel() { Type = (ItemType)item.Type, Flags = item.Flags };
                        parent.Children.Add(model);
                        model.Deserialize(item, NavigatorItemBaseModel.ShowAllItems);
                        model.IsActive = true;

                        // A new test environment item is selected and, when its name can be
                        // edited, opened for in-place renaming.
                        if (model.Type == ItemType.dsNitTESTENV_ITEM)
                        {
                            model.Select();
                            model.RecursiveSetActive(model.IsActive);
                            // No renaming when the add is the second half of a move, when the
                            // project manager runs in quiet mode, or when the item already has
                            // children.
                            model.IsInInplaceEditingMode = model.CanEditName && !this.isInAMoveOperation && (NavigatorItemBaseModel.ProjectManager == null || NavigatorItemBaseModel.ProjectManager.QuietMode == 0) && model.Children.Count == 0;
                            // The move marker from ItemRemoved applies to one addition only.
                            this.isInAMoveOperation = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callback to receive events when item is added.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="scopeAddingInto">The scope adding into.</param>
        public void ItemAdding(IDSNavigatorItem item, ItemScope scopeAddingInto)
        {
        }

        /// <summary>
        /// Callback to receive events when item is removed.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="scopeRemovedFrom">The scope removed from.</param>
        /// <param name="fileWillBeDeleted">The file will be deleted.</param>
        public void ItemRemoved(IDSNavigatorItem item, ItemScope scopeRemovedFrom, int fileWillBeDeleted)
        {
            if (item != null && this.CurrentProject != null)
            {
                INavigatorItemBase toRemove;

                // Items removed from an operation are looked up in the active experiment first.
                if (scopeRemovedFrom == ItemScope.dsNiscOPERATION && this.CurrentProject.ActiveExperiment != null)
                {
                    toRemove = this.CurrentProject.ActiveExperiment.FindItemById((item as IDSNavigatorItem6).UniqueID);
                }
                else
                {
                    toRemove = this.CurrentProject.FindItemById((item as IDSNavigatorItem6).UniqueID);
                }

                // In a filtered view the project node may be absent, so the top-level children are
                // searched instead.
                if (toRemove == null && this.isFilteredView)
                {
                    foreach (INavigatorItemBase child in this.Children)
                    {
                        toRemove = child.FindItemById((item as IDSNavigatorItem6).UniqueID);
                        if (toRemove != null)
                        {
                            break;
                        }
                    }
                }

                if (toRemove != null && toRemove.Parent != null)
                {
                    // Remembered so that the matching ItemAdded does not start in-place renaming.
                    this.isInAMoveOperation = toRemove.IsMoving;

                    // A hidden item's logical children also sit in the parent's visible Children
                    // and are taken out of it.
                    if (toRemove.IsHidden)
                    {
                        // remove all items from the hidden list as well to receive a clean child list
                        foreach (NavigatorItemBaseModel child in ((NavigatorItemBaseModel)toRemove).LogicalChildren)
                        {
                            toRemove.Parent.Children.Remove(child);
                        }

                        ((NavigatorItemBaseModel)toRemove).LogicalChildren.Clear();
                    }

                    // A moving item stays in its parent and is not disposed.
                    if (!toRemove.IsMoving)
                    {
                        NavigatorItemBaseModel cast = (NavigatorItemBaseModel)toRemove;
                        NavigatorItemBaseModel castParent = (NavigatorItemBaseModel)toRemove.Parent;

                        // The item is removed from both the logical and the visible list before it
                        // is disposed.
                        if (castParent.LogicalChildren.Contains(cast))
                        {
                            castParent.LogicalChildren.Remove(cast);
                        }

                        toRemove.Parent.Children.Remove(toRemove);
                        (toRemove as IDisposable).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Callback to receive events before item is removed.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="fileWillBeDeleted">The file will be deleted.</param>
        public void ItemRemoving(IDSNavigatorItem item, int fileWillBeDeleted)
        {
        }

        /// <summary>
        /// Callback to receive events when item is updated.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="reason">The reason.</param>
        public void ItemUpdated(IDSNavigatorItem item, UpdateReason reason)
        {
        }

        /// <summary>
        /// Callback to receive events before item is updated.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="reason">The reason.</param>
        public void ItemUpdating(IDSNavigatorItem item, UpdateReason reason)
        {
        }

        /// <summary>
        /// Callback to receive events when item is losing focus.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        /// <param name="cookie">The cookie.</param>
        public void LoseFocus(NavigatorItems selectedItems, int cookie)
        {
        }

        /// <summary>
        /// Callback to receive events when a project action is finished.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="turn">The turn.</param>
        /// <returns>
        /// Returns 0
        /// </returns>
        public int ProjectActionFinished(IDSProject project, UpdateReason reason, int turn)
        {
            return 0;
        }

        /// <summary>
        /// Callback to receive events when project is open from backup.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="fullArchivePath">The full archive path.</param>
        public void ProjectOpenedFromBackup(IDSProject project, string fullArchivePath)
        {
            if (project != null)
            {
                this.InternalProject.ActivateExperiment(project.GetActiveExperiment());
            }
        }

        /// <summary>
        /// Callback to receive events when project is opening from backup.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="fullArchivePath">The full archive path.</param>
        public void ProjectOpeningFromBackup(string projectName, string fullArchivePath)
        {
        }

        /// <summary>
        /// Callback to receive events when project root item is updated.
        /// </summary>
        public void ProjectRootUpdated()
        {
        }

        /// <summary>
        /// Callback to receive events when project root item is going to update.
        /// </summary>
        public void ProjectRootUpdating()
        {
        }

        /// <summary>
        /// Gets the name of the subscriber.
        /// </summary>
        /// <value>The name of the subscriber.</value>
        public string SubscriberName
        {
            get
            {
                // Constant name under which this subscriber is known.
                return "ProjectExperimentControls";
            }
        }

        /// <summary>
        /// Callback to receive events when project view is updated.
        /// </summary>
        public void ViewUpdated()
        {
            // After sorting an item, the project needs to be loaded again
            if (!this.isFilteredView)
            {
                // Restores the project node when the tree was emptied but the project still has
                // children.
                if (this.Children.Count == 0 && this.CurrentProject != null && this.CurrentProject.Children.Count > 0)
                {
                    this.Children.Add(this.CurrentProject);

                    if (this.ProjectLoaded != null)
                    {
                        this.ProjectLoaded(this.CurrentProject);
                    }
                }
            }
        }

        /// <summary>
        /// Callback to receive events when project view is updating.
        /// </summary>
        public void ViewUpdating()
        {
        }

        /// <summary>
        /// Callback to receive events when view is lock.
        /// </summary>
        public void ViewLocked()
        {
        }

        /// <summary>
        /// Forces the update.
        /// </summary>
        internal void ForceUpdate()
        {
            // Does nothing until a project with a navigator item has been loaded.
            if (this.InternalProject != null && this.InternalProject.NavigatorItemInterface != null)
            {
                this.LoadFromRootItem(this.InternalProject.NavigatorItemInterface);
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the internal project.
        /// </summary>
        /// <value>The internal project.</value>
        public ProjectModel InternalProject
        {
            get
            {
                return this.currentProject;
            }

            set
            {
                // Replacing the model here does not dispose the previous one.
                this.currentProject = value;
            }
        }

        /// <summary>
        /// Disposes the project.
        /// </summary>
        public void DisposeProject()
        {
            if (this.currentProject != null)
            {
                // Listeners are told there is no project before the model is torn down.
                if (this.ProjectLoaded != null)
                {
                    this.ProjectLoaded(null);
                }

                // Unitialize runs before Dispose; the field is then nulled so later calls do
                // nothing.
                this.currentProject.Unitialize();
                this.currentProject.Dispose();
                this.currentProject = null;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.DisposeProject();

                    if (this.TreeViewCallback != null)
                    {
                        // Releases the runtime callable wrapper of the callback, which is then
                        // cleared so it is not released twice.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.TreeViewCallback);
                        this.TreeViewCallback = null;
                    }

                    this.RemoveItems();
                    this.Children.Clear();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Activates the project manager events.
        /// </summary>
        private void AdviseAtProjectManagerEvents()
        {
            // If the project manager is not a connection point container, no events are
            // subscribed.
            IDSProjectManager projectManager = ServiceAccess.GetService<IDSProjectManager>();
            IConnectionPointContainer cpc = projectManager as IConnectionPointContainer;
            if (cpc != null)
            {
                // A negative cookie means not subscribed; each connection point is advised at most
                // once.
                if (this.connectionPointCookie < 0)
                {
                    Guid iid = typeof(IDSProjectManagerEvents).GUID;
                    cpc.FindConnectionPoint(ref iid, out this.connectionPoint);
                    if (this.connectionPoint != null)
                    {
                        this.connectionPoint.Advise(this, out this.connectionPointCookie);
                    }
                }

                if (this.connectionPointCookieViewUpdates < 0)
                {
                    Guid iid = typeof(IDSNavigatorViewEvents).GUID;
                    cpc.FindConnectionPoint(ref iid, out this.connectionPointViewUpdates);
                    if (this.connectionPointViewUpdates != null)
                    {
                        this.connectionPointViewUpdates.Advise(this, out this.connectionPointCookieViewUpdates);
                    }
                }
            }
        }

        /// <summary>
        /// Deactivates the project manager events.
        /// </summary>
        private void UnadviseFromEvents()
        {
            if (this.connectionPoint != null)
            {
                // Cookies go back to -1 so that a later advise would subscribe again.
                this.connectionPoint.Unadvise(this.connectionPointCookie);
                this.connectionPointCookie = -1;
                this.connectionPoint = null;
            }

            if (this.connectionPointViewUpdates != null)
            {
                this.connectionPointViewUpdates.Unadvise(this.connectionPointCookieViewUpdates);
                this.connectionPointCookieViewUpdates = -1;
                this.connectionPointViewUpdates = null;
            }
        }

        /// <summary>
        /// Removes the items.
        /// </summary>
        private void RemoveItems()
        {
            // Also clears the property grid so it no longer shows an object from the removed tree.
            this.Children.Clear();
            this.itemRoot = null;
            IXGrid p = torneTec.ProjectExperimentControls.ViewModel.NavigatorItemBaseViewModel.ServiceAccessProvider.GetService<IXGrid>();
            if (p != null)
            {
                p.SetSelectedObject(null, null);
            }
        }

        /// <summary>
        /// Loads the project.
        /// </summary>
        /// <param name="project">The project.</param>
        private void LoadProject(IDSProject project)
        {
            // Always creates a new model, replacing the current one.
            this.InternalProject = new ProjectModel(project, NavigatorItemBaseModel.ShowAllItems, this.TreeViewCallback, false);
        }

        /// <summary>
        /// Publishes the project and active experiment names as application variables.
        /// </summary>
        private void UpdateApplicationVariables()
        {
            // Example: project loaded, no active experiment: project becomes its display name,
            // experiment becomes "-".
            string projectName = STD_MISSING_INDICATOR;
            string activeExperimentName = STD_MISSING_INDICATOR;

            if (this.CurrentProject != null)
            {
                projectName = this.CurrentProject.DisplayName;
                if (this.CurrentProject.ActiveExperiment != null)
                {
                    activeExperimentName = this.CurrentProject.ActiveExperiment.DisplayName;
                }
            }

            IApplicationVariables appVars = ProjectExperimentComponent.ApplicationVariables;
            if (appVars != null)
            {
                appVars.SetValue(PROJECT_APP_VAR, projectName);
                IDSFeatureManager featureMan = ServiceAccess.GetService<IDSFeatureManager>();
                // When this feature is enabled the experiment variable is not written and keeps
                // its previous value.
                if (!featureMan.IsFeatureEnabled("ProjectExperiment.NoExperiments"))
                {
                    appVars.SetValue(EXPERIMENT_APP_VAR, activeExperimentName);
                }
            }
        }

        /// <summary>
        /// Renames the item.
        /// </summary>
        /// <param name="itemToRename">The item to rename.</param>
        /// <param name="renamedNavigatorItem">The renamed navigator item.</param>
        private static void RenameItem(INavigatorItemBase itemToRename, IDSNavigatorItem renamedNavigatorItem)
        {
            // Does nothing when either argument is null.
            if (itemToRename != null && renamedNavigatorItem != null)
            {
                itemToRename.Name = renamedNavigatorItem.Name;
                itemToRename.DisplayName = renamedNavigatorItem.DisplayName;
                itemToRename.StoragePath = renamedNavigatorItem.StoragePath;
            }
        }
    }
}
