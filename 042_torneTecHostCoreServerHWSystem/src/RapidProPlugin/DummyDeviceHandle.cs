using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    using System;

    internal class DummyDeviceHandle : IDeviceHandle, IDeviceHandleEvents
    {
        /// <summary>
        /// A single shared instance is created when the type is first used; because the constructor
        /// is private, Instance is the only way to obtain it.
        /// </summary>
        private static IDeviceHandle instance = new DummyDeviceHandle();

        private DummyDeviceHandle()
        {
        }

        /// <summary>
        /// Always false, which makes HardwareSlave.HardwareAccessDenied true after removal, so its
        /// DataEvent returns before writing anything.
        /// </summary>
        public bool Available
        {
            get
            {
                return false;
            }
        }

        public string ComSerialNumber
        {
            get
            {
                return "";
            }
        }

        public object Device
        {
            get
            {
                return null;
            }
            // The setter discards the value, so the getter still returns null after an assignment.
            set
            {
            }
        }

        public int DeviceType
        {
            get
            {
                // A fixed device type code, reported without any device behind it.
                return 0x2c;
            }
        }

        internal static IDeviceHandle Instance
        {
            get
            {
                return instance;
            }
        }

        public uint ProductID
        {
            get
            {
                return 0;
            }
        }

        public string SerialNumber
        {
            get
            {
                return "";
            }
        }

        public bool CheckConsistency()
        {
            return true;
        }

        public void CollectDiagnosticMessages()
        {
        }

        public void DeleteFlashApplication()
        {
        }

        public void EnterIdleMode()
        {
        }

        public void EnterRunMode()
        {
        }

        public void EnterSleepMode()
        {
        }

        public HardwareAccessRestriction GetAccessRestriction()
        {
            // Reports the HAR_ALL restriction level on every call.
            return HardwareAccessRestriction.HAR_ALL;
        }

        public int GetApplicationLoadProgress()
        {
            return 0;
        }

        public string GetApplicationName(ApplicationType applicationType)
        {
            return "";
        }

        public bool GetAutoStartSwitch()
        {
            return false;
        }

        public DateTime GetDate()
        {
            return new DateTime();
        }

        public string GetEpromIdentifier()
        {
            return "";
        }

        public void LoadApplication(string fileName, int type)
        {
        }

        public void LockDevice()
        {
        }

        public string ReadColdFireFirmwareVersion()
        {
            return "";
        }

        /// <summary>
        /// Returns null rather than an empty array, unlike ReadModHWC, so callers that enumerate
        /// the inventory must check for null.
        /// </summary>
        public uint[] ReadInventory()
        {
            return null;
        }

        public byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size)
        {
            return new byte[0];
        }

        public int ReadProcessorMode()
        {
            return 0;
        }

        public void ResetAllModules()
        {
        }

        public void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues)
        {
        }

        /// <summary>
        /// Ignores the requested level and returns the same fixed response value on every call.
        /// </summary>
        public HardwareRestrictionResponse RestrictAccess(HardwareAccessRestriction level)
        {
            return (HardwareRestrictionResponse)0x1500;
        }

        public void SetAutoStartSwitch(bool autoStart)
        {
        }

        public void UnlockDevice()
        {
        }

        public void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer)
        {
        }

        /// <summary>
        /// Implementing IDeviceHandleEvents lets HardwareSlave's removal handler cast this handle
        /// and detach its handlers the same way as it does with a real handle.
        /// </summary>
        public event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage;
        public event EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessage;
        public event EventHandler OnProcessorStateChange;
        public event EventHandler OnRemoveDevice;
    }
}
