using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region ProtocolConfigurationLogging

    /// <summary>
    /// Possible values of <see cref="ISCRoutingData.ProtocolConfigurationLogging"/>.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for protocol configuration logging")]
    public enum ProtocolConfigurationLogging
    {
        /// <summary>
        /// <b>Description: </b> No information about configuration settings are logged<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROTOCOL_CONFIGURATION_LOGGING_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Off,
        /// <summary>
        /// <b>Description: </b> The configuration settings are logged<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROTOCOL_CONFIGURATION_LOGGING_ALL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        All
    }
    #endregion
}
