/*
 * Chooses where DownloadApplication places an application: Flash (0, default) or Ram.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public enum ApplicationTarget : uint
    {
        Flash = 0,
        Ram = 1
    }
}
