using Prism.Events;

namespace torneTec.InstallationManager.Events
{
    /// <summary>
    /// Published when a view of a parent region gets active; the payload is the region name.
    /// </summary>
    public class ParentRegionActivated : PubSubEvent<string>
    {
    }
}
