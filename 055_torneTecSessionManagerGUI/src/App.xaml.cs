/*
 * Builds the installation manager's shared state in a fixed order before anything is shown:
 * command line, configuration, installation set server, models, licence caches, key store entries
 * and the borrowing notifier, then the main window. The server is created and initialized before
 * it is stored on ApplicationState and passed to the caches and the licence view.
 */
using System.Windows;
using torneTec.SessionManager;
using torneTec.SessionManagerGUI.LicenseBorrowing;
using torneTec.SessionManagerGUI.LicenseInfoView;
using torneTec.SessionManagerGUI.LicenseKeyStore;

namespace torneTec.SessionManagerGUI
{
    /// <summary>
    /// Starts the installation manager: reads the command line and configuration, the
    /// installation sets and their licences, and shows the licence view in the main window.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ApplicationState state = ApplicationState.Instance;
            // When StartUp rejects the arguments, the handler returns before any server, cache or
            // window is created.
            if (!state.StartUp(e.Args))
            {
                return;
            }
            state.EvalIMConfig();
            var server = new InstallationSetServer();
            server.Initialize();
            state.SessionManager = server;
            state.InitializeModels();

            NetLicenseViewModel.ReadToCache(server);
            RuntimeLicenseViewModel.ReadToCache(server);
            RuntimeLicenseViewModel.ReadBackups();
            MacAddressViewModel.ReadToCache();
            // Every key store item is added to the key disk model before the window appears.
            foreach (KeyStoreItem item in KeyStore.Instance.Items)
            {
                KeyDiskViewModel.Add(item);
            }
            LicBorrowingNotifier.LaunchLicBorrowingNotifier();

            MainWindow = new Window { Title = state.MainWindowViewModel.WindowTitle, Content = new LicenseInfoView.LicenseInfoView(server) };
            MainWindow.Show();
        }
    }
}
