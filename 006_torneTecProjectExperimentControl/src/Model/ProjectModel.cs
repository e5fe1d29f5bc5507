/*
 * Serves as the root model for a project. It keeps experiment nodes in two collections: Children
 * for the display tree and Experiments, whose order ExperimentModel uses for index translation. It
 * also tracks a single active experiment. Load tears down and rebuilds from the host project item.
 * When hidden items are shown or on reload, it queries the host for experiment and group items and
 * adds each through AddExperimentToProject, which skips duplicates by UniqueId. Host add, remove,
 * rename and activation notices are matched to existing children by UniqueId or EntityId.
 */
using System.Linq;
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.Model
{
    public sealed class ProjectModel : NavigatorRootItemModel, IProject
    {
        #region private members

        private IModelCollection<INavigatorItemBase> experiments;
        private IExperiment activeExperiment;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectModel"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="showHiddenItems">if set to <c>true</c> [show hidden items].</param>
        /// <param name="treeCallback">The tree callback.</param>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        public ProjectModel(IDSNavigatorItem project, bool showHiddenItems, INavigatorTreeCallback treeCallback, bool reload = false)
        {
            // Load starts with Unitialize, which disposes and nulls Experiments; the Experiments
            // getter then recreates the list lazily.
            this.IsActive = true;
            this.Experiments = new ItemCollectionModel(this);
            this.Load(project, showHiddenItems, treeCallback, reload);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectModel"/> class.
        /// </summary>
        public ProjectModel()
        {
        }

        #endregion

        #region public properties

        public IExperiment ActiveExperiment
        {
            get { return this.activeExperiment; }
            // The previous experiment is deactivated and collapsed before the new one is
            // activated. Assigning the current value again collapses it and then reactivates it.
            set
            {
                if (this.activeExperiment != null)
                {
                    this.activeExperiment.IsActive = false;
                    this.activeExperiment.IsItemExpanded = false;
                }

                this.activeExperiment = value;

                if (this.activeExperiment != null)
                {
                    this.activeExperiment.IsActive = true;
                }
            }
        }

        public IModelCollection<INavigatorItemBase> Experiments
        {
            get
            {
                // Recreates the list on demand after Unitialize has set it to null.
                return this.experiments ?? (this.experiments = new ItemCollectionModel(this));
            }
            private set
            {
                this.experiments = value;
            }
        }

        public void RemoveExperiment(IDSExperiment experiment, bool renamed = false)
        {
            if (experiment != null)
            {
                // Matches by EntityId or UniqueId, and the name must also match unless renamed is
                // true. The break removes only the first match and stops enumerating Children
                // after it has been changed.
                foreach (ExperimentModel expChild in this.Children.OfType<ExperimentModel>().Where(item => (item.EntityId == experiment.EntityID || item.UniqueId == experiment.UniqueID) && (renamed || item.Name == experiment.Name)))
                {
                    this.Children.Remove(expChild);
                    this.Experiments.Remove(expChild);

                    // Once the experiment is out of both collections, it is uninitialized and
                    // disposed.
                    expChild.Unitialize();
                    expChild.Dispose();

                    break;
                }
            }
        }

        public void ActivateExperiment(IDSExperiment experiment)
        {
            if (experiment != null)
            {
                // Each match is activated in turn through ActiveExperiment, so the last match ends
                // up active.
                foreach (IExperiment expChild in this.Children.OfType<IExperiment>().Where(item => item.UniqueId == experiment.UniqueID))
                {
                    if (this.ActiveExperiment != null)
                    {
                        this.ActiveExperiment.IsActive = false;
                    }

                    expChild.IsActive = true;
                    this.ActiveExperiment = expChild;
                }
            }
        }

        public void ActivateExperiment(IExperiment experiment)
        {
            if (experiment != null)
            {
                // Changes nothing in the model; it only asks the host project to activate the
                // experiment by display name. This happens only when the host item is an
                // IDSProject2.
                IDSProject2 dsProject = this.NavigatorItemInterface as IDSProject2;
                if (dsProject != null)
                {
                    dsProject.ActivateExperiment(experiment.DisplayName);
                }
            }
        }

        public void DeactivateExperiment(IDSExperiment experiment)
        {
            if (experiment != null)
            {
                foreach (IExperiment expChild in this.Children.OfType<IExperiment>().Where(item => item.UniqueId == experiment.UniqueID))
                {
                    expChild.IsActive = false;
                    // Clearing ActiveExperiment also deactivates and collapses the previously
                    // active experiment through the setter.
                    this.ActiveExperiment = null;
                }
            }
        }

        public void AddExperiment(IDSExperiment experiment)
        {
            if (experiment != null)
            {
                this.AddExperimentToProject(experiment);
            }
        }

        public void RenameExperiment(IDSExperiment experiment)
        {
            if (experiment != null)
            {
                // Matches by EntityId only, so a changed UniqueId does not stop the rename.
                foreach (IExperiment expChild in this.Children.OfType<IExperiment>().Where(item => item.EntityId == experiment.EntityID))
                {
                    expChild.Name = experiment.Name;
                    expChild.DisplayName = experiment.DisplayName;
                    expChild.StoragePath = experiment.StoragePath;
                }
            }
        }

        #endregion

        #region public methods

        public override void ToggleView()
        {
            base.ToggleView();

            // ShowAllItems is the shared flag that ItemCollectionModel reads as
            // NavigatorItemBaseModel.ShowAllItems. The reload passes true so the experiments are
            // queried again.
            ShowAllItems = !ShowAllItems;

            this.Load(this.NavigatorItemInterface, ShowAllItems, this.TreeViewCallback, true);
        }

        public void Load(IDSNavigatorItem project, bool showHiddenItems, INavigatorTreeCallback treeCallback, bool reload = false)
        {
            // The existing tree is torn down before the base Initialize runs and the model is
            // filled again.
            this.Unitialize();
            this.Initialize();

            this.TreeViewCallback = treeCallback;
            // Set before Deserialize so that hidden-item routing during insertion uses the new
            // value.
            ShowAllItems = showHiddenItems;

            // Only an IDSProject is deserialized; any other item still gets the callback and the
            // flag.
            if (project is IDSProject)
            {
                this.Deserialize(project, showHiddenItems);
            }

            if (showHiddenItems | reload)
            {
                // A template item whose Type selects what GetItems returns.
                IDSNavigatorItem itemExp = ProjectManager.NewItem();
                itemExp.Type = (int)ItemType.ItemType_Experiment;

                IDSNavigatorItem6 dSNavigatorItem6 = project as IDSNavigatorItem6;
                if (dSNavigatorItem6 != null)
                {
                    foreach (IDSNavigatorItem exp in (IDSNavigatorItems)dSNavigatorItem6.GetItems(itemExp, 0x60000004, 0))
                    {
                        this.AddExperimentToProject(exp);
                    }

                    IDSNavigatorItem itemExpGroup = ProjectManager.NewItem();
                    itemExpGroup.Type = (int)ItemType.ItemType_Group;
                    // Group items are added through the same path as experiments, so they also
                    // become ExperimentModel nodes.
                    NavigatorItems wrapperList = dSNavigatorItem6.GetItems(itemExpGroup, 0x70000004, 0);
                    foreach (IDSNavigatorItem exp in (IDSNavigatorItems)wrapperList)
                    {
                        this.AddExperimentToProject(exp);
                    }
                }
            }
        }

        public void AddExperimentToProject(IDSNavigatorItem itemExp)
        {
            ExperimentModel exp = new ExperimentModel() { TreeViewCallback = this.TreeViewCallback };
            // Only an IDSExperiment with a nonzero Active counts as active, so group items always
            // start inactive.
            bool hostActive = itemExp is IDSExperiment dsExp && dsExp.Active != 0;
            if (hostActive)
            {
                exp.IsActive = true;
            }
            else
            {
                exp.IsActive = false;
            }
            // The parent is set before Deserialize so the experiment can cache its root parent.
            exp.ParentModelItem = this;
            exp.Deserialize(itemExp, ShowAllItems);

            // An item whose UniqueId is already a child is not added, and the new model is torn
            // down instead.
            if (this.Children.All(item => item.UniqueId != exp.UniqueId))
            {
                this.Children.Add(exp);
                this.Experiments.Add(exp);
                if (hostActive)
                {
                    this.ActiveExperiment = exp;
                }
            }
            else
            {
                exp.Unitialize();
                exp.Dispose();
            }
        }

        public override void Unitialize()
        {
            // Clearing the active experiment first deactivates and collapses it before the
            // experiments are torn down.
            this.ActiveExperiment = null;

            foreach (INavigatorItemBase experiment in this.Experiments)
            {
                experiment.Unitialize();
                ((NavigatorItemBaseModel)experiment).Dispose();
            }
            this.Experiments.Clear();
            this.Experiments.Dispose();
            // Set to null after disposal; the Experiments getter creates a fresh list on next
            // access.
            this.Experiments = null;
            base.Unitialize();
        }

        #endregion
    }
}
