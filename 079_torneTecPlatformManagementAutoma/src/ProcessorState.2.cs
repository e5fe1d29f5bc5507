using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{   
    #region ProcessorState


    /// <summary>
    /// Current state of the real-time processor.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for ProcessorState")]
    public enum ProcessorState
    {
        /// <summary>
        /// <b>Description: </b> Processor state is undefined<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_UNDEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Undefined,
        /// <summary>
        /// <b>Description: </b> Real-time application is running<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_RUNNING", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Running,
        /// <summary>
        /// <b>Description: </b> Processor is in reset state<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_RESET", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Reset,
        /// <summary>
        /// <b>Description: </b> Processor is in idle detection loop<br></br>
        /// <b>Datatype Description: </b> Integer 3
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_DETECTIONLOOP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DetectionLoop,
        /// <summary>
        /// <b>Description: </b> Real-time application is running on the flash<br></br>
        /// <b>Datatype Description: </b> Integer 4
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_RUNNINGFLASH", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        RunningFromFlash
    }
    #endregion
}
