namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
  using System;
  using System.Windows.Input;

  /// <summary>
  /// Delegate command type
  /// </summary>
  public class DelegateCommand : ICommand
  {
    /// <summary>
    /// Delegate type for can execute command on the corresseponding event.
    /// </summary>
    /// <param name="parameter">Inbound parameter</param>
    /// <returns>True</returns>
    public delegate bool CommandOnCanExecute(object parameter);

    /// <summary>
    /// Backing store for event can execute.
    /// </summary>
    private CommandOnCanExecute canExecute;

    /// <summary>
    /// Command execution is driven by this method.
    /// </summary>
    private Action<object> executeDelegate;

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
    /// </summary>
    /// <param name="executeDelegate">Execute delegate</param>
    /// <param name="canExecuteChanged">Can execute delegate</param>
    public DelegateCommand(Action<object> executeDelegate, CommandOnCanExecute canExecuteChanged)
    {
      this.executeDelegate = executeDelegate;
      this.canExecute = canExecuteChanged;
    }

    /// <summary>
    /// Event to update the enabled state of the command
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      // Forwarded to CommandManager.RequerySuggested, so WPF re-queries CanExecute after input or
      // focus changes. The manager holds these handlers only weakly.
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    /// <summary>
    /// Gets or sets the key gesture to execute the command
    /// </summary>
    public Key GestureKey { get; set; }

    /// <summary>
    /// Execution method.
    /// </summary>
    /// <param name="parameter">Inbound parameter</param>
    public void Execute(object parameter)
    {
      // After Dispose the delegate is null and Execute does nothing.
      if (this.executeDelegate != null)
      {
        this.executeDelegate(parameter);
      }
    }

    /// <summary>
    /// Release resources
    /// </summary>
    public void Dispose()
    {
      this.canExecute = null;
      this.executeDelegate = null;
    }

    /// <summary>
    /// Checks if command is enabled (could be executed).
    /// </summary>
    /// <param name="parameter">Inbound parameter</param>
    /// <returns>True if command is enabled.</returns>
    public bool CanExecute(object parameter)
    {
      // Without a canExecute delegate, or after Dispose, the command is always enabled.
      bool enable = true;
      if (this.canExecute != null)
      {
        enable = this.canExecute(parameter);
      }

      return enable;
    }
  }
}
