/*
 * Handler delegate taking a sender and EventArgs for resetting recent project experiment sorting.
 */
using System;
using System.Windows;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void RecentProjectExperimentSortingResetHandler(object sender, EventArgs e);
}
