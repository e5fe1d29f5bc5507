/*
 * Keeps one shared collection of WibuBox dongle entries and refills it through a background
 * operation. Collect passes CollectDoWork and CollectCompleted to the launcher. The worker wraps
 * the result of WibuBox.GetLocalDongles(false, true) in a one-element array, and the completion
 * handler unpacks it, refills the items and raises PropertyChanged. Exceptions in either handler
 * are logged and not rethrown.
 */
namespace torneTec.InstallationManager.Licensing.Models
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using torneTec.SessionManager;

  /// <summary>
  /// Wrapper for collected <see cref="torneTec.InstallationManager.Licensing.WibuBox"/> instances.
  /// </summary>
  /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
  internal class WibuBoxes : INotifyPropertyChanged
  {
    private static WibuBoxes instance = null;

    private readonly ObservableCollection<WibuBox> items = new ObservableCollection<WibuBox>();

    #region Constructor

    private WibuBoxes()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Created on first read and then reused, so every caller shares this instance and its Items
    /// collection.
    /// </summary>
    internal static WibuBoxes Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new WibuBoxes();
        }

        return instance;
      }
    }

    internal ObservableCollection<WibuBox> Items
    {
      get
      {
        return this.items;
      }
    }

    #endregion

    #region INotifyPropertyChanged implementation

    /// <summary>   
    /// Multicast event for property change notifications.   
    /// </summary>   
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Private methods

    private void CollectCompleted(object sender, RunWorkerCompletedEventArgs args)
    {
      try
      {
        object[] res = args.Result as object[];

        // If CollectDoWork threw before setting Result, this check fails and nothing changes. If
        // the slot holds no list, the items stay as they were but the notification is still
        // raised.
        if (res != null && res.Length == 1)
        {
          List<WibuBox> list = res[0] as List<WibuBox>;

          if (list != null)
          {
            // Clearing first means the collection ends up holding only the latest scan, with no
            // duplicates from earlier runs.
            this.items.Clear();          
            this.items.AddRange(list);
          }

          // An empty property name tells listeners that all properties may have changed.
          this.OnPropertyChanged(string.Empty);
        }
      }
      catch (System.Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "CollectCompleted");
      }
    }

    private void CollectDoWork(object sender, DoWorkEventArgs args)
    {
      try
      {
        object[] res = new object[] { null };

        res[0] = WibuBox.GetLocalDongles(false, true);

        args.Result = res;
      }
      catch (System.Exception ex)
      {
        SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "CollectDoWork");
      }
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Implementation

    internal void Collect()
    {
      SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start. (Further actions will be performed in a separate thread.)", "Collect");

      // Items changes only when CollectCompleted runs, not directly within this call.
      Misc.BackgroundOperationLauncher.Instance.StartOperation(
        "Collecting WibuKey dongle information...", true, true,
        this.CollectDoWork, null, this.CollectCompleted,
        null);

      SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End.", "Collect");
    }

    #endregion
  }
}
