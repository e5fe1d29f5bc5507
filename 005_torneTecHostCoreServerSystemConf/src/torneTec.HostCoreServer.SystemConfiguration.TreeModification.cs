/*
 * Kinds of change to a tree item: changed, added or removed; Changed is value 0.
 */
namespace torneTec.HostCoreServer.SystemConfiguration
{
    public enum TreeModification
    {
        Changed,
        Added,
        Removed
    }
}
