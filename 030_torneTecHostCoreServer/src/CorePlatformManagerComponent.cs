using System;

/* NO NAMESPACE CHANGE */
namespace torneTec.HostCoreServer
{
    /// <summary>
    /// The platform manager as the core component "HardwarePeripheryManager": the core creates it by
    /// type and assembly name, it loads the hardware access at start-up and shuts the devices down at
    /// the end.
    /// </summary>
    public partial class CorePlatformManager : ICoreComponent, ICoreBaseObjectInternal, ICoreComponentInitialize, ICoreComponentFinalize
    {
        public string Name
        {
            get { return "HardwarePeripheryManager"; }
        }

        /// <summary>The core management, set when the core adds this component.</summary>
        private ICoreBaseObject parent;

        public ICoreBaseObject Parent
        {
            get { return this.parent; }
        }

        object ICoreBaseObjectInternal.Parent
        {
            set { this.parent = value as ICoreBaseObject; }
        }

        public ICoreBaseObject RootObject
        {
            get { return this.parent == null ? this : this.parent.RootObject; }
        }

        public int Type
        {
            get { return 0; }
        }

        public void Dummy()
        {
        }

        public void Connect(object CoreFrame)
        {
        }

        public void SetLanguage(string LanguageCode)
        {
        }

        public void ConnectToCoreComponents()
        {
        }

        /// <summary>
        /// Loads the hardware access modules once; from then on new devices arrive through them.
        /// </summary>
        public void CompleteStartup()
        {
            if (this.hardwareList == null)
            {
                LoadRapidProAccess();
            }
        }

        public void RequestShutdown(out sbyte CanShutdown)
        {
            CanShutdown = 1;
        }

        public void StartShutdown(out sbyte Cancel)
        {
            Cancel = 0;
        }

        public void RemoveComponentConnections()
        {
        }

        /// <summary>
        /// Stops the access modules looking for devices, then closes every device handle they found.
        /// </summary>
        public void Disconnect()
        {
            if (this.hardwareList != null)
            {
                foreach (IHWAccess access in this.hardwareList)
                {
                    access.OnNewDevice -= this.HandleDevice;
                    IDisposable disposable = access as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                this.hardwareList = null;
            }
            foreach (IDeviceHandle deviceHandle in new System.Collections.Generic.List<IDeviceHandle>(this.deviceList))
            {
                IDisposable disposable = deviceHandle as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            this.deviceList.Clear();
            this.completedDeviceList.Clear();
        }
    }
}
