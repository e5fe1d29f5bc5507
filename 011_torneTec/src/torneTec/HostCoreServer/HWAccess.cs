#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Timers;
using System.Threading;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer;
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer
{
  /// <summary>
  /// Provides the implementation of the <see cref="IHWAccess">IHWAccess</see> interace.
  /// </summary>
  /// <seealso cref="IHWAccess">IHWAccess</seealso>
  /// <seealso cref="DeviceHandle">DeviceHandle</seealso>
  public partial class HWAccess : IHWAccess, IDisposable
  {
    #region Constructor / Destructor / Dispose

    /// <summary>
    /// The constructor for the HWAccess.
    /// </summary>
    /// <param name="gcDeviceList">Specifies an empty list of DeviceHandles.</param>
    /// <param name="gcParent">Specifies the parent of the class wrapping the HWAccess class.</param>
    [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily",
        Justification="This makes the code better to understand.")]
    public HWAccess(ICollection<IDeviceHandle> gcDeviceList, object gcParent)
    { 
      // The list is kept by reference, so handles added or removed by the caller are seen by the
      // polling and lookup code.
      m_gcExistingHandles = gcDeviceList; 
      // Interval in milliseconds; 250 gives four polls per second.
      m_TimerIntervalPluggedDevices = 250;
      m_gcParent = gcParent;

      m_singularMode = false;
      m_timerPluggedDevicesBusy = false;

      m_gcContextInfo = new ContextInfo();

      // The timer starts here, so ticks can arrive on pool threads before the constructor returns.
      m_gcTimerPluggedDevices = new System.Timers.Timer(m_TimerIntervalPluggedDevices);
      m_gcTimerPluggedDevices.Elapsed += new ElapsedEventHandler(TickPluggedDevices);
      m_gcTimerPluggedDevices.Start();
    }
    /// <summary>
    /// The HWAccess destructor.
    /// Releases all unmanaged resources and calls Dispose(false).
    /// </summary>
    /// <seealso cref="Dispose(bool)">Dispose(bool)</seealso>
    [HandleProcessCorruptedStateExceptions]
    ~HWAccess() 
    {
      Dispose(false);
    }
    /// <summary>
    /// Release the resources, both managed and unmanaged form heap.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      // True when called from the public Dispose; the finalizer passes false.
      if (A_0)
      {
        DestroyInstance();
      }
      else
      {
        // Managed objects may already be finalized here, so this path does not release them.
        FinalizeInstance();
      }
    }
    public void Dispose()
    {
      Dispose(true);
      // Dispose(true) has already released everything, so the finalizer must not run it a second
      // time.
      GC.SuppressFinalize(this);
    }
    #endregion

    #region Interface IHWAccess
    /// <summary>
    /// Removes a device from HWAccess.
    /// </summary>
    /// <param name="gcToBeRemoved">Specifies the device handle to be removed.</param>
    /// <seealso cref="DeviceHandle">DeviceHandle</seealso>
    public void RemoveDeviceHandle(DeviceHandle gcToBeRemoved)
    { 
      // The serial number is read before the null check below, so a null argument throws here.
      Module1.ReportMessage(String.Format(CultureInfo.InvariantCulture, "HWAccess: Remove device {0} from list.", gcToBeRemoved.ComSerialNumber));

      // Any device other than product 5639 clears singular mode.
      if (gcToBeRemoved.ProductID != 5639u)
      {
        m_singularMode = false;
      }

      // The handle leaves the list before it is disposed, so no lookup finds a disposed handle.
      m_gcExistingHandles.Remove(gcToBeRemoved);
      if (gcToBeRemoved != null)
      {
        ((IDisposable)gcToBeRemoved).Dispose();
      }
    }
    /// <summary>
    /// Triggers the system to call the callback-functions that are registered to this event. 
    /// If a registered member causes an exception this will be catched internally and not forwarded to this method.
    /// </summary>
    /// <param name="deviceHandle">Specifies the <see cref="torneTec.HostCoreServer.DeviceHandle">DeviceHandle</see> object of the new device</param>
    [SuppressMessage("Microsoft.Design", "CA1031")]
    public void TriggerNewDeviceEvent(DeviceHandle deviceHandle)
    {
      if (deviceHandle != null)
      {
        if (OnNewDeviceEventHandler != null)
        {
          // Each subscriber is called separately, so one that throws does not keep the others from
          // running.
          Delegate[] eventHandlerList = OnNewDeviceEventHandler.GetInvocationList();

          for (int idx = 0; idx < eventHandlerList.Length; idx++)
          {
            Delegate eventHandler = eventHandlerList[idx];

            try
            {
              if (eventHandler != null)
              {
                // The device handle is passed as the sender and the parent travels in the event
                // arguments.
                object[] @params ={ deviceHandle, new CoreHWAccessNewDeviceEventArgs(m_gcParent) };
                eventHandler.DynamicInvoke(@params);
              }
            }
            catch (Exception ex)
            {
              // A failing handler is reported by serial number and full exception text, and is not
              // rethrown.
              object[] @params ={ deviceHandle.SerialNumber };
              CoreHWAccessMessageWrapper.GetInstance().Submit(Messages.Create(MessageCode.CHWA_DrMob_RegisterRemoveNewDevice_NewDeviceCallbackFailure, Severity.Error, @params));
              Module1.ReportMessage(String.Format(CultureInfo.InvariantCulture, "HWAccess: Errors while handling the device: \"{0}\".", ex.ToString()));
            }
          }
          // Scanning starts only after every subscriber has run, and only when at least one
          // subscriber was registered.
          deviceHandle.StartScanningEvents();
        }
      }
    }
    /// <summary>
    /// Gets the context information of the <see cref="T:torneTec.HostCoreServer.HWAccess"/>.
    /// </summary>
    /// <value>The type information.</value>
    public ContextInfo ContextInformation
    {
      get { return m_gcContextInfo; }
    }
    /// <summary>
    /// Event signals, when an new device is found by event signaling or polling.
    /// </summary>
    /// <seealso cref="torneTec.HostCoreServer.CoreHWAccessNewDeviceEventArgs"/>
    public virtual event System.EventHandler<CoreHWAccessNewDeviceEventArgs> OnNewDevice
    {
      // Synchronized makes add and remove lock on the instance, so concurrent subscriptions are
      // not lost.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { OnNewDeviceEventHandler = (EventHandler<CoreHWAccessNewDeviceEventArgs>)Delegate.Combine(OnNewDeviceEventHandler, value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { OnNewDeviceEventHandler = (EventHandler<CoreHWAccessNewDeviceEventArgs>)Delegate.Remove(OnNewDeviceEventHandler, value); }
    }
    private EventHandler<CoreHWAccessNewDeviceEventArgs> OnNewDeviceEventHandler;
    [SpecialName]
    public virtual void raise_OnNewDevice(object sender, CoreHWAccessNewDeviceEventArgs e)
    {
      // The handler is invoked directly, so an exception from a subscriber goes to the caller,
      // unlike TriggerNewDeviceEvent.
      if (OnNewDeviceEventHandler != null) OnNewDeviceEventHandler(sender, e);
    }
    #endregion

    #region Handler Dispose
    private void DestroyInstance()
    {
      // Stop comes first so that no new tick is raised while the timer and context are being
      // released.
      m_gcTimerPluggedDevices.Stop();

      if (m_gcContextInfo != null)
        m_gcContextInfo.Dispose();

      if (m_gcTimerPluggedDevices != null)
        m_gcTimerPluggedDevices.Dispose();

      // Releases the shared message wrapper, after which it can no longer be used for submitting
      // messages.
      CoreHWAccessMessageWrapper.ReleaseInstance();
    }

    private void FinalizeInstance()
    {
      // Only managed objects are held; they are finalized on their own and the shared message
      // wrapper stays with its other users.
    }
    #endregion

    #region Private Methods
    private void TickPluggedDevices(object gcObject, ElapsedEventArgs gcEventArgs)
    {
      if (!m_timerPluggedDevicesBusy)
      {
        // The flag is cleared only after ProspectPluggedDevices finishes, so a later tick does
        // not queue another search while one is still running.
        m_timerPluggedDevicesBusy = true;
        ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object state)
        {
          try
          {
            this.ProspectPluggedDevices(state);
          }
          finally
          {
            m_timerPluggedDevicesBusy = false;
          }
        }));
      }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    private bool IsDeviceHandleInList(DeviceOptions deviceOptions)
    { 
      foreach (DeviceHandle d in m_gcExistingHandles)
      {
        // The comparison is ordinal and case-sensitive; a null on both sides also counts as a
        // match.
        if (String.Compare(d.ComSerialNumber, deviceOptions.SerialNumber) == 0)
          return true;
      }
      return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CheckAllDevicesAccessible()
    { 
      try
      {
        // Stops at the first handle that is not accessible.
        foreach (DeviceHandle d in m_gcExistingHandles)
        {
          if (!d.CheckAccessibility())
            return false;
        }
      }
      catch (InvalidOperationException)
      {
        // An enumeration that fails, for example because the list changed during the loop, counts
        // as not accessible.
        return false;
      }
      return true;
    }
    #endregion

    #region Attributes

    /// <summary>
    /// List of existing <see cref="IDeviceHandle">device handles</see>.
    /// </summary>
    private ICollection<IDeviceHandle> m_gcExistingHandles;
    /// <sinceversion>1.10</sinceversion>
    private bool m_singularMode;
    /// <summary>
    /// Interval in milliseconds of the timer that searches for plugged devices.
    /// </summary>
    private int m_TimerIntervalPluggedDevices;
    /// <summary>
    /// Doing search through a timer.
    /// </summary>
    private System.Timers.Timer m_gcTimerPluggedDevices;
    /// <summary>
    /// <see cref="torneTec.Common.MessageHandler.MessageWrapper.ContextInfo">ContextInfo</see> object with detailed information about HWAccess.
    /// </summary>    
    private ContextInfo m_gcContextInfo;
    /// <summary>
    /// Parent of the HWAccess
    /// </summary>
    private object m_gcParent;

    private bool m_timerPluggedDevicesBusy;
    #endregion
  }
}
