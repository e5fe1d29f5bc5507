/*
 * Handler delegate receiving the sender and WPF DataGridColumnEventArgs of a sorting change.
 */
using System.Windows.Controls;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void RecentProjectExperimentSortingChangedHandler(object sender, DataGridColumnEventArgs e);
}
