using System.Windows;

namespace torneTec.InstallationManager.Interfaces
{
    /// <summary>
    /// The shell's status bar, shared by all views.
    /// </summary>
    public interface IStatusBar
    {
        string Info { get; set; }

        string AdditionalInfo { get; set; }

        void Clear();
    }

    /// <summary>
    /// The shell's message boxes.
    /// </summary>
    public interface IUserInteraction
    {
        MessageBoxResult ShowMessageBox(string message);

        MessageBoxResult ShowMessageBox(string message, string caption);

        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons);

        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon);

        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultButton);
    }
}

namespace torneTec.InstallationManager
{
    /// <summary>
    /// Runs an operation on a background worker while the shell shows its progress text.
    /// </summary>
    public interface ILaunchBackgroundOperation
    {
        void StartOperation(string description, bool reportsProgress, bool supportsCancellation, System.ComponentModel.DoWorkEventHandler doWork,
            System.ComponentModel.ProgressChangedEventHandler progressChanged, System.ComponentModel.RunWorkerCompletedEventHandler runWorkerCompleted, object argument);
    }
}
