using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <summary>A project/experiment of the recent list, at its index in the project manager's list.</summary>
    public class RecentProjectExperiment
    {
        public RecentProjectExperiment(string path, int index, string modified, string lastOpened)
        {
            Path = path;
            Index = index;
            Modified = modified;
            LastOpened = lastOpened;
        }

        public string Path { get; private set; }
        public int Index { get; private set; }
        public string Modified { get; private set; }
        public string LastOpened { get; private set; }
        public string ProjectName { get { return System.IO.Path.GetFileNameWithoutExtension(Path); } }
        public string ApplicationName { get { return string.Empty; } }
    }

    public class RecentProjectExperimentCollection : ObservableCollection<RecentProjectExperiment>
    {
    }

    /// <summary>A file of the frame's recent file list.</summary>
    public class RecentFile
    {
        public RecentFile(string path, int index)
        {
            Path = path;
            Index = index;
        }

        public string Path { get; private set; }
        public int Index { get; private set; }
        public string Name { get { return System.IO.Path.GetFileName(Path); } }
    }

    public class RecentFileCollection : ObservableCollection<RecentFile>
    {
    }

    /// <summary>The sorting and the remove/clear commands of a recent list grid.</summary>
    public class RecentListHelper
    {
        private readonly DataGrid dataGrid;

        public RecentListHelper(DataGrid dataGrid)
        {
            this.dataGrid = dataGrid;
        }

        /// <summary>Clears the recent list (an empty selection removes every entry).</summary>
        public static void ClearRecentProjectsList()
        {
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(BackstageWrapper.ClearRecentList, -1, new List<string>());
        }

        /// <summary>Removes the selected entries from the recent list.</summary>
        public static void RemoveFromRecentProjectsList(DataGrid dataGrid)
        {
            List<string> paths = dataGrid.SelectedItems.OfType<RecentProjectExperiment>().Select(r => r.Path).ToList();
            if (paths.Count > 0)
            {
                BackstageWrapper.Instance.ExecuteProjectApplicationCommand(BackstageWrapper.RemoveFromRecentList, -1, paths);
            }
        }

        /// <summary>Sorts this grid by the column another grid was sorted by.</summary>
        public void SortingChanged(object sender, DataGridColumnEventArgs e)
        {
            if (sender == dataGrid)
            {
                return;
            }
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                column.SortDirection = column.SortMemberPath == e.Column.SortMemberPath ? e.Column.SortDirection : null;
            }
        }

        public void SortingReseted(object sender, EventArgs e)
        {
            ResetSortDirection();
        }

        /// <summary>Back to the project manager's order (most recent first).</summary>
        public void ResetSortDirection()
        {
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                column.SortDirection = null;
            }
            if (dataGrid.ItemsSource != null)
            {
                ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(dataGrid.ItemsSource);
                view.SortDescriptions.Clear();
            }
        }
    }
}
