using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region RapidProRoutingState

    /// <summary>
    /// Current state of RapidPro Routing.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for RapidPro routing state")]
    public enum RapidProRoutingState
    {
        /// <summary>
        /// <b>Description: </b> Routing state is undefined.<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_ROUTING_STATE_UNDEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Undefined,
        /// <summary>
        /// <b>Description: </b> RapidPro routing is valid.<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_ROUTING_STATE_VALID", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Valid,
        /// <summary>
        /// <b>Description: </b> RapidPro routing is invalid because of insufficient current or a wiring error.<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_RAPID_PRO_ROUTING_STATE_INVALID", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Invalid
    }
    #endregion
}
