using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region PlugState

    /// <summary>
    /// Possible values of <see cref="ISCRoutingData.PlugState"/>.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for plug state")]
    public enum PlugState
    {
        /// <summary>
        /// <b>Description: </b> Channel is unplugged, <see cref="ISCFactory"/> cannot access a platform via this channel<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLUG_STATE_UNPLUGGED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Unplugged,
        /// <summary>
        /// <b>Description: </b> Channel is plugged, <see cref="ISCFactory"/> can access a platform via this channel.<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLUG_STATE_PLUGGED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Plugged
    }
    #endregion
}
