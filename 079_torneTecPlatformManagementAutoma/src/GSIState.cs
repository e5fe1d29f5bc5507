/*
 * Gives the three GSIState values, Off, On and Disconnected numbered 0 to 2, as a COM-visible enum
 * with a localizable description key per member.
 */
using System.ComponentModel;
using torneTec.Common.PropertyGrid;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
	[ComVisible(true)]
	[Description("Enumeration for GSI State")]
	public enum GSIState
	{
		/// <summary>
		/// Because Off is 0, a GSIState field left unassigned reads as Off, not Disconnected.
		/// </summary>
		[LocalizableEnumDescription("IDS_ENUM_GSI_STATE_OFF", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Off = 0,
		[LocalizableEnumDescription("IDS_ENUM_GSI_STATE_ON", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		On = 1,
		[LocalizableEnumDescription("IDS_ENUM_GSI_STATE_DISCONNECTED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
		Disconnected = 2,
	}
}
