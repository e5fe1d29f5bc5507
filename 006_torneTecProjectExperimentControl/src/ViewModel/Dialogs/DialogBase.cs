namespace torneTec.ProjectExperimentControls.ViewModel.Dialogs
{
  using System;
  using System.Windows;
  using System.Windows.Interop;
  using torneTec.Common.Types.Utilities;
  using torneTec.Common.WindowServices;
  using torneTec.ProjectExperimentControls.Helper;

  /// <summary>
  /// DialogBase for LoadDialog, SaveAsDialog. Needs to be inherited.
  /// </summary>
  public class DialogBase : Window
  {
    public DialogBase()
    {
      // Both handlers are removed again in OnUnloaded, so a dialog that is unloaded and later
      // loaded again does not go back on the window stack.
      this.Loaded += this.OnLoaded;
      this.Unloaded += this.OnUnloaded;
      // The owner is set through the native handle in the constructor, before the window is shown.
      // It stays unset if there is no provider or the provider returns a zero handle.
      this.SetOwner();
    }

    /// <summary>
    /// Called when [loaded].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      DialogUtilities.SetDialogSettings(this);
      DialogUtilities.AddWindowToStack(this);
    }

    /// <summary>
    /// Sets the owner.
    /// </summary>
    public void SetOwner()
    {
      IOwnerWindowProvider ownerWindowProvider = ServiceAccess.GetService<IOwnerWindowProvider>();
      if (ownerWindowProvider != null)
      {
        WindowInteropHelper windowInteropHelper = new WindowInteropHelper(this);
        var defaultOwnerHandle = ownerWindowProvider.GetDefaultOwnerWindowHandle();
        if (defaultOwnerHandle != IntPtr.Zero)
        {
          windowInteropHelper.Owner = defaultOwnerHandle;
        }
      }
    }

    /// <summary>
    /// Called when [unloaded].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      DialogUtilities.RemoveWindowFromStack(this);
      this.Loaded -= this.OnLoaded;
      this.Unloaded -= this.OnUnloaded;
    }
  }
}
