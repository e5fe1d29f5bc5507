/*
 * Event kinds for hardware indications and managers; BaseEvent is the default.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public enum HardwareEventType
    {
        BaseEvent,
        SystemEvent
    }
}
