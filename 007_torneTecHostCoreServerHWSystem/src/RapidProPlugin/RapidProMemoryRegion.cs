/*
 * Memory region kinds; SpecificRW is an alias sharing value 2 with SpecificReadWrite.
 */
namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    public enum RapidProMemoryRegion
    {
        None = 0,
        Specific = 1,
        SpecificReadWrite = 2,
        SpecificRW = SpecificReadWrite,
        User = 3,
        Virtual = 4
    };
}
