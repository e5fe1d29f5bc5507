/*
 * Name task for the stack: layer 1, address 0x1080, the next 64-byte region after the rack.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization
{
    using torneTec.HostCoreServer.HWSystem.Frame;

    [OnlineAttribute]
    internal class StackNameTask : AbstractNameTask
    {
        internal StackNameTask() : base(1, 0x1080)
        {
        }
    }
}
