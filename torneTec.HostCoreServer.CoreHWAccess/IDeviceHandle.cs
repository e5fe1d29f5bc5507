using System;

namespace torneTec.HostCoreServer
{
    /// <summary>The handle of one hardware device found by a hardware access module.</summary>
    public interface IDeviceHandle : IDeviceHandleEvents
    {
        bool Available { get; }

        void CollectDiagnosticMessages();

        string ReadColdFireFirmwareVersion();

        void ResetAllModules();

        void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues);

        string SerialNumber { get; }

        string ComSerialNumber { get; }

        int DeviceType { get; }

        [CLSCompliant(false)]
        uint ProductID { get; }

        /// <summary>The object that manages the device (its topology), set by the device plugin.</summary>
        object Device { get; set; }

        [CLSCompliant(false)]
        uint[] ReadInventory();

        int ReadProcessorMode();

        [CLSCompliant(false)]
        byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size);

        [CLSCompliant(false)]
        void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer);
    }

    /// <summary>The events a device handle raises.</summary>
    public interface IDeviceHandleEvents
    {
        event EventHandler OnRemoveDevice;

        event EventHandler OnProcessorStateChange;

        event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage;

        event EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessage;
    }
}
