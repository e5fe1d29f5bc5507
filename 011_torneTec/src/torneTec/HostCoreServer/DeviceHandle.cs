using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Timers;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// Implements the functionality of the IDeviceHandle interface.
    /// </summary>
    [Serializable]
    public partial class DeviceHandle : IDeviceHandle, IDisposable
    {
        /// <summary>
        /// Mutex used by the interface to synchronize access.
        /// </summary>
        private static object s_globalHaccDhListMutex = new object();

        /// <summary>
        /// Unique id.
        /// </summary>
        private Guid m_guid;

        /// <summary>
        /// Used to determine whether the current instance has been disposed.
        /// </summary>
        /// <remarks>
        /// To detect redundant calls to dispose.
        /// </remarks>
        private object m_disposer;

        /// <summary>
        /// Used to determine whether the current instance has been disposed.
        /// </summary>
        /// <remarks>
        /// To detect redundant calls to dispose.
        /// </remarks>
        private bool m_disposed;

        /// <summary>
        /// Reference to the HardwareAccess instance.
        /// </summary>
        [NonSerialized]
        private HWAccess m_gcParent;

        /// <summary>
        /// Low level device handle.
        /// </summary>
        private int m_lowlevelDeviceHandle;

        /// <summary>
        /// Low level event handle.
        /// </summary>
        private uint m_lowlevelEventHandle;

        /// <summary>
        /// This member variable contains the serial number of the system.
        /// </summary>
        private uint m_gcSerialNumber;

        /// <summary>
        /// Member variable that contains system type, COM port and serial number
        /// of the system that get in contact with during instantiation.
        /// </summary>
        private DeviceOptions m_gcDeviceDescription;

        /// <summary>
        /// Reference to the object that is managing the system;
        /// </summary>
        private object m_gcAttachedDevice;

        /// <summary>
        /// Save the current processor mode state.
        /// </summary>
        private int m_processorModeMarker;

        /// <summary>
        /// The elapsed time between two triggering of the corresponding timers.
        /// </summary>
        private int m_TimerIntervalCrc;

        /// <summary>
        /// The elapsed time between two triggering of the corresponding timers.
        /// </summary>
        private int m_TimerIntervalProcessorMode;

        /// <summary>
        /// The elapsed time between two triggering of the corresponding timers.
        /// </summary>
        private int m_TimerIntervalMessages;

        /// <summary>
        /// This member variable contains the timer to query the RapidPro device for messages
        /// (diagnosis-, debug- and infostring-messages).
        /// </summary>
        [NonSerialized]
        private Timer m_gcTimerMessages;

        /// <summary>
        /// This member variable contains the timer to poll the processor mode of the RapidPro device.
        /// </summary>
        [NonSerialized]
        private Timer m_gcTimerProcessorMode;

        /// <summary>
        /// This member variable contains the timer to poll the inventory CRC of the RapidPro device.
        /// </summary>
        [NonSerialized]
        private Timer m_gcTimerCrc;

        /// <summary>
        /// This member variable contains the necessary CC for reconnect.
        /// </summary>
        private uint m_inventoryCrC;

        /// <summary>
        /// flag to remember wether the hardware structure has to be enumerated or not
        /// </summary>
        private bool m_isInitialized;

        /// <summary>
        /// This member variable contains the frequency of the RapidPro device.
        /// </summary>
        private uint m_processorFrequency;

        /// <summary>
        /// This member variable contains a mutex instance which provides a locking
        /// mechanism to prevent simultaneous access to device specific low level
        /// functions.
        /// </summary>
        private CoreHWAccessMutex m_gcMutex;

        /// <summary>
        /// Determines whether a device is connected or was thrown off.
        /// </summary>
        private bool m_availableDevice;

        /// <summary>
        /// Flag to avoid events during event polling.
        /// </summary>
        private bool m_timerMessagesBusy;

        /// <summary>
        /// Flag to avoid events during event polling.
        /// </summary>
        private bool m_timerProcessorModeBusy;

        /// <summary>
        /// Flag to avoid events during event polling.
        /// </summary>
        private bool m_timerCrcBusy;

        #region Events

        /// <summary>
        /// RemoveDevice-Event handler.
        /// </summary>
        private EventHandler OnRemoveDeviceHandler;

        /// <summary>
        /// Event that is evoked when a device has been shut down.
        /// </summary>
        public virtual event EventHandler OnRemoveDevice
        {
            add
            {
                OnRemoveDeviceHandler = (EventHandler)Delegate.Combine(OnRemoveDeviceHandler, value);
            }
            remove
            {
                OnRemoveDeviceHandler = (EventHandler)Delegate.Remove(OnRemoveDeviceHandler, value);
            }
        }

        /// <summary>
        /// Raises the "OnRemoveDevice" event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void raise_OnRemoveDevice(object sender, EventArgs e)
        {
            if (OnRemoveDeviceHandler != null)
            {
                OnRemoveDeviceHandler(sender, e);
            }
        }

        /// <summary>
        /// RemoveProcessorStateChange-Event handler.
        /// </summary>
        private EventHandler OnProcessorStateChangeHandler;

        /// <summary>
        /// Event that is evoked when a device entered a specific
        /// processor mode like the RUN mode.
        /// </summary>
        public virtual event EventHandler OnProcessorStateChange
        {
            add
            {
                OnProcessorStateChangeHandler = (EventHandler)Delegate.Combine(OnProcessorStateChangeHandler, value);
            }
            remove
            {
                OnProcessorStateChangeHandler = (EventHandler)Delegate.Remove(OnProcessorStateChangeHandler, value);
            }
        }

        /// <summary>
        /// Raises the "OnProcessorStateChange" event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void raise_OnProcessorStateChange(object sender, EventArgs e)
        {
            if (OnProcessorStateChangeHandler != null)
            {
                OnProcessorStateChangeHandler(sender, e);
            }
        }

        /// <summary>
        /// OnDiagnosisMessage-Event handler.
        /// </summary>
        private EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessageHandler;

        /// <summary>
        /// Event that is evoked when a device has sent a diagnostic message.
        /// </summary>
        public virtual event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage
        {
            add
            {
                OnDiagnosisMessageHandler = (EventHandler<RapidProDiagnosisEventArgs>)Delegate.Combine(OnDiagnosisMessageHandler, value);
            }
            remove
            {
                OnDiagnosisMessageHandler = (EventHandler<RapidProDiagnosisEventArgs>)Delegate.Remove(OnDiagnosisMessageHandler, value);
            }
        }

        /// <summary>
        /// Raises the "OnDiagnosisMessage" event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void raise_OnDiagnosisMessage(object sender, RapidProDiagnosisEventArgs e)
        {
            if (OnDiagnosisMessageHandler != null)
            {
                OnDiagnosisMessageHandler(sender, e);
            }
        }

        /// <summary>
        /// OnInfoStringMessage-Event handler.
        /// </summary>
        private EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessageHandler;

        /// <summary>
        /// Event that is evoked when a device has sent an infostring message.
        /// </summary>
        public virtual event EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessage
        {
            add
            {
                OnInfoStringMessageHandler = (EventHandler<RapidProInfoStringEventArgs>)Delegate.Combine(OnInfoStringMessageHandler, value);
            }
            remove
            {
                OnInfoStringMessageHandler = (EventHandler<RapidProInfoStringEventArgs>)Delegate.Remove(OnInfoStringMessageHandler, value);
            }
        }

        /// <summary>
        /// Raises the "OnInfoStringMessage" event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void raise_OnInfoStringMessage(object sender, RapidProInfoStringEventArgs e)
        {
            if (OnInfoStringMessageHandler != null)
            {
                OnInfoStringMessageHandler(sender, e);
            }
        }

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets if a device is connected or not.
        /// </summary>
        /// <value>Returns true if a device is connected, otherwise false.</value>
        public bool Available
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_availableDevice;
            }
        }

        /// <summary>
        /// Gets the serial number of a RapidPro device is connected.
        /// </summary>
        /// <value>The serial number of the system.</value>
        public string SerialNumber
        {
            get
            {
                // Invariant culture keeps the serial number free of locale-specific formatting in
                // logs and messages.
                return m_gcSerialNumber.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the COM serial number of a RapidPro device is connected.
        /// </summary>
        /// <value>The serial number of the system.</value>
        public string ComSerialNumber
        {
            get
            {
                return m_gcDeviceDescription.SerialNumber;
            }
        }

        /// <summary>
        /// Gets the type of a RapidPro device is connected.
        /// </summary>
        /// <value>The current enum value of the system.</value>
        public int DeviceType
        {
            get
            {
                return (int)m_gcDeviceDescription.DeviceType;
            }
        }

        /// <summary>
        /// Gets product id.
        /// </summary>
        /// <value>The DT product id.</value>
        public uint ProductID
        {
            get
            {
                return m_gcDeviceDescription.Pid;
            }
        }

        /// <summary>
        /// Gets or sets the device object.
        /// </summary>
        /// <value>The device object which this instance attached to.</value>
        /// <remarks>
        /// The attached object is one of the type
        /// <see cref="torneTec.HostCoreServer.RapidProDevice"/> or
        /// derived.
        /// </remarks>
        public virtual object Device
        {
            get
            {
                return m_gcAttachedDevice;
            }
            set
            {
                m_gcAttachedDevice = value;
            }
        }

        #endregion Properties

        #region Timer+Event methods (private, no interface)

        /// <summary>
        /// Placeholder for debug output of a diagnosis message.
        /// </summary>
        /// <param name="entireMessage">The device message.</param>
        private static void PrintDebugOutputDiagnosis(_ME_DEVICE_MESSAGE entireMessage)
        {
        }

        /// <summary>
        /// This method distributes remove device events.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void TriggerRemoveDeviceEvent()
        {
            // The info message is submitted before any handler runs, so the removal is logged even
            // if every handler throws.
            BaseMessage message = Messages.Create(MessageCode.TriggerRemoveDeviceInfo, Severity.Info, SerialNumber);
            CoreHWAccessMessageWrapper.GetInstance().Submit(message);

            // This must come before the handlers run. Processor, diagnosis and info-string
            // dispatch check this flag and stay silent once it is false.
            m_availableDevice = false;

            StopScanningEvents();
            if (OnRemoveDeviceHandler != null)
            {
                // Each handler is invoked separately so one throwing handler does not prevent the
                // others from being called. DynamicInvoke wraps handler exceptions in
                // TargetInvocationException, which the catch below logs.
                Delegate[] del = OnRemoveDeviceHandler.GetInvocationList();

                for (int i = 0; i < del.Length; i++)
                {
                    Delegate d = del[i];
                    try
                    {
                        if (d != null)
                        {
                            object[] parameters = { this, new EventArgs() };
                            d.DynamicInvoke(parameters);
                        }
                    }

                    catch (Exception e)
                    {
                        BaseMessage message1 = Messages.Create(MessageCode.ErrorTriggerRemoveDevice, Severity.Error, SerialNumber);
                        CoreHWAccessMessageWrapper.GetInstance().Submit(message1);

                        Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle: Errors while handling the device: \"{0}\".", e.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// This method distributes processor mode change events.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void TriggerProcessorStateChangeEvent()
        {
            if (OnProcessorStateChangeHandler != null)
            {
                Delegate[] dels = OnProcessorStateChangeHandler.GetInvocationList();
                for (int i = 0; i < dels.Length; i++)
                {
                    Delegate del = dels[i];
                    try
                    {
                        // Handlers are skipped while the device is marked unavailable, and the
                        // check is made again for each handler, so a removal during dispatch stops
                        // the remaining calls.
                        if (del != null && true == m_availableDevice)
                        {
                            object[] parameters = { this, new System.EventArgs() };

                            del.DynamicInvoke(parameters);
                        }
                    }

                    catch (Exception e)
                    {
                        Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle: Errors while handling the processor mode change of the device: \"{0}\".", e.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// This method distributes diagnosis messages.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Diagnosis event arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void TriggerDiagnosisMessageEvent(object sender, RapidProDiagnosisEventArgs e)
        {
            if (OnDiagnosisMessageHandler != null)
            {
                Delegate[] dels = OnDiagnosisMessageHandler.GetInvocationList();
                for (int i = 0; i < dels.Length; i++)
                {
                    Delegate del = dels[i];
                    try
                    {
                        if (del != null && true == m_availableDevice)
                        {
                            object[] parameters = { sender, e };

                            del.DynamicInvoke(parameters);
                        }
                    }

                    catch (Exception ex)
                    {
                        Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle: Errors while handling a diagnosis of the device: \"{0}\".", ex.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// This method distributes infostring messages.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">InfoString event arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void TriggerInfoStringMessageEvent(object sender, RapidProInfoStringEventArgs e)
        {
            if (OnInfoStringMessageHandler != null)
            {
                Delegate[] dels = OnInfoStringMessageHandler.GetInvocationList();
                for (int i = 0; i < dels.Length; i++)
                {
                    Delegate del = dels[i];
                    try
                    {
                        if (del != null && true == m_availableDevice)
                        {
                            object[] parameters = { sender, e };

                            del.DynamicInvoke(parameters);
                        }
                    }

                    catch (Exception ex)
                    {
                        Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle: Errors while handling a message of the device: \"{0}\".", ex.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// This method polls the new processor mode event and distributes it
        /// to the registered delegates.
        /// </summary>
        /// <param name="caller">The object calling if needed, otherwise null.</param>
        private void ProspectProcessorModeChange(object caller)
        {
            // The field is copied into a local because ThrowErrorException may set it to null on
            // another thread. The monitor is then entered and exited on the same object.
            Timer timer = m_gcTimerProcessorMode;
            if (timer != null)
            {
                // If another sample still holds the timer, this tick is dropped rather than queued
                // behind it.
                if (true == System.Threading.Monitor.TryEnter(timer))
                {
                    try
                    {
                        HWAccess ha = m_gcParent;

                        // Log context is taken from the parent when there is one; otherwise a
                        // default context is used.
                        using (torneTec.Common.MessageHandler.MessageWrapper.InstallContext context = ha != null ? new torneTec.Common.MessageHandler.MessageWrapper.InstallContext(ha.ContextInformation) : new torneTec.Common.MessageHandler.MessageWrapper.InstallContext())
                        {
                            if (SampleNewProcessorMode())
                            {
                                TriggerProcessorStateChangeEvent();
                            }
                        }
                    }

                    finally
                    {
                        System.Threading.Monitor.Exit(timer);
                    }
                }
            }
        }

        /// <summary>
        /// This method prospects the device and updates the m_processorModeMarker
        /// variable. In case of repeated errors it will call the
        /// TriggerRemoveDeviceEvent() method to notify the HardwareAccess instance
        /// that this instance is faulty.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the processor mode has changed, otherwise <c>false</c>.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SampleNewProcessorMode()
        {
            int nCurrentMarker = 0;
            int lErrorCode = 0;

            // This is called from a thread-pool work item while holding the processor-mode timer's
            // monitor, so only one sample runs at a time.
            if (ReadProcessorModeInternal(ref nCurrentMarker, ref lErrorCode))
            {
                Module1.noAccessInterfaceReadCount = 0;

                // Only the low 8 bits of the mode word are compared. For example, 0x0102 against
                // 0x0202 gives XOR 0x0300, and masking with 0xff leaves 0, so no change is
                // reported. The stored marker is replaced only when those low bits differ.
                if (((m_processorModeMarker ^ nCurrentMarker) & 0xff) != 0)
                {
                    m_processorModeMarker = nCurrentMarker;

                    return true;
                }
            }
            else
            {
                if (268435466 == lErrorCode)
                {
                    Module1.noAccessInterfaceReadCount += 1;
                }

                // The counter is cleared on any successful read and raised only for the one error
                // code above; other failures leave it untouched. The remove path therefore runs on
                // the third counted failure without a success in between (1, 2, 3 > 2).
                if (2 < Module1.noAccessInterfaceReadCount)
                {
                    Module1.noAccessInterfaceReadCount = 0;

                    Module1.ReportMessage("DeviceHandle: Trigger RemoveDevice-Event due to errorCode \"HACC_NO_ACCESS_INTERFACE\" while checking processor mode.");
                    // This sets m_availableDevice to false and stops all timers before the parent
                    // drops this handle. No further poll can raise events for a device that is
                    // being removed.
                    TriggerRemoveDeviceEvent();

                    HWAccess ha = m_gcParent;
                    if (ha != null)
                    {
                        ha.RemoveDeviceHandle(this);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This method is triggered by timer and distributes the messages via delegates.
        /// </summary>
        /// <param name="gcObject">Object that triggers the sub.</param>
        /// <param name="gcEventArgs">ElapsedEventArgs.</param>
        private void TickMessagesQueueing(Object gcObject, ElapsedEventArgs gcEventArgs)
        {
            if (false == m_timerMessagesBusy)
            {
                m_timerMessagesBusy = true;
                // The work item runs after the flag has been cleared again, so the flag only
                // covers the queueing call itself and not the poll.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ProspectMessages));
                m_timerMessagesBusy = false;
            }
        }

        /// <summary>
        /// This method is triggered by timer and polls the new processor mode event and distributes it
        /// to the registered delegates.
        /// </summary>
        /// <param name="gcObject">Object that triggers the sub.</param>
        /// <param name="gcEventArgs">ElapsedEventArgs.</param>
        private void TickProcessorModeChange(Object gcObject, ElapsedEventArgs gcEventArgs)
        {
            if (false == m_timerProcessorModeBusy)
            {
                m_timerProcessorModeBusy = true;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ProspectProcessorModeChange));
                m_timerProcessorModeBusy = false;
            }
        }

        /// <summary>
        /// This method is called by timer regularly to detect potential CRC changes
        /// which force RC reconnection.
        /// </summary>
        /// <param name="gcObject">Task member.</param>
        /// <param name="gcEventArgs">ElapsedEventArgs.</param>
        private void TickCrcChange(Object gcObject, ElapsedEventArgs gcEventArgs)
        {
            if (false == m_timerCrcBusy)
            {
                m_timerCrcBusy = true;

                if (m_isInitialized)
                {
                    // read inventory CRC + Structure ID + Routing ID
                    uint tmpCRC = 0;
                    uint tmpStructId = 0, tmpRoutId = 0;
                    // A changed CRC must survive a second, independently triple-checked read
                    // before a reconnect is done. The first mismatch alone never reconnects.
                    if (ReadInventoryCrcInternal(ref tmpCRC, ref tmpStructId, ref tmpRoutId) && tmpCRC != m_inventoryCrC)
                    {
                        // it is different, have a delay and try again
                        System.Threading.Thread.Sleep(4500);

                        if (ReadInventoryCrcInternal(ref tmpCRC, ref tmpStructId, ref tmpRoutId))
                        { // second check was successful
                            if (tmpCRC != m_inventoryCrC)
                            { // change still present, reconnect
                                uint oldCRC = m_inventoryCrC;
                                Module1.ReportMessage(String.Format("DeviceHandle: Reconnect due to new CRC value. old CRC:0x{0:x}; new CRC:0x{1:X}; StructID:0x{2:x}; RoutingID:0x{3:x}", oldCRC, tmpCRC, tmpStructId, tmpRoutId));
                                // The new CRC is stored before Reconnect so the next tick compares
                                // against it and does not reconnect again for the same change.
                                m_inventoryCrC = tmpCRC;
                                Reconnect();
                            }
                        }
                    }
                }
                else
                {
                    // hardware data has not been read yet, so try again.

                    int tmpErrorCode = 0;
                    // Until every initial read succeeds, each CRC tick retries the full
                    // initialization instead of checking the CRC.
                    m_isInitialized = InitializeHardwareData(ref tmpErrorCode);
                }

                // This is only reached when no exception escapes; StopScanningEvents also clears
                // this flag.
                m_timerCrcBusy = false;
            }
        }

        /// <summary>
        /// Returns the inventory CRC read three times, broken down also into
        /// structure and routing ID part
        /// </summary>
        /// <param name="inventoryCrc">The inventory CRC</param>
        /// <param name="structID">Part of inventory CRC only</param>
        /// <param name="routingID">Part of inventory CRC only</param>
        /// <returns>true if successful, otherwise false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ReadInventoryCrcInternal(ref uint inventoryCrc, ref uint structID, ref uint routingID)
        {
            uint tmpCrc1 = 0, tmpCrc2 = 0, tmpCrc3 = 0;
            // Three reads must succeed and agree before the CRC is accepted. If any read fails,
            // the rest are skipped (short-circuit) and false is returned. structID and routingID
            // hold whatever the last successful read wrote, not values tied to an agreed CRC.
            if (ReadInventoryCrcOnce(ref tmpCrc1, ref structID, ref routingID) &&
                ReadInventoryCrcOnce(ref tmpCrc2, ref structID, ref routingID) &&
                ReadInventoryCrcOnce(ref tmpCrc3, ref structID, ref routingID) &&
                tmpCrc1 == tmpCrc2 && tmpCrc1 == tmpCrc3)
            {
                inventoryCrc = tmpCrc1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Provide a method to trigger a reconnect
        /// CRC change is detected and just the reconnect process is required
        /// </summary>
        private void Reconnect()
        {
            // These are the same objects ProspectProcessorModeChange enters with TryEnter. Holding
            // them lets a running processor-mode poll finish first, and any poll starting
            // meanwhile is skipped. Both timers must be non-null here, because lock on null
            // throws.
            lock (m_gcTimerMessages)
            {
                lock (m_gcTimerProcessorMode)
                {
                    Module1.ReportMessage("DeviceHandle: Trigger RemoveDevice-Event due to Reconnect.");
                    // Handlers are notified of removal first. That call clears availability and
                    // stops the timers, and availability is then set back to true for the same
                    // instance.
                    TriggerRemoveDeviceEvent();
                    m_availableDevice = true;
                    // All subscriptions are dropped before the new-device event, so listeners from
                    // before the reconnect receive nothing further. Whoever handles the new-device
                    // event has to subscribe again.
                    OnProcessorStateChangeHandler = null;
                    OnInfoStringMessageHandler = null;
                    OnDiagnosisMessageHandler = null;
                    OnRemoveDeviceHandler = null;

                    BaseMessage message = Messages.Create(MessageCode.NewDeviceAvailableInfo, Severity.Info, ComSerialNumber);
                    CoreHWAccessMessageWrapper.GetInstance().Submit(message);

                    // The parent announces this same instance as a new device. m_gcParent is used
                    // here without a null check.
                    m_gcParent.TriggerNewDeviceEvent(this);
                }
            }
        }

        /// <summary>
        /// This method is used to throw an exception.
        /// </summary>
        /// <param name="message">BaseMessage to qualify the exception.</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Can not be marked as static because of debugging reasons.")]
        private void ThrowErrorException(BaseMessage message, int errorCode)
        {
            Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle: Device communication error of device with com serial number:{0} and system serial number:{1}. Error-No: 0x{2:x}", ComSerialNumber, SerialNumber, errorCode));

            // This method never returns normally; every path ends in the throw below. Error code 0
            // is passed by the unsupported operations and when the device lock times out.
            if (5376 == errorCode)
            {
                // Submit additional message for case that no hardware platform has been configured yet.
                BaseMessage message1 = Messages.Create(MessageCode.PlatformNotConfigured, Severity.Error);
                CoreHWAccessMessageWrapper.GetInstance().Submit(message1);
            }
            else
            {
                // For these two codes the handle is also removed from the parent. The timers are
                // set to null, so later StartScanningEvents calls do nothing for this instance.
                if (4356 == errorCode ||
                  268435496 == errorCode)
                {
                    Module1.ReportMessage("DeviceHandle: Trigger RemoveDevice-Event due to errorCode \"ME_STATUS_ERROR_DEVICE_NOT_CONNECTED\".");

                    TriggerRemoveDeviceEvent();

                    m_gcTimerProcessorMode = null;
                    m_gcTimerMessages = null;
                    m_gcTimerCrc = null;

                    HWAccess ha = m_gcParent;
                    if (ha != null)
                    {
                        ha.RemoveDeviceHandle(this);
                    }
                }
            }

            Exception ex = CoreHWAccessMessageWrapper.GetInstance().SubmitException(message, typeof(DeviceCommunicationException), null);

            // The low-level code is attached to the exception's Data so callers can inspect it; it
            // is 0 when no native call was made.
            ex.Data.Add("Low level error code", errorCode);

            throw ex;
        }

        /// <summary>
        /// Read all hardware data via lower layers ReadInventoryCrc() function to enumerate the hardware structure
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>true if successful, otherwise false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool InitializeHardwareData(ref int errorCode)
        {
            bool result = true;
            // The frequency read does not affect the result, so a failure there does not block
            // initialization.
            ReadProcessorFrequencyInternal(ref m_processorFrequency);

            // The non-short-circuit &= runs every read even after an earlier one fails, so all
            // fields are refreshed on each attempt.
            result &= ReadProcessorModeInternal(ref m_processorModeMarker, ref errorCode);
            result &= ReadSystemSerialNumberInternal(ref m_gcSerialNumber, ref errorCode);

            uint structId = 0, routingId = 0;
            // The CRC read here becomes the baseline that TickCrcChange compares against.
            result &= ReadInventoryCrcInternal(ref m_inventoryCrC, ref structId, ref routingId);
            if (result)
            {
                // additional hint - we have data now!
                BaseMessage message = Messages.Create(MessageCode.InventoryOk, Severity.Info, ComSerialNumber, SerialNumber);
                CoreHWAccessMessageWrapper.GetInstance().Submit(message);
            }
            return result;
        }

        #endregion Event methods (private, no interface)

        #region Construction, deconstruction

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The monitor is reentrant, so the finalizer path below can call Dispose(true) on
                // the same thread while holding m_disposer without deadlocking.
                lock (m_disposer)
                {
                    if (!m_disposed)
                    {
                        GC.SuppressFinalize(this);
                        lock (s_globalHaccDhListMutex)
                        {
                            Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle: Delete device with com serial number: {0}.", m_gcDeviceDescription.SerialNumber));

                            // Availability is cleared before the timers stop, so a callback still
                            // in flight does not raise processor, diagnosis or info-string events.
                            m_availableDevice = false;

                            StopScanningEvents();
                            // The native handles are released before the managed timers and mutex
                            // are disposed.
                            ReleaseDevice();

                            if (m_gcMutex != null)
                            {
                                m_gcMutex.Dispose();
                            }

                            if (m_gcTimerProcessorMode != null)
                            {
                                m_gcTimerProcessorMode.Dispose();
                            }

                            if (m_gcTimerMessages != null)
                            {
                                m_gcTimerMessages.Dispose();
                            }

                            if (m_gcTimerCrc != null)
                            {
                                m_gcTimerCrc.Dispose();
                            }

                            if (m_gcDeviceDescription is IDisposable)
                            {
                                ((IDisposable)m_gcDeviceDescription).Dispose();
                            }

                            // Clearing the handlers releases references to subscribers so they are
                            // not kept alive by this instance.
                            OnProcessorStateChangeHandler = null;
                            OnInfoStringMessageHandler = null;
                            OnDiagnosisMessageHandler = null;
                            OnRemoveDeviceHandler = null;

                            CoreHWAccessMessageWrapper.ReleaseInstance();

                            Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "DeviceHandle ({0}): Has been deleted.", m_guid));
                            // This is set last, so if an earlier step throws, a later Dispose call
                            // will try the whole sequence again.
                            m_disposed = true;
                        }
                    }
                }
            }
            else
            {
                lock (m_disposer)
                {
                    if (!m_disposed)
                    {
                        lock (s_globalHaccDhListMutex)
                        {
                            Dispose(true);
                            GC.SuppressFinalize(this);
                            m_disposed = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the device handle and therefore the device control to the WinCoreHWAccess Layer.
        /// </summary>
        private void ReleaseDevice()
        {
            // A negative device handle means there is nothing to release. The event handle is
            // released first and only when it is nonzero, then the device handle.
            if (m_lowlevelDeviceHandle >= 0)
            {
                if (m_lowlevelEventHandle != 0)
                {
                    try
                    {
                        Module1.HACC_releaseEventHandle(m_lowlevelEventHandle);
                    }
                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }

                try
                {
                    Module1.HACC_deleteDeviceHandle(m_lowlevelDeviceHandle);
                }
                catch (AccessViolationException)
                {
                    Module1.ReportMessage("DeviceHandle: AccessViolationException");
                }
            }
        }

        /// <summary>
        /// Starts scanning for event till StopScanningEvents is called.
        /// </summary>
        public void StartScanningEvents()
        {
            if (m_gcTimerProcessorMode != null)
            {
                m_gcTimerProcessorMode.Start();
            }

            if (m_gcTimerMessages != null)
            {
                m_gcTimerMessages.Start();
            }

            if (m_gcTimerCrc != null)
            {
                m_gcTimerCrc.Start();
            }
        }

        /// <summary>
        /// Stopping the scanning events.
        /// </summary>
        public void StopScanningEvents()
        {
            if (m_gcTimerProcessorMode != null)
            {
                m_gcTimerProcessorMode.Stop();
                // The busy flags are reset so that the first tick after a later
                // StartScanningEvents is not skipped.
                m_timerProcessorModeBusy = false;
            }

            if (m_gcTimerMessages != null)
            {
                m_gcTimerMessages.Stop();
                m_timerMessagesBusy = false;
            }

            if (m_gcTimerCrc != null)
            {
                m_gcTimerCrc.Stop();
                m_timerCrcBusy = false;
            }
        }

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        public void Dispose()
        {
            // After disposal the instance is not reusable. The disposed flag makes further calls
            // no-ops, but other members do not check it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsRapidPro(DeviceOptions deviceOptions)
        {
            // Only DeviceType 44 is accepted; every other type returns false.
            const uint RapidPro = 44;
            if (deviceOptions.DeviceType != RapidPro)
            {
                return false;
            }
            return true;
        }

        #endregion Construction, deconstruction

        #region Further DeviceHandle methods

        /// <summary>
        /// Sets the device in idle mode.
        /// </summary>
        public virtual void EnterIdleMode()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                // If the mutex is not obtained within 5 s, no native call is made and the
                // exception below is thrown with error code 0.
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    Module1.ReportMessage("DeviceHandle: Try to enter IDLE-Mode.");

                    try
                    {
                        lErrorCode = Module1.HACC_EnterIdleMode(m_lowlevelDeviceHandle);
                        if (0 == lErrorCode)
                        {
                            return;
                        }
                    }

                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }
                // This is reached both on a nonzero native result and on an
                // AccessViolationException, where lErrorCode is still 0.
                ThrowErrorException(Messages.Create(MessageCode.FailIdle, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Sets the device in run mode.
        /// </summary>
        public virtual void EnterRunMode()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    Module1.ReportMessage("DeviceHandle: Try to enter RUN-Mode.");

                    try
                    {
                        lErrorCode = Module1.HACC_EnterRunMode(m_lowlevelDeviceHandle);
                        if (0 == lErrorCode)
                        {
                            return;
                        }
                    }

                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }
                ThrowErrorException(Messages.Create(MessageCode.FailRun, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Sets the device in sleep mode.
        /// </summary>
        public virtual void EnterSleepMode()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    Module1.ReportMessage("DeviceHandle: Try to enter SLEEP-Mode.");
                    try
                    {
                        lErrorCode = Module1.HACC_EnterSleepMode(m_lowlevelDeviceHandle);
                        if (0 == lErrorCode)
                        {
                            return;
                        }
                    }

                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }
                ThrowErrorException(Messages.Create(MessageCode.FailSleep, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Sends a request to a RapidPro device in order to have all diagnosis messages transmitted
        /// that were dispatched during its boot process.
        /// </summary>
        public virtual void CollectDiagnosticMessages()
        {
            int nCurrentMarker = 0;
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    try
                    {
                        if (ReadProcessorModeInternal(ref nCurrentMarker, ref lErrorCode))
                        {
                            lErrorCode = Module1.HACC_ResendDiagnosticMessages(m_lowlevelDeviceHandle);
                            // A failed resend is still treated as success when the processor mode
                            // marker is 2 or lower. If the mode read itself fails, its error code
                            // is the one reported.
                            if ((lErrorCode == 0) || (nCurrentMarker <= 2))
                            {
                                return;
                            }
                        }
                    }

                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }
                ThrowErrorException(Messages.Create(MessageCode.FailDiagnosis, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Locks the device so that no other DeskTop application can access the device.
        /// </summary>
        public virtual void LockDevice()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    try
                    {
                        lErrorCode = Module1.HACC_LockDevice(m_lowlevelDeviceHandle);
                        if (0 == lErrorCode)
                        {
                            return;
                        }
                    }

                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }
                ThrowErrorException(Messages.Create(MessageCode.FailLockDevice, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Unlocks a locked device so that DeskTop applications can access the device.
        /// </summary>
        public virtual void UnlockDevice()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    try
                    {
                        lErrorCode = Module1.HACC_UnlockDevice(m_lowlevelDeviceHandle);
                        if (0 == lErrorCode)
                        {
                            return;
                        }
                    }

                    catch (AccessViolationException)
                    {
                        Module1.ReportMessage("DeviceHandle: AccessViolationException");
                    }
                }

                ThrowErrorException(Messages.Create(MessageCode.FailUnlockDevice, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Loads an application to the device.
        /// </summary>
        /// <param name="fileName">Application file name to be loaded.</param>
        /// <param name="type">Destination of the load operation.</param>
        public virtual void LoadApplication(string fileName, int type)
        {
            // Application loading is not supported here. This always throws with error code 0 and
            // never reaches the device.
            ThrowErrorException(Messages.Create(MessageCode.ApplicationManagementMissing, Severity.Error, "LoadApplication"), 0);
        }

        /// <summary>
        /// Gets the percentage of finished load process.
        /// </summary>
        /// <returns>Not supported.</returns>
        public virtual int GetApplicationLoadProgress()
        {
            ThrowErrorException(Messages.Create(MessageCode.ApplicationManagementMissing, Severity.Error, "GetApplicationLoadProgress"), 0);
            return 0;
        }

        /// <summary>
        /// Clears the diagnosis messages stack and in effect resets all modules of a RapidPro device.
        /// </summary>
        /// <remarks>
        /// Normally you don't have to call this method.
        /// </remarks>
        public virtual void ResetAllModules()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    // Unlike the other mode calls, an AccessViolationException here is not caught
                    // and propagates to the caller.
                    lErrorCode = Module1.HACC_quitAllEventMessages(m_lowlevelDeviceHandle);
                    if (0 == lErrorCode)
                    {
                        return;
                    }
                }

                ThrowErrorException(Messages.Create(MessageCode.FailQuitEventMessages, Severity.Error, SerialNumber), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// This method returns the EPROM identification information.
        /// </summary>
        /// <returns>Identification string.</returns>
        public virtual string GetEpromIdentifier()
        {
            return "Default EPROM Identifier";
        }

        /// <summary>
        /// This method returns the current (Windows) date.
        /// </summary>
        /// <returns>Current (Windows) date.</returns>
        public virtual DateTime GetDate()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// returns true if user application and stored targets EPROM
        /// data are consistent.
        /// </summary>
        /// <remarks>
        /// As it currently isn't relevant, it's supposed to evaluate true.
        /// </remarks>
        /// <returns> true if consistent</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CheckConsistency()
        {
            return true;
        }

        /// <summary>
        /// Not needed on RapidPro.
        /// </summary>
        /// <returns>Not suppored.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetAutoStartSwitch()
        {
            // This always throws; the return value is only there for the compiler.
            ThrowErrorException(Messages.Create(MessageCode.ApplicationManagementMissing, Severity.Error, "GetAutoStartSwitch"), 0);
            return true;
        }

        /// <summary>
        /// Not needed on RapidPro.
        /// </summary>
        /// <param name="autoStart">Defines if application shall be autostarted.</param>
        public virtual void SetAutoStartSwitch([MarshalAs(UnmanagedType.U1)] bool autoStart)
        {
            ThrowErrorException(Messages.Create(MessageCode.ApplicationManagementMissing, Severity.Error, "SetAutoStartSwitch"), 0);
        }

        /// <summary>
        /// Erases all application data on a device on flash memory.
        /// </summary>
        public virtual void DeleteFlashApplication()
        {
            int lErrorCode = 0;
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    // A nonzero native result, or a lock timeout, ends in the exception below.
                    lErrorCode = Module1.HACC_WipeFlash(m_lowlevelDeviceHandle);
                    if (0 == lErrorCode)
                    {
                        return;
                    }
                }
                ThrowErrorException(Messages.Create(MessageCode.ApplicationManagementMissing, Severity.Error, "DeleteFlashApplication"), lErrorCode);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Writes data to a module.
        /// </summary>
        /// <param name="system">System number [0..3]</param>
        /// <param name="rack">Rack number [0..7]</param>
        /// <param name="unit">Unit number [0..7]</param>
        /// <param name="board">Board number [0..7]</param>
        /// <param name="module">Module number on  board [0..4]</param>
        /// <param name="address">Module start address [0..4095]</param>
        /// <param name="buffer">Array with data to write.</param>
        public virtual void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module,
         uint address, byte[] buffer)
        {
            // A null buffer returns silently without taking the lock. An empty buffer takes the
            // lock and writes nothing.
            if (null == buffer)
            {
                return;
            }

            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    int bytesToGo = buffer.Length;
                    int chunksize = 20;
                    int offset = 0;
                    int currentsize = 0;

                    while (offset < bytesToGo)
                    {
                        // Data goes out in 20-byte pieces at increasing addresses. For example, 45
                        // bytes at address 100 become writes of 20 bytes at 100, 20 at 120 and 5
                        // at 140.
                        currentsize = ((bytesToGo - offset) >= chunksize) ? chunksize : (bytesToGo - offset);

                        byte[] currentbuffer = new byte[currentsize];
                        Array.Copy(buffer, offset, currentbuffer, 0x00, currentsize);

                        CmdWriteModHWC(system, rack, unit, board, module, ((uint)offset + address), currentbuffer);
                        // Advancing by the full chunk size is correct because only the final piece
                        // can be short.
                        offset += chunksize;
                    }
                    return;
                }
                ThrowErrorException(Messages.Create(MessageCode.FailWriteModHWC, Severity.Error, SerialNumber), 0);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        /// <summary>
        /// Gets the data from a module.
        /// </summary>
        /// <param name="system">System number [0..3]</param>
        /// <param name="rack">Rack number [0..7]</param>
        /// <param name="unit">Unit number [0..7]</param>
        /// <param name="board">Board number [0..7]</param>
        /// <param name="module">Module number on  board [0..4]</param>
        /// <param name="address">Module start address [0..4095]</param>
        /// <param name="size">Number of bytes to read.</param>
        /// <returns>Read bytes from the module.</returns>
        public virtual byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module,
          uint address, uint size)
        {
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.TryEnter(m_gcMutex, 5000, ref lockTaken);
                if (lockTaken)
                {
                    // A size of 0 returns an empty array without any device read.
                    byte[] buffer = new byte[size];

                    uint chunksize = 20;
                    uint offset = 0;
                    uint currentsize = 0;

                    while (offset < size)
                    {
                        currentsize = ((size - offset) >= chunksize) ? chunksize : (size - offset);

                        byte[] currentbuffer = CmdReadModHWC(system, rack, unit, board, module, (offset + address), currentsize);

                        // The returned chunk's own length is copied, so a chunk longer than
                        // requested would overrun the buffer with an exception. A shorter one
                        // leaves zeros in the unfilled positions.
                        Array.Copy(currentbuffer, 0, buffer, (int)offset, currentbuffer.Length);
                        offset += chunksize;
                    }
                    return buffer;
                }
                ThrowErrorException(Messages.Create(MessageCode.FailReadModHWC, Severity.Error, SerialNumber), 0);
                // This line is only there for the compiler; ThrowErrorException always throws.
                return null;
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_gcMutex);
                }
            }
        }

        #endregion Further DeviceHandle methods
    }
}
