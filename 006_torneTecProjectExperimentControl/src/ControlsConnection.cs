/*
 * Links a navigator tree view and its view model to a NavigatorTreeModel whose project data source
 * is filled either from one root item or from a flat item list. The constructor picks the tree,
 * wires the callback, seeds the view model with the data source's children and subscribes to
 * ProjectLoaded so later loads reach the tree. SetCallback hands one callback to both model and
 * view model. RemoveConnections tears this down: it clears filtered-view selection and check
 * flags, unsubscribes, drops the callback and disposes the data source.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentControls.Model;
using torneTec.ProjectExperimentControls.ViewModel;
using torneTec.ProjectExperimentControls.ViewModel.NavigatorTree;
using torneTec.ProjectExperimentInternalLib5;
using IDSPlatformNavigatorItem = torneTec.ProjectExperimentInternalLib5.IDSNavigatorItem;
using IPlatformNavigatorItems = torneTec.ProjectExperimentInternalLib5.IDSNavigatorItems;

namespace torneTec.ProjectExperimentControls
{
    public class ControlsConnection
    {
        private readonly NavigatorTree navigatorTree;
        private readonly NavigatorTreeModel navigatorTreeModel;
        private INavigatorTreeCallback callback;

        public ControlsConnection(bool isHosted = false)
        {
            // A hosted connection gets its own tree; otherwise it shares the tree held by the
            // ProjectExperimentControl singleton.
            navigatorTree = isHosted ? new NavigatorTree() : ProjectExperimentControl.Instance.NavigatorTree;
            navigatorTreeModel = new NavigatorTreeModel();
            if (!isHosted)
            {
                // Runs after navigatorTreeModel is assigned, since SetCallback passes the callback
                // through NavigatorTreeModel and ViewModel.
                SetCallback(ProjectExperimentControl.Instance.GetCallback());
            }

            navigatorTree.ViewModel.InitializeCollection(NavigatorTreeModel.ProjectDatasource.Children);
            NavigatorTreeModel.ProjectDatasource.ProjectLoaded += ProjectDatasourceOnProjectLoaded;
        }

        public NavigatorTreeModel NavigatorTreeModel => navigatorTreeModel;

        public ProjectsViewModel ViewModel => navigatorTree.ViewModel;

        public IntPtr SetParent(IntPtr parentHandle)
        {
            return navigatorTree.SetParent(parentHandle);
        }

        public void SetItems(IDSPlatformNavigatorItem itemRoot)
        {
            NavigatorTreeModel.ProjectDatasource.LoadFromRootItem(itemRoot);
            navigatorTree.Project = NavigatorTreeModel.ProjectDatasource.CurrentProject;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Checks are done in called methods.")]
        public void SetItems(IPlatformNavigatorItems items)
        {
            NavigatorTreeModel.ProjectDatasource.LoadFromList(items);
            ViewModel.IsFiltered = true;
            // IsFilteredViewOpen is static, so this flag is shared by every ProjectsViewModel, and
            // RemoveConnections reads it to decide whether filtered-view cleanup is needed.
            ProjectsViewModel.IsFilteredViewOpen = true;
            // Loading a list starts the filtered view with nothing selected.
            ViewModel.SelectedItem = null;
            ViewModel.MultiSelectionList.Clear();
        }

        public void RemoveConnections()
        {
            // Selection and check flags are cleared only when a filtered view is open.
            if (ProjectsViewModel.IsFilteredViewOpen)
            {
                ViewModel.SelectedItem = null;
                foreach (NavigatorItemBaseViewModel navViewModel in ViewModel.MultiSelectionList)
                {
                    if (navViewModel.SourceInterface != null)
                    {
                        navViewModel.SourceInterface.IsMultiSelected = false;
                        navViewModel.SourceInterface.IsItemSelected = false;
                    }
                }

                // Iterates a copied array, so the loop is unaffected if clearing IsItemChecked
                // changes CheckedList.
                foreach (NavigatorItemBaseViewModel viewModel in ViewModel.CheckedList.ToArray())
                {
                    if (viewModel.SourceInterface != null)
                    {
                        viewModel.SourceInterface.IsItemChecked = false;
                        viewModel.SourceInterface.IsMultiSelected = false;
                        viewModel.SourceInterface.IsItemSelected = false;
                    }
                }

                ProjectsViewModel.IsFilteredViewOpen = false;
            }

            NavigatorTreeModel.RemoveConnections();
            // Unsubscribes before the data source is disposed, so the handler no longer updates
            // this tree.
            NavigatorTreeModel.ProjectDatasource.ProjectLoaded -= ProjectDatasourceOnProjectLoaded;
            ViewModel.SetCallback(null);
            NavigatorTreeModel.ProjectDatasource.Dispose();
        }

        public void SetCallback(INavigatorTreeCallback treeCallback)
        {
            callback = treeCallback;
            NavigatorTreeModel.SetCallback(callback);
            ViewModel.SetCallback(callback);
        }

        private void ProjectDatasourceOnProjectLoaded(IProject project)
        {
            navigatorTree.Project = project;
        }
    }
}
