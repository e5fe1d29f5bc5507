/*
 * Binds three text blocks to the shared BackstageViewStartPageData instance, but only after a
 * delay. When the control becomes visible and is not yet bound, a one-shot 100 ms timer starts.
 * When the timer fires, the binding is sent to the UI dispatcher and done under a wait cursor.
 * Hiding the control before the timer fires stops it. Once bound, later visibility changes leave
 * the timer alone.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Threading;
using System.Windows.Threading;
using System.Timers;

#endregion

namespace torneTec.ConfigurationDesk.ViewManager
{
  /// <summary>
  /// Interaction logic for DatabaseInformation.xaml
  /// </summary>
  public partial class DatabaseInformation : UserControl
  {
    private System.Timers.Timer delayedDataContextTimer = new System.Timers.Timer();

    public DatabaseInformation()
    {
      InitializeComponent();

      //
      // The context is resolved async due to performance optimizations.
      //
      delayedDataContextTimer.AutoReset = false;
      delayedDataContextTimer.Interval = 100;
      delayedDataContextTimer.Elapsed += new ElapsedEventHandler(DelayedDataContextTimer_Elapsed);
    }


    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the access check usually
    /// fails and the binding is queued onto the text blocks' dispatcher; setting WPF properties
    /// directly from that thread would throw.
    /// </summary>
    void DelayedDataContextTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      if (this.textBlockPort.Dispatcher.CheckAccess() == true)
      {
        InitializeDataBindingHandler();
      }
      else
      {
        this.textBlockPort.Dispatcher.BeginInvoke(new Action(InitializeDataBindingHandler));
      }
    }


    private void InitializeDataBindingHandler()
    {
      try
      {
        // The finally block resets the cursor even if an assignment throws, so the wait cursor
        // cannot stick.
        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        this.textBlockDatabase.DataContext = BackstageViewStartPageData.Instance;
        this.textBlockPort.DataContext = BackstageViewStartPageData.Instance;
        this.textBlockWorkFolder.DataContext = BackstageViewStartPageData.Instance;
      }
      finally
      {
        System.Windows.Input.Mouse.OverrideCursor = null;
      }
    }

    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      //
      // This optimization avoids the long running wait cursor when the data context has already been set.
      //
      if (BackstageViewStartPageData.Instance != this.textBlockDatabase.DataContext)
      {
        // Showing the control restarts the 100 ms countdown; hiding it before the timer fires
        // cancels the pending binding.
        if ((bool)e.NewValue)
          this.delayedDataContextTimer.Start();
        else
          this.delayedDataContextTimer.Stop();
      }
    }
  }
}
