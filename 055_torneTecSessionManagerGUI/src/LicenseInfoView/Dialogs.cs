/*
 * Builds three small WPF dialogs entirely in code, without XAML. Each stacks its controls in a
 * StackPanel, sizes itself to its content and closes with DialogResult true from an OK button
 * marked IsDefault. Callers show a dialog modally and, once it returns, read the user's choices
 * through its public members. The renew-and-add dialog takes licence ids from the runtime licence
 * table and installation sets from the session manager, and lets the user tick them in bound check
 * lists. It gathers licence files either from the key store when it is built or through a file
 * dialog when OK is pressed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using torneTec.SessionManagerGUI.LicenseKeyStore;
using torneTec.SessionManagerInterfaces;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    /// <summary>
    /// Chooses what "renew and add" works on: licence ids (dongles), installation sets, the
    /// strategy, and the source licence files (the key store's, or files the user picks).
    /// </summary>
    public class ConfigurePromoteAndAddLicenses : Window
    {
        /// <summary>
        /// One wrapper per distinct non-empty licence id. Its IsSelected is bound to a check box
        /// and read by GetSelectedLicenses.
        /// </summary>
        private readonly List<PromoteAndAddDongles> dongles;
        private readonly List<PromoteAndAddInstallationSet> installationSets;
        private readonly RadioButton forceAddAll = new RadioButton { Content = "Add all licenses" };
        /// <summary>
        /// Both radio buttons sit in the same parent panel, so WPF makes them mutually exclusive
        /// without a GroupName. This one starts checked, so it is the chosen strategy when the
        /// dialog opens.
        /// </summary>
        private readonly RadioButton addAccordingInstalled = new RadioButton { Content = "Add licenses like the installed ones", IsChecked = true };
        private readonly List<string> licenseFiles = new List<string>();

        public ConfigurePromoteAndAddLicenses(ISessionManager sessionManager, bool byKeyStore)
        {
            // Empty ids are dropped and duplicates collapsed: rows with ids "A", "", "A", "B" give
            // two check boxes, A and B.
            dongles = RuntimeLicenseViewModel.Table.Select(m => m.IdentificationNumber).Where(d => d.Length > 0).Distinct().Select(d => new PromoteAndAddDongles(d)).ToList();
            installationSets = sessionManager.InstallationSets.Select(s => new PromoteAndAddInstallationSet(s)).ToList();
            if (byKeyStore)
            {
                // In key-store mode the file list is fixed here, before the dialog opens: only
                // items marked valid and of licence kind, taken by full local path.
                licenseFiles.AddRange(KeyStore.Instance.Items.Where(i => i.Valid && i.Kind == KeyStoreItem.ItemKind.License).Select(i => i.LocalFullPath.FullName));
            }
            var panel = new StackPanel();
            panel.Children.Add(new Label { Content = "License IDs:" });
            panel.Children.Add(CheckList(dongles, "LicenseID"));
            panel.Children.Add(new Label { Content = "Installation sets:" });
            panel.Children.Add(CheckList(installationSets, "DisplayName"));
            panel.Children.Add(forceAddAll);
            panel.Children.Add(addAccordingInstalled);
            var ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (s, e) =>
            {
                if (!byKeyStore)
                {
                    var dialog = new OpenFileDialog { Filter = Properties.Resources.Lic_RuntimeLicenseFilesFilter, Multiselect = true };
                    // Cancelling the file dialog returns without setting DialogResult, so the
                    // configuration dialog stays open and the user can change choices or try
                    // again.
                    if (dialog.ShowDialog() != true)
                    {
                        return;
                    }
                    // The names are appended to licenseFiles, which GetLicenseFiles hands out
                    // after the dialog closes.
                    licenseFiles.AddRange(dialog.FileNames);
                }
                // Setting DialogResult closes the modal window and makes ShowDialog return true.
                DialogResult = true;
            };
            panel.Children.Add(ok);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public bool IsStrategyForceAddAll { get { return forceAddAll.IsChecked == true; } }

        public bool IsStrategyAddAccordingInstalledLicenses { get { return addAccordingInstalled.IsChecked == true; } }

        public List<string> GetSelectedLicenses()
        {
            return dongles.Where(d => d.IsSelected).Select(d => d.LicenseID).ToList();
        }

        public List<IInstallationSet> GetSelectedInstallationSets()
        {
            return installationSets.Where(s => s.IsSelected).Select(s => s.InstallationSet).ToList();
        }

        public List<string> GetLicenseFiles()
        {
            // Returns the live list, not a copy.
            return licenseFiles;
        }

        /// <summary>
        /// Builds a check list for items that have a bool IsSelected and a text property named by
        /// textPath. CheckBox.IsChecked binds two-way by default, so ticking a box writes back into
        /// the item's IsSelected, which GetSelectedLicenses and GetSelectedInstallationSets read.
        /// </summary>
        private static ItemsControl CheckList(System.Collections.IEnumerable items, string textPath)
        {
            var template = new DataTemplate();
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected"));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding(textPath));
            template.VisualTree = checkBox;
            return new ItemsControl { ItemsSource = items, ItemTemplate = template };
        }
    }

    /// <summary>
    /// Lists the selected licences for the user to confirm their removal.
    /// </summary>
    public class SelectedRuntimeLicensesView : Window
    {
        public SelectedRuntimeLicensesView(List<RuntimeLicenseViewModel> selected)
        {
            var ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (s, e) => DialogResult = true;
            // IsCancel makes Escape or this button close the window with DialogResult false, so
            // the caller does not go ahead with the removal.
            var cancel = new Button { Content = "Cancel", IsCancel = true };
            // Each row reads name, version and installation set display name, for example "Base
            // 2.1 (Set A)".
            Content = new StackPanel
            {
                Children =
                {
                    new Label { Content = "The following licenses will be removed:" },
                    new ListBox { ItemsSource = selected.Select(m => m.Name + " " + m.Version + " (" + m.InstSetDisplayName + ")").ToList() },
                    ok,
                    cancel
                }
            };
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }

    /// <summary>
    /// Asks for the annotation of a new licence configuration backup.
    /// </summary>
    public class CreateLicBaseline : Window
    {
        private readonly TextBox annotation = new TextBox { Width = 300 };

        public CreateLicBaseline()
        {
            var ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (s, e) => DialogResult = true;
            Content = new StackPanel { Children = { new Label { Content = "Annotation:" }, annotation, ok } };
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Read after the dialog closes. An untouched box gives an empty string, not null.
        /// </summary>
        public string Annotation { get { return annotation.Text; } }
    }
}
