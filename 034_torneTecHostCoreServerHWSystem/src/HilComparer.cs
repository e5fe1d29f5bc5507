/*
 * Comparer for the BDH context and for SmartHil with context HardwareFlat, using the embedded
 * HilHardware.xml rules.
 */
namespace torneTec.HostCoreServer.HWSystem
{
    [Frame.ModulePositionCompare(Context = "BDH")]
    [Frame.ModulePositionCompare(System = "SmartHil", Context = "HardwareFlat")]
    public class HilComparer : ModulePositionCompare
    {
        public HilComparer()
            : base("torneTec.HostCoreServer.HWSystem.HilHardware.xml")
        { }
    }
}
