using System.Runtime.InteropServices;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// Device states for the Device Nodes in the Notification
    /// </summary>
    [ComVisible (true)]
    enum DeviceStatesEnum
    {
        /// <summary>Device is Configured.</summary>
        DEVICE_STATE_ID_DEVICE = 1,

        /// <summary>Device is in Measurement State.</summary>
        DEVICE_STATE_ID_MEASUREMENT,

        /// <summary>Device is in Calibration State.</summary>
        DEVICE_STATE_ID_CALIBRATION,

        /// <summary>Device is in Adjusting State.</summary>
        DEVICE_STATE_ID_ADJUSTMENT,

        /// <summary>Device is in Activation State.</summary>
        DEVICE_STATE_ID_ACTIVATION,
    }
}
