namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Scanning runs periodically after StartScanningEvents and continues until StopScanningEvents
    /// is called.
    /// </summary>
    public interface IHwInventoryEventManager
    {
        /// <summary>
        /// The inventory manager listens to the network and checks periodically if the state of the devices has changed until call "StopScanningEvents".
        /// </summary>
        void StartScanningEvents();

        /// <summary>
        /// Stop listening to the network.
        /// </summary>
        void StopScanningEvents();
    }
}
