/*
 * Application states backed by uint, numbered 0 to 7; undefined is 0, the default value.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public enum ApplicationState : uint
    {
        undefined = 0,
        registered = 1,
        ready = 2,
        running = 3,
        stopped = 4,
        terminated = 5,
        unloaded = 6,
        unknownChange = 7
    }
}
