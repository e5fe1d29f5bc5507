/*
 * Access levels for the SetLevel overload that also takes an application ID.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public enum HimAccessRestrictionLevelAp
    {
        Basic,
        Shared,
        Exclusive
    }
}
