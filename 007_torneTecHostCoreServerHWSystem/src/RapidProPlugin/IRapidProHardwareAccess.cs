/*
 * Extends IHardwareAccess with RapidPro operations: acknowledging a module at a position, reading
 * the ColdFire version and processor mode, writing a module's diagnosis settings, and raw byte
 * reads and writes addressed by position, slot index and address.
 */
using System;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
    public interface IRapidProHardwareAccess : IHardwareAccess
    {
        void AcknowlegeModule(RapidProPosition position);
        String ReadColdFireVersion();
        byte[] ReadHardware(ModulePosition pos, uint slotIndex, uint address, uint size);
        ProcessorState ReadProcessorMode();
        void WriteDiagnosis(IModuleConfiguration module);
        void WriteHardware(ModulePosition pos, uint slotIndex, uint address, byte[] data);
    }
}
