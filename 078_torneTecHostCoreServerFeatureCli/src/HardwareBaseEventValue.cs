/*
 * Switch states for base events; SwitchedOn is zero, hence the default.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public enum HardwareBaseEventValue
    {
        SwitchedOn,
        SwitchedOff
    }
}
