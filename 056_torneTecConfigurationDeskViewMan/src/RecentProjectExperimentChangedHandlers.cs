/*
 * Handler delegate taking a sender and EventArgs for recent project experiment changes.
 */
using System;
using System.Windows;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void RecentProjectExperimentChangedHandler(object sender, EventArgs e);
}
