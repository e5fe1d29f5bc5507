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
	}
}
