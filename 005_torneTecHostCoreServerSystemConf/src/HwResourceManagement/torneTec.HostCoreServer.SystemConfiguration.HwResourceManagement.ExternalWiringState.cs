/*
 * States of external wiring, as reported by IHwCompatibility.WiringState; None is value 0, the
 * default.
 */
namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public enum ExternalWiringState
    {
        None,
        Ok,
        Incomplete,
        Error
    }
}
