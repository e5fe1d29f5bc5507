using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{   
    #region RapidProIOState
    /// <summary>
    /// Current State of RapidPro I/O.
    /// </summary>
    [ComVisible(true)]
    [Description("RapidProIOState States")]
    public enum RapidProIOState
    {
        /// <summary>
        /// <b>Description: </b> State of the channel is unknown<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_IO_STATE_UNDEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Undefined,
        /// <summary>
        /// <b>Description: </b> Channel is working<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_IO_STATE_OK", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Ok,
        /// <summary>
        /// <b>Description: </b> Current consumption is too high, channel has shut down power to protect against hardware damage and overheating<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_IO_STATE_CHANNEL_SHUTDOWN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ChannelShutdown
    }
    #endregion
}
