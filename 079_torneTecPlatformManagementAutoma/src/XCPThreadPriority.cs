using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;


namespace torneTec.PlatformManagement.Automation
{
    #region XCPThreadPriority

    /// <summary>
    /// Windows API thread priority values.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for XCP thread priority")]
    public enum XCPThreadPriority
    {
        /// <summary>
        /// <b>Description: </b> The thread has its base priority level<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_THREAD_PRIORITY_NORMAL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        THREAD_PRIORITY_NORMAL = 0,
        /// <summary>
        /// <b>Description: </b> The thread has priority above normal<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_THREAD_PRIORITY_ABOVE_NORMAL", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        THREAD_PRIORITY_ABOVE_NORMAL = 1,
        /// <summary>
        /// <b>Description: </b> The thread has the highest possible priority<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_THREAD_PRIORITY_HIGHEST", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        THREAD_PRIORITY_HIGHEST = 2
    }
    #endregion
}
