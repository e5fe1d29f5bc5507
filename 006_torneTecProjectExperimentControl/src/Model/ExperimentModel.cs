/*
 * Models one experiment node under a project root in the navigator tree. Its active state combines
 * its own flag with the inherited root activity. Setting it pushes the value to the base class,
 * restyles the item through ActivateItem and passes it down to descendants through
 * RecursiveSetActive. Deserialize caches the parent as RootItemParent before loading. IndexOf and
 * Move then use that cached parent to translate between the project's Experiments list and its
 * full Children list.
 */
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.Model
{
    public class ExperimentModel : NavigatorRootItemModel, IExperiment
    {
        #region public methods
        public override bool IsActive
        {
            get
            {
                // The getter reads true if either the own field or IsActiveRoot is set, so it can
                // stay true right after being set to false.
                return (this.isActive || this.IsActiveRoot);
            }
            set
            {
                // Only a real change updates the base, restyles the item and recurses, so
                // assigning the same value again skips that work.
                if (this.isActive != value)
                {
                    this.isActive = value;
                    base.IsActive = value;
                    this.ActivateItem();
                    this.RecursiveSetActive(value);
                }

                // Runs on every assignment, so any item that reads as active gets expanded even
                // when nothing changed, while inactive items keep their expansion state.
                if (this.IsActive)
                {
                    this.IsItemExpanded = this.IsActive;
                }
            }
        }

        public override bool IsDeletable
        {
            get
            {
                // An active experiment cannot be deleted.
                return (!IsActive);
            }
        }
        #endregion

        #region public members

        public override void Deserialize(IDSNavigatorItem navigatorItem, bool showHiddenItems)
        {
            // Cached before the base load because IndexOf and Move use it to find the owning
            // project.
            this.RootItemParent = this.Parent as NavigatorRootItemModel;

            base.Deserialize(navigatorItem, showHiddenItems);
        }

        public override int IndexOf()
        {
            // The index is taken from the project's Experiments list when the cached root is a
            // project, otherwise from the parent's children.
            return (this.RootItemParent is IProject project) ? project.Experiments.IndexOf(this) : this.Parent.Children.IndexOf(this);
        }

        public override void Move(int oldIndex, int newIndex, bool notify = false, bool parentHasChanged = false)
        {
            int oldMovingIndex = oldIndex;
            int newMovingIndex = newIndex;

            IProject rootItemParent = (this.RootItemParent as IProject);

            if (rootItemParent != null)
            {
                // The old position is looked up in Children, so the passed oldIndex is only used
                // for the Experiments list.
                oldMovingIndex = rootItemParent.Children.IndexOf(this);
                // Treats experiments as the trailing block of Children. For example, with 5
                // children, 3 of them experiments, newIndex 1 maps to 5 - 3 + 1 = 3.
                newMovingIndex = rootItemParent.Children.Count - rootItemParent.Experiments.Count + newIndex;
            }

            if (oldMovingIndex != newMovingIndex)
            {
                this.Parent.Children.Move(oldMovingIndex, newMovingIndex);
            }

            if (rootItemParent != null && oldIndex != newIndex)
            {
                // The Experiments list is moved with the caller's own indexes so the two lists
                // stay in the same order.
                rootItemParent.Experiments.Move(oldIndex, newIndex);
            }
        }

        #endregion

        /// <summary>
        /// Starts true, so a new instance counts as active until it is assigned otherwise.
        /// </summary>
        private bool isActive = true;

        #region constructor
        public ExperimentModel()
        {
        }

        public override bool ExecuteDefaultCommand()
        {
            // Reports that no default command was executed for an experiment.
            return false;
        }
        #endregion
    }
}
