/*
 * Name task for the rack: layer 1, address 0x1040, 64 bytes after the board region.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization
{
    using torneTec.HostCoreServer.HWSystem.Frame;

    [OnlineAttribute]
    internal class RackNameTask : AbstractNameTask
    {
        internal RackNameTask() : base(1, 0x1040)
        {
        }
    }
}
