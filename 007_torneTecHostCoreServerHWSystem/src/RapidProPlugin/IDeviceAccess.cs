/*
 * Device connection contract that reports diagnosis messages, processor state changes and device
 * removal through events, reads the processor mode, and resets either every module or one named by
 * diagnosis values.
 */
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer;
using System;
namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    public interface IDeviceAccess
    {
        void CollectDiagnosis();
        event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage;
        event EventHandler OnProcessorStateChange;
        event EventHandler OnRemoveDevice;
        ProcessorState ReadProcessorMode();
        void ResetAllModules();
        void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues);
    }
}
