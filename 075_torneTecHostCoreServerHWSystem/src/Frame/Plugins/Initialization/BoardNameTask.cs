/*
 * Name task for a board: reads its name from 0x1000 on the given layer.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization
{
    using torneTec.HostCoreServer.HWSystem.Frame;

    [OnlineAttribute]
    internal class BoardNameTask : AbstractNameTask
    {
        internal BoardNameTask(uint layer) : base(layer, 0x1000)
        {
        }
    }
}
