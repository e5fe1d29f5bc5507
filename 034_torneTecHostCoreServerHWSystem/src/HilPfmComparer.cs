/*
 * Comparer tagged for the SmartHil system, reading its parent-child rules from the embedded
 * Network.xml resource.
 */
namespace torneTec.HostCoreServer.HWSystem
{
    using ModulePosition = Frame.ModulePosition;

    [Frame.ModulePositionCompare(System = "SmartHil")]
    public class HilPfmComparer : ModulePositionCompare
    {
        public HilPfmComparer()
            : base("torneTec.HostCoreServer.HWSystem.Network.xml")
        { }
    }
}
