/*
 * Loads hardware access objects from an assembly and handles each device they report. For each
 * device it loads plugins chosen by device type, adds the device to completedDeviceList,
 * subscribes to the device's events and passes the device to every OnNewDevice listener. Only
 * after that does it call PostInit on the plugins. Plugin progress is raised again as ProgressBar.
 * Failures are submitted as error messages through MessageWrapper. deviceList goes to the hardware
 * loader and is what RequestDeviceHandle searches, while completedDeviceList is what DeviceList
 * and GenerateDeviceList return.
 */
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.PlatformManager.Messages;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/* NO NAMESPACE CHANGE */
namespace torneTec.HostCoreServer
{
    /// <summary>
    /// CorePlatformManager  
    /// </summary>
    public partial class CorePlatformManager : IPlatformManager, IPlatformManagerEvents
    {
        /// <summary>
        /// Backing delegate for OnNewDevice; handle walks its invocation list so a listener that
        /// throws does not stop the listeners after it.
        /// </summary>
        private EventHandler OnNewDeviceEventHandler;
        /// <summary>
        /// Handed to the hardware access loader together with this manager; RequestDeviceHandle
        /// searches this collection, not completedDeviceList.
        /// </summary>
        private ICollection<IDeviceHandle> deviceList = new List<IDeviceHandle>();
        /// <summary>
        /// Devices that have gone through handle; an entry leaves when its device raises
        /// OnRemoveDevice.
        /// </summary>
        private IList<IDeviceHandle> completedDeviceList = new List<IDeviceHandle>();
        /// <summary>
        /// Stays null with the parameterless constructor or when the loader returns null.
        /// </summary>
        private IList<IHWAccess> hardwareList;
        /// <summary>
        /// Module identity for every MessageWrapper created here; the message classes set the same
        /// 211 and 38.
        /// </summary>
        private static string moduleName = "CorePlatformManager";
        private static int mainModuleNumber = 211;
        private static int subModuleNumber = 38;

        /// <summary>
        /// Constructor
        /// </summary>
        public CorePlatformManager()
        {

        }

        /// <summary>
        /// With false this behaves like the parameterless constructor: nothing is loaded and no
        /// hardware events are subscribed.
        /// </summary>
        public CorePlatformManager(bool loadRapidProAccess)
        {
            if (loadRapidProAccess)
            {
                LoadRapidProAccess();
            }
        }

        private void LoadRapidProAccess()
        {
            // Every object the loader creates gets deviceList and this manager; their new-device
            // events come back through HandleDevice.
            this.hardwareList = AssemblyLoader.CreateObjectsFromAssembly<IHWAccess>("torneTec.HostCoreServer.HWAccess", null, this.deviceList, this);
            if (this.hardwareList != null)
            {
                foreach (IHWAccess ha in this.hardwareList)
                {
                    ha.OnNewDevice += this.HandleDevice;
                }
            }
            else
            {
                // A null result from the loader is reported as ErrorHardwareAccess; the using
                // block disposes the wrapper after Submit.
                using (MessageWrapper error = new MessageWrapper(mainModuleNumber, subModuleNumber, moduleName))
                {
                    ErrorHardwareAccess message = new ErrorHardwareAccess();
                    error.Submit(message);
                }
            }
        }

        /// <summary>
        /// Supported devices of the system. 
        /// </summary>
        /// <returns>List of supported targets</returns>
        public ICollection<IDeviceHandle> DeviceList
        {
            get 
            { 
                // Returns the live list rather than a copy, so callers see later additions and
                // removals.
                return this.completedDeviceList; 
            }
        }


        #region IPlatformManager Members

        /// <summary>
        /// Handles the generation of a device list
        /// </summary>
        public IList GenerateDeviceList()
        {
            // The cast yields a non-null list because the field is initialised with a
            // List<IDeviceHandle>, which implements IList.
            return this.completedDeviceList as IList;
        }

        /// <summary>
        /// Handles the request for an handle of a virtual device
        /// </summary>
        /// <returns>Handle of the virtual device</returns>
        public IDeviceHandle RequestDeviceHandle(string systemSerialNumber)
        {
            // Looping over a snapshot means changes to deviceList during the loop cannot break the
            // enumeration; the first serial number match wins, and the result is null when nothing
            // matches or the list is empty.
            List<IDeviceHandle> distributedDeviceList = new List<IDeviceHandle>(this.deviceList);
            foreach (IDeviceHandle deviceHandle in distributedDeviceList)
            {
                if (deviceHandle.SerialNumber.Equals(systemSerialNumber))
                {
                    return deviceHandle;
                }
            }
            return null;
        }

