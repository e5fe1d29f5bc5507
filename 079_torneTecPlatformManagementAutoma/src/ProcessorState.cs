using System.ComponentModel;
using torneTec.Common.PropertyGrid;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
	/// <summary>
	/// Off is 0, so a defaulted ProcessorState reads as Off. Idle is a separate value from both On
	/// and Off.
	/// </summary>
	[ComVisible(true)]
	[Description("Enumeration for the processor state")]
	public enum ProcessorState
	{
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Off = 0,
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_ON", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		On = 1,
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_IDLE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Idle = 2,
		/// <summary>
		/// <b>Description: </b> Processor state is undefined<br></br>
		/// <b>Datatype Description: </b> Integer 0
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_UNDEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Undefined = 0,
		/// <summary>
		/// <b>Description: </b> Real-time application is running<br></br>
		/// <b>Datatype Description: </b> Integer 1
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_RUNNING", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Running = 1,
		/// <summary>
		/// <b>Description: </b> Processor is in reset state<br></br>
		/// <b>Datatype Description: </b> Integer 2
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_RESET", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Reset = 2,
		/// <summary>
		/// <b>Description: </b> Processor is in idle detection loop<br></br>
		/// <b>Datatype Description: </b> Integer 3
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_DETECTIONLOOP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		DetectionLoop = 3,
		/// <summary>
		/// <b>Description: </b> Real-time application is running on the flash<br></br>
		/// <b>Datatype Description: </b> Integer 4
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_PROCESSOR_STATE_RUNNINGFLASH", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		RunningFromFlash = 4,
	}
}
