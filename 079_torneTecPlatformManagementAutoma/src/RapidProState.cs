using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{   
    #region RapidProState

    /// <summary>
    /// Current State of RapidPro.
    /// </summary>
    [ComVisible(true)]
    [Description("RapidPro State")]
    public enum RapidProState
    {
        /// <summary>
        /// <b>Description: </b> RapidPro is idle.<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_IDLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Idle,
        /// <summary>
        /// <b>Description: </b> RapidPro ECU Controller Firmware is running<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_RUNNING", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Running,
        /// <summary>
        /// <b>Description: </b> RapidPro hardware is not connected. Check all connection cables<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_DISCONNECTED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Disconnected,
        /// <summary>
        /// <b>Description: </b> RapidPro ECU Controller is in Boot mode<br></br>
        /// <b>Datatype Description: </b> Integer 3
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_BOOT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Boot,
        /// <summary>
        /// <b>Description: </b> RapidPro Firmware is booting<br></br>
        /// <b>Datatype Description: </b> Integer 4
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_STARTUP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Startup,
        /// <summary>
        /// <b>Description: </b> RapidPro I/O is currently in sleep mode<br></br>
        /// <b>Datatype Description: </b> Integer 5
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_SLEEP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Sleep,
        /// <summary>
        /// <b>Description: </b> RapidPro Firmware is running in reduced functionality mode<br></br>
        /// <b>Datatype Description: </b> Integer 6
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_REDUCED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Reduced,
        /// <summary>
        /// <b>Description: </b> RapidPro Firmware is updating.<br></br>
        /// <b>Datatype Description: </b> Integer 7
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_UPDATE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Update,
        /// <summary>
        /// <b>Description: </b> An Error occurred on one of more of the RapidPro I/O channels.<br></br>
        /// <b>Datatype Description: </b> Integer 8
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_STATE_ERROR", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Error
    }
    #endregion
}
