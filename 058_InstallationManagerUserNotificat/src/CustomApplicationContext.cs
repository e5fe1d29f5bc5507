using torneTec.SessionManager;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace InstallationManager.UserNotification
{
    /// <summary>
    /// Encapsulates the information needed when creating a notification icon
    /// context without a new application instance.
    /// </summary>
    internal class CustomApplicationContext : ApplicationContext
    {
        private readonly NotifyIcon notifyIcon;
        /// <summary>
        /// Kept in a field so the timer stays referenced; an unreferenced System.Threading.Timer
        /// can be collected and stop firing.
        /// </summary>
        private readonly System.Threading.Timer timer;
        /// <summary>
        /// Hours between checks. It is read only when the timer is created in the constructor, so
        /// changing it later has no effect; 24 gives a period of TimeSpan.FromHours(24).
        /// </summary>
        private int waitInterval = 24; // by default, user is notified once a day
        /// <summary>
        /// Empty until a license balloon sets it. It is never reset, so once a license alert was
        /// raised, every later launch from the icon, menu or balloon opens the license view.
        /// </summary>
        private string commandLineParam = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomApplicationContext"/> class.
        /// </summary>
        internal CustomApplicationContext()
        {
            SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", ".ctor");

            // configure context menu
            ContextMenuStrip cms = new ContextMenuStrip();
            ToolStripMenuItem startAppMenuItem = new ToolStripMenuItem(Properties.Resources.ResourceManager.GetString("ContextMenuItem_StartInstallationManager"));
            startAppMenuItem.Click += new EventHandler(StartInstallationManagerMenuItem_Click);
            cms.Items.Add(startAppMenuItem);
            ToolStripMenuItem exitMenuItem = new ToolStripMenuItem(Properties.Resources.ResourceManager.GetString("ContextMenuItem_Exit"));
            exitMenuItem.Click += new EventHandler(CloseMenuItem_Click);
            cms.Items.Add(exitMenuItem);

            // configure notification icon
            notifyIcon = new NotifyIcon
            {
                ContextMenuStrip = cms,
                Text = Properties.Resources.ResourceManager.GetString("NotifyIconText_torneTecInstallationManager"),
                Icon = Properties.Resources.InstallationSetManager_B7,
            };
            notifyIcon.BalloonTipClicked += new EventHandler(NotifyIcon_BalloonTipClicked);
            // Left attached with an empty handler so a single left click shows only the context
            // menu.
            notifyIcon.Click += new EventHandler(NotifyIconOnClick);
            notifyIcon.DoubleClick += new EventHandler(NotifyIconOnDoubleClick);
            // The icon only appears in the tray once Visible is true, so this comes after all
            // handlers and the menu are attached.
            notifyIcon.Visible = true;

            // create a timer that calls DoWork() every 24 hours, including the invital call
            timer = new System.Threading.Timer(DoWork, null, TimeSpan.Zero, TimeSpan.FromHours(waitInterval));

            SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", ".ctor");
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CustomApplicationContext"/> class.
        /// </summary>
        ~CustomApplicationContext()
        {
            timer.Dispose();
        }

        /// <summary>
        /// Handles the DoubleClick event of the <see cref="NotifyIcon"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void NotifyIconOnDoubleClick(object sender, EventArgs e)
        {
            StartInstallationManager();
        }

        /// <summary>
        /// Handles the Click event of the <see cref="NotifyIcon"/> control.
        /// In order to lose the caption in the tray icon menu and show only the context menu,
        /// we have to implement at least this method. Everything is fine with the other buttons!
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void NotifyIconOnClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the BalloonTipClicked event of the <see cref="NotifyIcon"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void NotifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            StartInstallationManager();
        }

        /// <summary>
        /// Handles the Click event of the closeMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Handles the Click event of the startAppMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void StartInstallationManagerMenuItem_Click(object sender, EventArgs e)
        {
            StartInstallationManager();
        }

        /// <summary>
        /// Exits.
        /// </summary>
        private void Exit()
        {
            // Hide notify icon        
            notifyIcon.Visible = false;

            // Close the application        
            Application.Exit();
        }

        /// <summary>
        /// Starts the installation manager.
        /// </summary>
        private void StartInstallationManager()
        {
            // Fully qualified because InstallationManager.UserNotification.Constants would
            // otherwise be picked up here.
            Process.Start(new ProcessStartInfo(torneTec.SessionManager.Constants.ExecutablePath, commandLineParam));
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        /// <param name="state">The state.</param>
        private void DoWork(object state)
        {
            SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "DoWork");

            // Every exception is logged and swallowed. An unhandled exception on a thread-pool
            // timer callback would end the process, and swallowing it keeps the next daily run
            // scheduled.
            try
            {
                // check software update info and notify user if relevant
                Task<bool> softwareUpdateTask = Task<bool>.Factory.StartNew(SoftwareUpdateInfo.SoftwareUpdateAlertRequired);
                // Wait rethrows task failures as an AggregateException, which the catch below
                // logs.
                softwareUpdateTask.Wait();
                if (softwareUpdateTask.Result)
                {
                    notifyIcon.BalloonTipTitle = Properties.Resources.ResourceManager.GetString("NotifyIconBallonTipTitle_SoftwareUpdate");
                    notifyIcon.BalloonTipText = Properties.Resources.ResourceManager.GetString("NotifyIconBallonTipText_StartInstallationManager");
                    notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                    // Constants.ShowBalloonTipDuration is 15000 ms, i.e. 15 seconds.
                    notifyIcon.ShowBalloonTip(Constants.ShowBalloonTipDuration);
                }

                // check license infos and notify user if relevant
                Task.Factory.StartNew(LicenseExpirationInfo.Initialize).Wait();
                // A license balloon shown here replaces the software update balloon on the same
                // icon. An expiry warning takes precedence over a maintenance end notice, so at
                // most one of the two is shown per run.
                if (LicenseExpirationInfo.WarnNotificationgRequired)
                {
                    notifyIcon.BalloonTipTitle = Properties.Resources.ResourceManager.GetString("NotifyIconBallonTipTitle_LicenseWillExpireSoon");
                    notifyIcon.BalloonTipText = Properties.Resources.ResourceManager.GetString("NotifyIconBallonTipText_StartInstallationManager");
                    notifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
                    notifyIcon.ShowBalloonTip(Constants.ShowBalloonTipDuration);
                    // Only the license balloons set this parameter, so clicking a software update
                    // balloon opens the installation manager's default view.
                    commandLineParam = "/OpenView:LicenseAlert";
                }
                else if (LicenseExpirationInfo.MaintenanceEndInfoRequired)
                {
                    notifyIcon.BalloonTipTitle = Properties.Resources.ResourceManager.GetString("NotifyIconBallonTipTitle_MaintenanceEnd");
                    notifyIcon.BalloonTipText = Properties.Resources.ResourceManager.GetString("NotifyIconBallonTipText_StartInstallationManager");
                    notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                    notifyIcon.ShowBalloonTip(Constants.ShowBalloonTipDuration);
                    commandLineParam = "/OpenView:LicenseAlert";
                }

            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), fatalError: true, ex: ex, method: "DoWork");
            }

            SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "DoWork");
        }
    }
}
