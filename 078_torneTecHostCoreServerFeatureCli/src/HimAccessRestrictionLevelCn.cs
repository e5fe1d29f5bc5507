/*
 * Access levels for the SetLevel overload that takes no application ID.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public enum HimAccessRestrictionLevelCn
    {
        Basic,
        Shared,
        Exclusive
    }
}
