using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region ProtocolCommunicationLogging

    /// <summary>
    /// Possible values of <see cref="ISCRoutingData.ProtocolCommunicationLogging"/>.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for protocol communication logging")]
    public enum ProtocolCommunicationLogging
    {
        /// <summary>
        /// <b>Description: </b> No content of the communication data is logged<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROTOCOL_COMMUNICATION_LOGGING_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Off,
        /// <summary>
        /// <b>Description: </b> The complete content of the communication data is logged<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROTOCOL_COMMUNICATION_LOGGING_ALL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        All,
        /// <summary>
        /// <b>Description: </b> Only the content of the requests and responses is logged, the content of daq data is not logged<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROTOCOL_COMMUNICATION_LOGGING_EXCLUDE_DAQ_DATA", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ExcludeDAQData
        
    }
    #endregion
}
