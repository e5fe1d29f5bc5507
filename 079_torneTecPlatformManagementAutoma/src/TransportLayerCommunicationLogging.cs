using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;


namespace torneTec.PlatformManagement.Automation
{
    #region TransportLayerCommunicationLogging

    /// <summary>
    /// Possible values of <see cref="ISCRoutingData.TransportLayerCommunicationLogging"/>.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for transport layer communication logging")]
    public enum TransportLayerCommunicationLogging
    {
        /// <summary>
        /// <b>Description: </b> No content of the communication data is logged<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_TRANSPORT_LAYER_COMMUNICATION_LOGGING_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Off,
        /// <summary>
        /// <b>Description: </b> The complete content of the communication data is logged<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_TRANSPORT_LAYER_COMMUNICATION_LOGGING_ALL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        All
    }
    #endregion
}