        #endregion

        #region IPlatformManagerEvents Members

        /// <summary>
        /// Event which receives all new devices
        /// </summary>
        public event EventHandler OnNewDevice
        {
            add
            {
                OnNewDeviceEventHandler += value;
            }
            remove
            {
                OnNewDeviceEventHandler -= value;
            }
        }

        /// <summary>
        /// Event which is called if HWConnected is "started"
        /// </summary>
        public event HWConnectedEventHandler ProgressBar;

        #endregion

        #region Model Members

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void handle(IDeviceHandle deviceHandle)
        {
            // The assembly name ends with the device type, so a DeviceType X gives a name ending
            // in "DeviceType_X".
            string deviceMapName = "torneTec.HostCoreServer.HWSystem.Plugin.DeviceType_" + deviceHandle.DeviceType;
            // Plugins receive p_ProgressBar, so their progress reaches this manager's ProgressBar
            // listeners.
            IList<IHWPlugin> hwPluginList = AssemblyLoader.CreateObjectsFromAssembly<IHWPlugin>(deviceMapName, null, deviceHandle, new EventHandler<HWProgressEventArgs>(p_ProgressBar));

            //Handle new device
            completedDeviceList.Add(deviceHandle);

            if(deviceHandle != null)
            {
                // RemoveDevice is what keeps completedDeviceList in step once a device goes away.
                deviceHandle.OnRemoveDevice += RemoveDevice;
                deviceHandle.OnProcessorStateChange += StateChange;
                deviceHandle.OnDiagnosisMessage += DiagnosisMessage;
                deviceHandle.OnInfoStringMessage += InfoStringMessage;
            }

            //Handle EventHandler OnNewDevice here 
            if (OnNewDeviceEventHandler != null)
            {
                // Each listener is called on its own. An exception from one is submitted as
                // ErrorHandlingDevice with the serial number, and the loop moves on to the next
                // listener.
                Delegate[] delegateList = OnNewDeviceEventHandler.GetInvocationList();
                foreach (EventHandler eventHandler in delegateList)
                {
                    if (deviceHandle != null && eventHandler != null)
                    {
                        try
                        {
                            if (deviceHandle.Available)
                            {
                                eventHandler(deviceHandle, new EventArgs());
                            }
                            else
                            {
                                // An unavailable device is not announced to this listener; the
                                // remaining listeners and PostInit still run.
                                continue;
                            }
                        }
                        catch (Exception)
                        {
                            using (MessageWrapper error = new MessageWrapper(mainModuleNumber, subModuleNumber, moduleName))
                            {
                                ErrorHandlingDevice message = new ErrorHandlingDevice(deviceHandle.SerialNumber);
                                error.Submit(message);
                            }
                        }
                    }
                }
            }

            // PostInit runs only after every listener has been notified. A null or empty plugin
            // list is reported as ErrorHardwarePlugin with the device type.
            if (deviceHandle != null && hwPluginList != null && hwPluginList.Count != 0)
            {
                foreach (IHWPlugin item in hwPluginList)
                {
                    item.PostInit();
                }
            }
            else
            {
                using (MessageWrapper error = new MessageWrapper(mainModuleNumber, subModuleNumber, moduleName))
                {
                    ErrorHardwarePlugin message = new ErrorHardwarePlugin(deviceHandle.DeviceType);
                    error.Submit(message);
                }
            }
        }

        /// <summary>
        /// Passes on only the progress value, with this manager as sender; with no subscribers
        /// nothing is raised.
        /// </summary>
        private void p_ProgressBar(object sender, HWProgressEventArgs e)
        {
            if (ProgressBar != null)
            {
                ProgressBar(this, new HWConnectedProgressEventArgs(e.Progress));
            }
        }

        /// <summary>
        /// The sender is cast directly to the device handle, and the device is handled by the
        /// manager that args.Parent refers to.
        /// </summary>
        private void HandleDevice(object sender, CoreHWAccessNewDeviceEventArgs args)
        {
            IDeviceHandle deviceHandle = (IDeviceHandle)sender;
            ((CorePlatformManager)args.Parent).handle(deviceHandle);
        }

        private void RemoveDevice(object sender, EventArgs args)
        {
            // Uses List.Remove, so a handle that is not in the list leaves it unchanged.
            this.completedDeviceList.Remove((IDeviceHandle)sender);
        }

        private void StateChange(object sender, EventArgs args)
        {
        }

        private void DiagnosisMessage(object sender, RapidProDiagnosisEventArgs args)
        {
        }

        private void InfoStringMessage(object sender, RapidProInfoStringEventArgs args)
        {
        }
        #endregion
    }
}
