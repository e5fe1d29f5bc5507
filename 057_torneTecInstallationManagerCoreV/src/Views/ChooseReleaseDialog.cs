using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.InstallationManager.Core.ViewModels;

namespace torneTec.InstallationManager.Core.Views
{
    /// <summary>
    /// Lets the user pick one release of the installations shown; OK closes it with that release.
    /// </summary>
    public class ChooseReleaseDialog : Window
    {
        private readonly ComboBox releases = new ComboBox();

        public ChooseReleaseDialog(InstallationsOverviewViewModel overview)
        {
            Title = "Choose release";
            SizeToContent = SizeToContent.WidthAndHeight;
            releases.ItemsSource = overview.Installations.Cast<InstallationViewModel>().Select(installation => installation.Release)
                .Where(release => release != null).Distinct().OrderBy(release => release).ToList();
            Button ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (sender, args) => DialogResult = releases.SelectedItem != null;
            Button cancel = new Button { Content = "Cancel", IsCancel = true };
            StackPanel panel = new StackPanel();
            panel.Children.Add(releases);
            panel.Children.Add(ok);
            panel.Children.Add(cancel);
            Content = panel;
        }

        public string TargetRelease => releases.SelectedItem as string;
    }
}
