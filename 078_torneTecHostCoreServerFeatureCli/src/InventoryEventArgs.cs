using System;
using torneTec.HostCoreServer.FeatureClientWrapper.Constants;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Provides event arguments for model inventory events.
    /// </summary>
    public class InventoryEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public InventoryEventArgs()
        {           
        }

    }
}
