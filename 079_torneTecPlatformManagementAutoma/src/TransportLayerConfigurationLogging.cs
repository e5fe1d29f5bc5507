using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region TransportLayerConfigurationLogging

    /// <summary>
    /// Possible values of <see cref="ISCRoutingData.TransportLayerConfigurationLogging"/>.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for transport layer configuration logging")]
    public enum TransportLayerConfigurationLogging
    {
        /// <summary>
        /// <b>Description: </b> No information about configuration settings are logged<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_TRANSPORT_LAYER_CONFIGURATION_LOGGING_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Off,
        /// <summary>
        /// <b>Description: </b> The configuration settings are logged<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_TRANSPORT_LAYER_CONFIGURATION_LOGGING_ALL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        All
    }
    #endregion
}
