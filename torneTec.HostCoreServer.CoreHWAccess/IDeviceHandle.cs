namespace torneTec.HostCoreServer
{
    /// <summary>The handle of one hardware device found by a hardware access module.</summary>
    public interface IDeviceHandle
    {
        bool Available { get; }

        void CollectDiagnosticMessages();

        string ReadColdFireFirmwareVersion();

        byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size);

        int ReadProcessorMode();

        void ResetAllModules();

        void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues);

        void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer);
    }
}
